using UnityEngine;

public class ParticlesCollision : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Called when a particle system sends collision messages. It only logs both tags.
	/// </summary>
	void OnParticleCollision (GameObject other) {
		
		Debug.Log (gameObject.tag);
		Debug.Log (other.tag);
		
	}
}
