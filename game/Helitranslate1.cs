using UnityEngine;

public class Helitranslate1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	     // Starts muted and goes to full volume after one second.
	     audio.volume=0;
		 Invoke("EnableSound",1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	     transform.Translate(0,0,10*Time.deltaTime);
		 transform.Rotate(0,0,8*Time.deltaTime);
	}
	void EnableSound()
	{
	   audio.volume=1;
	}
}
