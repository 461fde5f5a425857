using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it changes nothing.
/// </summary>
public class HeliCopter_Destruction_Animation : MonoBehaviour {

	// Use this for initialization

    

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	
	}
}
