/*
 * Handles a helicopter's destruction when it is first struck by a Rocket-tagged collider. It pays
 * 500 money and 10 score, disables its HeliActivationAttack, frees the rigidbody to fall with
 * gravity, lights fire and smoke, and starts the spin in Update. Timed Invokes then swap the
 * material and put out the fire at 3 s, stop the spin at 4 s, and at 6 s raise drag and destroy
 * the object. onceOnly limits this to one hit, and the kill adds one to the apachi count in
 * PlayerPrefs and to GamePlay.Enemies_Counter.
 */
using UnityEngine;

public class HeliDestroy : MonoBehaviour {

		public HeliActivationAttack heliattack;
		private int counter;
		public bool heliHit;
		private bool hitted;
		public GameObject fire;
		public GameObject forMaterial;
		public Material newone;
		public GameObject smoke;
		private bool onceOnly;
		private int apachiCount;
		public static bool heliHitted;

		// Use this for initialization
		void Start ()
		{
				fire.SetActive (false);
				heliHit = false;
				onceOnly = true;
				heliHitted = false;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (hitted) {
						transform.Rotate (Vector3.up, 100 * Time.deltaTime);
						transform.Rotate (Vector3.right, 50 * Time.deltaTime);
				}
		}
		
		void OnCollisionEnter (Collision other)
		{
				if (other.gameObject.tag == "Rocket" && onceOnly == true) {
						StatisticsAll.moneyAll += 500;
						GamePlay.score += 10;
						heliattack.enabled = false;
						gameObject.rigidbody.useGravity = true;
						heliHit = true;
						hitted = true;
						fire.SetActive (true); 
						smoke.SetActive (true);
						heliHitted = true;
						Invoke ("End", 4.0f);
						Invoke ("Change", 3.0f);
						Invoke ("Drags", 6.0f);
						rigidbody.constraints=RigidbodyConstraints.None;
            apachiCount= PlayerPrefs.GetInt("apachi");
						apachiCount++;
            GamePlay.Enemies_Counter++;
			PlayerPrefs.SetInt("apachi",apachiCount);
						onceOnly = false;
				}
		}
		void Change ()
		{
				fire.SetActive (false);
				forMaterial.renderer.material = newone;
		}

		void End ()
		{
				hitted = false;
		}

		void Drags ()
		{
				gameObject.rigidbody.angularDrag = 5;
				gameObject.rigidbody.drag = 5;
				Destroy (gameObject, 0.1f);
		}
	
}
