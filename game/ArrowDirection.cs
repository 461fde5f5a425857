/*
 * Turns this object toward a chain of waypoints and shows a distance readout. Progress is kept in
 * PlayerPrefs. Counter1 picks the point the object faces, and Update advances it as the object
 * nears each Cube. Counter picks which of four ArmyCar distances OnGUI prints. Start resets both
 * keys to 0, so every start of this component restarts the stages.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowDirection : MonoBehaviour {
	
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
	/// <summary>
	/// These hold the distances from ArmyCar to target through target3, divided by 10 and rounded.
	/// Update refreshes them and OnGUI reads them.
	/// </summary>
	float dist1;
	float dist2;
	float dist3;
	float dist4;
	private Texture Distance;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("Counter", 0);
		PlayerPrefs.SetInt("Counter1", 0);
		// Resources.Load gives null when no Texture named Distance is found.
		Distance = Resources.Load("Distance",typeof(Texture))as Texture;

	}
	
	// Update is called once per frame
	void Update () 
	{

		
		// Each branch needs one exact Counter1 value, so the stage moves at most one step per
		// frame, in order from 1 to 6. Nothing in this class moves Counter1 off 0. While it is 0,
		// no branch here matches.
		if(Vector3.Distance(transform.position,Cube1.position)<=50 && PlayerPrefs.GetInt("Counter1")==1)
		{
			PlayerPrefs.SetInt("Counter1",2);
		}
		else if(Vector3.Distance(transform.position,Cube2.position)<=50 && PlayerPrefs.GetInt("Counter1")==2)
		{
			PlayerPrefs.SetInt("Counter1",3);
		}
		else if(Vector3.Distance(transform.position,Cube3.position)<=150 && PlayerPrefs.GetInt("Counter1")==3)
		{
			PlayerPrefs.SetInt("Counter1",4);
		}
		else if(Vector3.Distance(transform.position,Cube4.position)<=150 && PlayerPrefs.GetInt("Counter1")==4)
		{
			PlayerPrefs.SetInt("Counter1",5);
		}
		else if(Vector3.Distance(transform.position,Cube5.position)<=200 && PlayerPrefs.GetInt("Counter1")==5)
		{
			PlayerPrefs.SetInt("Counter1",6);
		}

		// Example: 347 units gives 34.7, which Mathf.Round turns into 35.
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

		// A Slerp factor of rotationSpeed * deltaTime closes a fraction of the remaining angle
		// each frame. With rotationSpeed 3 at 60 frames per second, that is about 5 percent per
		// frame. Values outside 0 to 8 leave the rotation as it is.
		switch(PlayerPrefs.GetInt("Counter1")){

		case 0:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(target.position - transform.position), rotationSpeed*Time.deltaTime);
			break;

		case 1:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(Cube1.position - transform.position), rotationSpeed*Time.deltaTime);
			break;

		case 2:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(Cube2.position - transform.position), rotationSpeed*Time.deltaTime);
			break;
			
		case 3:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(Cube3.position - transform.position), rotationSpeed*Time.deltaTime);
			break;
			
		case 4:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(Cube4.position - transform.position), rotationSpeed*Time.deltaTime);
			break;
			
		case 5:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(Cube5.position - transform.position), rotationSpeed*Time.deltaTime);
			break;

		case 6:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(target1.position - transform.position), rotationSpeed*Time.deltaTime);
			break;
		
		case 7:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(target2.position - transform.position), rotationSpeed*Time.deltaTime);
			break;
		
		case 8:
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(target3.position - transform.position), rotationSpeed*Time.deltaTime);
			break;
			
		}

		// Runs after the turn and pins local pitch at 10 degrees, keeping only yaw and roll from
		// the Slerp.
		transform.localEulerAngles = new Vector3(10.0f, transform.localEulerAngles.y, transform.localEulerAngles.z);
	}

	/// <summary>
	/// Drawing happens only while the string StartButton is exactly True. The labels use
	/// customStyles[21], so ArrowSkin needs at least 22 custom styles. When Counter is outside 0 to
	/// 3, the texture and the m label are drawn without a number.
	/// </summary>
	void OnGUI(){

		
		GUI.skin = ArrowSkin;
		
		if(PlayerPrefs.GetString("StartButton")=="True")
		{
			
			GUI.DrawTexture(new Rect(Screen.width*0.67f,Screen.height*0.05f,Screen.width*0.23f,Screen.height*0.08f),Distance);
			GUI.Label(new Rect(Screen.width*0.862f,Screen.height*0.063f,Screen.width*0.1f,Screen.height*0.1f),"m",ArrowSkin.customStyles[21]);
			
			if(PlayerPrefs.GetInt("Counter")==0)
			{
				GUI.Label(new Rect(Screen.width*0.81f,Screen.height*0.063f,Screen.width*0.1f,Screen.height*0.1f),dist1.ToString(),ArrowSkin.customStyles[21]);
				
			}
			else if(PlayerPrefs.GetInt("Counter")==1)
			{
				GUI.Label(new Rect(Screen.width*0.81f,Screen.height*0.063f,Screen.width*0.1f,Screen.height*0.1f),dist2.ToString(),ArrowSkin.customStyles[21]);
				
			}
			else if(PlayerPrefs.GetInt("Counter")==2)
			{
				GUI.Label(new Rect(Screen.width*0.81f,Screen.height*0.063f,Screen.width*0.1f,Screen.height*0.1f),dist3.ToString(),ArrowSkin.customStyles[21]);
				
			}
			else if(PlayerPrefs.GetInt("Counter")==3)
			{
				GUI.Label(new Rect(Screen.width*0.81f,Screen.height*0.063f,Screen.width*0.1f,Screen.height*0.1f),dist4.ToString(),ArrowSkin.customStyles[21]);
				
			}
		}
	}

}
