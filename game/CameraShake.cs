using UnityEngine;

public class CameraShake : MonoBehaviour {

	public float amount = 0.1f;
	private Vector3 startPosition;

	void OnEnable () {
		startPosition = transform.localPosition;
	}

	// Each frame a new random offset about the position the transform had when enabled.
	void Update () {
		transform.localPosition = startPosition + new Vector3 (Random.Range (-amount, amount), Random.Range (-amount, amount), Random.Range (-amount, amount));
	}

	void OnDisable () {
		transform.localPosition = startPosition;
	}
}
