/*
 * Declares gun state with no behavior: two static fields shared by all guns, plus per-gun fields
 * that GunHanddle flips.
 */
using UnityEngine;

public class Gun : MonoBehaviour {

	public static int currentRounds;
	public static bool ReloadBool;
	public bool fire;
	public bool reloading;
	public string gunName;
	public int Clip;
	public int AmmoPack;
	public bool Zooming;
}
