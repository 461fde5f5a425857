/*
 * Destroys a helicopter on its first collision with a Rocket-tagged object. It adds 500 money but
 * no score, disables its HeliActivationAttack, releases gravity and every rigidbody constraint,
 * shows fire and smoke, and lets Update spin it. Its tag becomes tower1 at that moment. Invokes
 * put out the fire and apply newone at 3 s, halt the spin at 4 s, and at 6 s add drag and destroy
 * the object. The PlayerPrefs apachi count and GamePlay.Enemies_Counter each rise by one, and
 * onceOnly blocks any repeat.
 */
using UnityEngine;

public class HeliDestroy1 : MonoBehaviour {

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
						gameObject.tag = "tower1";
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
