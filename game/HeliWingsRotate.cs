using UnityEngine;

public class HeliWingsRotate : MonoBehaviour
{
		
		
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
				// 400 degrees per second about local Z, a little over one turn a second.
				transform.Rotate (0, 0, 400 * Time.deltaTime);
				
	
		}
}
