/*
 * Flies the helicopter forward at 15 units per second while turning it toward the Player-tagged
 * object. Each frame it covers a 3 × deltaTime fraction of the remaining rotation.
 */
using UnityEngine;

public class HeliMovement : MonoBehaviour
{
		private Transform myTransform;
		private Transform target;
		// Use this for initialization
		void Start ()
		{
		
		myTransform = gameObject.transform;
				target = GameObject.FindWithTag ("Player").transform;
		}
	
		// Update is called once per frame
		void Update ()
		{
				transform.Translate (0, 0, Time.deltaTime * 15.0f);
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (target.position - myTransform.position), 3.0f * Time.deltaTime);
		}
}
