using UnityEngine;

public class DeadTime : MonoBehaviour {

	/// <summary>
	/// Seconds from Start until the object is destroyed.
	/// </summary>
	public float LifeTime = 3;

	void Start () {
		// Destroy this object after a period of time
		Destroy (gameObject, LifeTime);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
