using UnityEngine;

public class GunHanddle : MonoBehaviour {

	public static int GunIndex;
	/// <summary>
	/// The gun objects, each holding a Gun; only the one at GunIndex is active after SwitchGun.
	/// </summary>
	public GameObject[] guns;

	public void SwitchGun (int i) {
		for (int g = 0; g < guns.Length; g++) {
			guns[g].SetActive (g == i);
		}
		GunIndex = i;
	}

	public void Zoom () {
		Gun gun = guns[GunIndex].GetComponent<Gun> ();
		gun.Zooming = !gun.Zooming;
	}
}
