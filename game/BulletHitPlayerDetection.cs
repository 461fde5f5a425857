/*
 * Sets hittedPlayer when this object collides with a Player-tagged object. Nothing here clears it
 * after Start.
 */
using UnityEngine;

public class BulletHitPlayerDetection : MonoBehaviour {
	public bool hittedPlayer;

	// Use this for initialization
	void Start () {
		hittedPlayer = false;
	}


	void Update () {
	}

	void OnCollisionEnter(Collision other)
	{				
		if(other.gameObject.tag == "Player")
		{

			hittedPlayer = true;
		}
	}
}
