/*
 * Switches between two player objects with an on-screen button and keeps this object at the active
 * player's camera. Each press increments index. Even values enable player1 and follow "fps2", and
 * odd values enable player2 and follow "fps1".
 */
using UnityEngine;

public class Player1ActiveShow2 : MonoBehaviour {
	
	public Transform fpsCamera;
	
	public Vector3 toAssign;
	
	private float SH;
	private float SW; 
	
	public int index;
	public GameObject player1; 
	public GameObject player2;
	
	public GamePlay gameP;
	
	// Use this for initialization
	void Start () {
		gameP = FindObjectOfType(typeof(GamePlay)) as GamePlay;
		fpsCamera = GameObject.FindWithTag("fps2").transform;
		SH = Screen.height; SW = Screen.width;
		index = 0;
		player1.SetActive(true);
		player2.SetActive(false);
	
	}
	
	/// <summary>
	/// LateUpdate runs after every Update, so the copied position is the camera's position for this
	/// frame.
	/// </summary>
	void LateUpdate () {
		
		toAssign = fpsCamera.transform.position;
		
		transform.position = toAssign;
	}
	void OnGUI(){
		if(GUI.Button(new Rect(SH * 0 ,SH *0.79f ,SW * 0.205f,SH * 0.22f),string.Empty,gameP.guiSkin.customStyles[9])){
			index++;
		}
		
		if(index %2 ==0){
			fpsCamera = GameObject.FindWithTag("fps2").transform;
			player2.SetActive(false);
			player1.SetActive(true);
			gameP = FindObjectOfType(typeof(GamePlay)) as GamePlay;
		}else{
			fpsCamera = GameObject.FindWithTag("fps1").transform;
			player1.SetActive(false);
			player2.SetActive(true);
			gameP = FindObjectOfType(typeof(GamePlay)) as GamePlay;
		}
	}
}
