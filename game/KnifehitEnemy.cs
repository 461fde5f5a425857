using UnityEngine;

public class KnifehitEnemy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only logs the name of whatever enters the trigger.
	/// </summary>
	void OnTriggerEnter(Collider other){
		Debug.Log (other.transform.name);	
	}
}
