using UnityEngine;

public class MarineDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only logs when something tagged Bullet hits. Nothing is destroyed here.
	/// </summary>
	void OnCollisionEnter( Collision other ) {

		if (other.gameObject.tag == "Bullet") {
			Debug.Log("The Enemy has gone");
		}
	}
}
