using UnityEngine;

public class Bullet_Towards_Heli : MonoBehaviour {

	public GameObject Helicopter ;

	/// <summary>
	/// Each bullet's own flag: a hit stops that bullet alone.
	/// </summary>
	public bool Bullet_Bool;

	public GameObject Flame;

	// Use this for initialization
	void Start () 
	{
		Bullet_Bool = true;
		Flame.SetActive(false);
		PlayerPrefs.SetString ("Destruction_Heli", "False");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The bullet faces the helicopter every frame, so it homes in on it; moving along local Z
		// at 15 units per second then follows the target.
		transform.LookAt(Helicopter.transform.position);

		if(Bullet_Bool)
		{
			transform.Translate (0,0, 15*Time.deltaTime);
		}
		else
		{
			transform.Translate (0,0,0*Time.deltaTime);
		}

	}

	void OnCollisionEnter (Collision other)
	{
		if(other.gameObject.tag == "Apache1")
		{
			Bullet_Bool = false;
			PlayerPrefs.SetString ("Destruction_Heli", "True");
			Flame.SetActive(true);

		}
		else
		{
			// Touching anything other than "Apache1" sets movement back on, including after an
			// earlier helicopter hit.
			Bullet_Bool = true;
		}
	}
}
