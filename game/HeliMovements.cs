/*
 * Patrols between the target transforms, flying forward while turning toward
 * target[routeDecision]. Each collision with a PatrolPoint-tagged object makes the next Update
 * pick a new random waypoint.
 */
using UnityEngine;

public class HeliMovements : MonoBehaviour
{
		private Transform myTransform;
		public Transform[] target;
		public float moveSpeed;
		public float rotationSpeed;
		public float runningSpeedFactor;
		public bool patrolChange;
		public int routeDecision;
		
		// Use this for initialization
		void Start ()
		{
		patrolChange=true;
		myTransform = gameObject.transform;
		routeDecision=0;
				
		}
	
		// Update is called once per frame
		void Update ()
		{
   Debug.Log(target.Length);
		if(patrolChange==true)
		{
			patrolChange=false;
			int randWay = Random.Range(0, target.Length);
			
			if(routeDecision!=randWay)
			{
				routeDecision=randWay;
			}
			else
			{

				// A roll equal to the current index moves to the next one, wrapping: with 3
				// targets, rolling 2 while at 2 gives 0. An empty target array makes this modulo
				// divide by zero.
				routeDecision = (randWay+1) % (target.Length);
			}
		}
		
		myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (target [routeDecision].position - myTransform.position), rotationSpeed * Time.deltaTime);
		myTransform.position +=  myTransform.forward * moveSpeed *runningSpeedFactor * Time.deltaTime;
		
		}
		
		void OnCollisionEnter (Collision other)
		{
		if(other.gameObject.tag=="PatrolPoint")
			{
				patrolChange=true;
			}
		}
}
