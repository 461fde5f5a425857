using UnityEngine;

/// <summary>
/// This class has no behaviour: both lifecycle methods are empty, so the component has no effect at
/// runtime.
/// </summary>
public class BusCrash : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
