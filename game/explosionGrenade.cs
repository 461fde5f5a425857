/*
 * Holds explosionDone, one static flag shared by all scripts, false until set.
 */
using UnityEngine;

public class explosionGrenade : MonoBehaviour {

	public static bool explosionDone;
}
