/*
 * Fades the required Light's intensity down by LightMult units every second.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class FlashLight : MonoBehaviour {

	public float LightMult = 2; // Light intensity reduce factor

	void Update () {
		if (!light) {
			return;	
		}
		light.intensity -= LightMult * Time.deltaTime;
	}
}
