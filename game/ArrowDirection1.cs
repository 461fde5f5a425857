/*
 * Turns this object each frame toward one of sixteen assigned transforms, chosen by the integer
 * stored under the "Counter" PlayerPrefs key. Start resets that key to 0, so the first target is
 * used until other code writes a new value. Each frame the rotation eases toward the target, and
 * then its X angle is forced to 10 degrees.
 */
using UnityEngine;

public class ArrowDirection1 : MonoBehaviour {

	public Transform target;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform target5;
	public Transform target6;
	public Transform target7;
	public Transform target8;
	public Transform target9;
	public Transform target10;
	public Transform target11;
	public Transform target12;
	public Transform target13;
	public Transform target14;
	public Transform target15;
	public Transform target16;
	
	public float rotationSpeed;
	

	
	// Use this for initialization
	void Start () {
		// PlayerPrefs persists between sessions, so this discards any value left from an earlier
		// run each time the scene starts.
		PlayerPrefs.SetInt("Counter",0);
	}
	
	// Update is called once per frame
	void Update () {
	
		// The key is read every frame instead of cached, so a change written elsewhere takes
		// effect on the next frame. Values outside 0 to 15 match no case, and the rotation then
		// changes only by the pitch line below.
		switch(PlayerPrefs.GetInt("Counter")){
			
		// Slerp covers the fraction rotationSpeed * deltaTime of the remaining angle. For example,
		// speed 3 at 60 fps gives 0.05, so 5% of the gap closes each frame and the turn slows near
		// the target. A fraction of 1 or more snaps straight to the target.
		case 0: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 1: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target2.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 2: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target3.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 3: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target4.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 4: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target5.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 5: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target6.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 6: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target7.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 7: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target8.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 8: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target9.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 9: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target10.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 10: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target11.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 11: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target12.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 12: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target13.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 13: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target14.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 14: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target15.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			case 15: transform.rotation = Quaternion.Slerp(transform.rotation , Quaternion.LookRotation(target16.position - transform.position) , rotationSpeed * Time.deltaTime);
			break;
			
			
		}
		
		// Runs after the slerp, so the X angle stays at 10 degrees whatever the target's height.
		// Only Y and Z keep the eased values.
		transform.localEulerAngles = new Vector3(10 , transform.localEulerAngles.y , transform.localEulerAngles.z);
	}
	
}
