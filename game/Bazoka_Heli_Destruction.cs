using UnityEngine;

/// <summary>
/// All methods here are empty; the Helicopter field is only set up for assignment in the inspector.
/// </summary>
public class Bazoka_Heli_Destruction : MonoBehaviour {

	public GameObject Helicopter ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void Start_Anim()
	{
	}
}
