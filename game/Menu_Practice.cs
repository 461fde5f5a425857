using UnityEngine;

public class Menu_Practice : MonoBehaviour {
	
	public GUISkin skin;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnGUI(){
		
		// The top-left corner sits at screen centre. The skin must hold at least 34 custom styles.
		if(GUI.Button(new Rect(Screen.width * 0.5f ,Screen.height * 0.5f ,Screen.width * 0.04f,Screen.height * 0.075f),string.Empty,skin.customStyles[33])){
			
		}
	}
}
