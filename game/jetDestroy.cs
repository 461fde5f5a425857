/*
 * Holds jethitted, one static flag shared by all scripts, false until set.
 */
using UnityEngine;

public class jetDestroy : MonoBehaviour {

	public static bool jethitted;
}
