/*
 * Turns this object toward Cube1 through Cube5 in turn, moving to the next one when it comes
 * within range of the current one. Progress is kept in the PlayerPrefs key Counter1. Start resets
 * Counter1 to 0 along with Counter. ArrowDirection uses the same keys, so the Start of either
 * component also resets the other one's stage. Each frame, the four ArmyCar distances are
 * recomputed the same way ArrowDirection does it.
 */
using UnityEngine;

public class ArrowDirection2 : MonoBehaviour {

	public Transform target;
	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform Cube1;
	public Transform Cube2;
	public Transform Cube3;
	public Transform Cube4;
	public Transform Cube5;
	public float rotationSpeed;
	public GUISkin ArrowSkin; 
	public GameObject ArmyCar;
	float dist1;
	float dist2;
	float dist3;
	float dist4;
	private Texture Distance;
	
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("Counter", 0);
		PlayerPrefs.SetInt("Counter1", 0);
		Distance = Resources.Load("Distance",typeof(Texture))as Texture;
		
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Unlike ArrowDirection, this chain starts at stage 0, with radii of 120, 120, 120, 150
		// and 200. Each branch needs one exact Counter1 value, so at most one step happens per
		// frame.
		if(Vector3.Distance(transform.position,Cube1.position)<=120 && PlayerPrefs.GetInt("Counter1")==0)
		{
			PlayerPrefs.SetInt("Counter1",1);
		}
		else if(Vector3.Distance(transform.position,Cube2.position)<=120 && PlayerPrefs.GetInt("Counter1")==1)
		{
			PlayerPrefs.SetInt("Counter1",2);
		}
		else if(Vector3.Distance(transform.position,Cube3.position)<=120 && PlayerPrefs.GetInt("Counter1")==2)
		{
			PlayerPrefs.SetInt("Counter1",3);
		}
		else if(Vector3.Distance(transform.position,Cube4.position)<=150 && PlayerPrefs.GetInt("Counter1")==3)
		{
			PlayerPrefs.SetInt("Counter1",4);
		}
		else if(Vector3.Distance(transform.position,Cube5.position)<=200 && PlayerPrefs.GetInt("Counter1")==4)
		{
			PlayerPrefs.SetInt("Counter1",5);
		}

		dist1 = Vector3.Distance(ArmyCar.transform.position,target.position);
		dist1=dist1/10;
		dist1 = Mathf.Round(dist1);

		dist2 = Vector3.Distance(ArmyCar.transform.position,target1.position);
		dist2=dist2/10;
		dist2 = Mathf.Round(dist2);

		dist3 = Vector3.Distance(ArmyCar.transform.position,target2.position);
		dist3=dist3/10;
		dist3 = Mathf.Round(dist3);

		dist4 = Vector3.Distance(ArmyCar.transform.position,target3.position);
		dist4=dist4/10;
		dist4 = Mathf.Round(dist4);
		
		// At stage 5 or higher no case matches, so the object keeps its last rotation, apart from
		// the pitch set below.
		switch(PlayerPrefs.GetInt("Counter1")){

		case 0:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(Cube1.position - transform.position), rotationSpeed*Time.deltaTime);
			break;

		case 1:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(Cube2.position - transform.position), rotationSpeed*Time.deltaTime);
			break;
			
		case 2:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(Cube3.position - transform.position), rotationSpeed*Time.deltaTime);
			break;
			
		case 3:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(Cube4.position - transform.position), rotationSpeed*Time.deltaTime);
			break;
			
		case 4:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(Cube5.position - transform.position), rotationSpeed*Time.deltaTime);
			break;

		}

		// Pins local pitch at 10 degrees after any turn.
		transform.localEulerAngles = new Vector3(10.0f, transform.localEulerAngles.y, transform.localEulerAngles.z);
	}
	
	/// <summary>
	/// Sets ArrowSkin as the active skin. The StartButton check is followed by no drawing.
	/// </summary>
	void OnGUI(){
		
		
		GUI.skin = ArrowSkin;
		
		if(PlayerPrefs.GetString("StartButton")=="True")
		{
		}
	}


}
