/*
 * Holds isDrawBloodTexture1, one static flag shared by every script, false until set.
 */
using UnityEngine;

public class MarineTroopHitDownRun : MonoBehaviour {

	public static bool isDrawBloodTexture1;
}
