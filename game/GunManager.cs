/*
 * Declares a component that holds a gun reference and a weapon index.
 */
using UnityEngine;

[System.Serializable]
public class GunManager : MonoBehaviour
{
	public Gun currentGun;
	public int currentWeapon;
}
