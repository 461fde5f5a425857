/*
 * Declares a component whose only member is a static flag, shared by every instance.
 */
using UnityEngine;

public class CollisionDetectionFireActivation : MonoBehaviour {

	public static bool tankhitted;
}
