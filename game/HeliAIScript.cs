/*
 * Moves forward 20 units per second while yawing 15 degrees per second, circling.
 */
using UnityEngine;

public class HeliAIScript : MonoBehaviour
{
		
		
		void Start ()
		{
		}
		
		void Update ()
		{
				transform.Translate (0, 0, 20 * Time.deltaTime);
				transform.Rotate (0, -15 * Time.deltaTime, 0);
		}
}
