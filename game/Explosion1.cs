/*
 * Plays one random clip from Sounds if the array has any, then applies an explosion force to each
 * collider's rigidbody within Radius of this object, with upward modifier 3.
 */
using UnityEngine;


public class Explosion1 : MonoBehaviour {
	public int Force;
	public int Radius;
	public AudioClip[] Sounds;
	// Use this for initialization
	void Start () {
		Vector3 explosion = gameObject.transform.position;
		
		Collider[] colliders = Physics.OverlapSphere(explosion, Radius);
		if (Sounds.Length > 0)
		{
		AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)],gameObject.transform.position);
		}
		foreach(Collider hit in colliders)
		{
			if (hit.rigidbody)
				hit.rigidbody.AddExplosionForce(Force, explosion, Radius, 3.0F);
		}
	}
}
