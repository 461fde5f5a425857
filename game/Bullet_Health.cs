using UnityEngine;

public class Bullet_Health : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			// The guard stops health at 0, so repeated hits never drive it negative. The log line
			// still prints on every Player hit.
			if(PlayerPrefs.GetInt("PlayerHealth")>0)
			{
				PlayerPrefs.SetInt("PlayerHealth",PlayerPrefs.GetInt("PlayerHealth")-1);
			}
			print("health is reducing");
		}
	}
}
