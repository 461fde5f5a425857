/*
 * Draws the main menu with immediate-mode GUI and uses three booleans to choose the screen. With
 * none of exit, helpScreen and Settings set, the main screen shows buttons that load scene 1, open
 * settings, open two external pages, show help or ask to exit. A flag set by a button takes effect
 * on the next OnGUI pass. The settings screen flips the "Sound" and "Music" keys between 0 and 1.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public Texture BG;
	public Texture ExitBG;
	public Texture HelpScreenT;
	public Texture SettingsBG;

	public GUISkin skin;
	
	public bool exit;
	public bool helpScreen;
	public bool  Settings;
	// Use this for initialization
	void Start () {
	

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {

		GUI.skin = skin;

		// Drawn only while no flag is set. Setting a flag here hides these buttons from the next
		// GUI pass.
		if(!exit && !helpScreen && !Settings)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),BG);
			
			
			// The five buttons are each 15% of the width with 2% gaps, starting at 10%, so their
			// left edges fall at 0.10, 0.27, 0.44, 0.61 and 0.78.
			if(GUI.Button(new Rect(Screen.width * 0.10f,Screen.height * 0.35f,Screen.width * 0.15f,Screen.height * 0.26f),string.Empty,skin.customStyles[0]))
			{
				Application.LoadLevel(1);
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.27f,Screen.height * 0.35f,Screen.width * 0.15f,Screen.height * 0.26f),string.Empty,skin.customStyles[1]))
			{
				Settings = true;
			}
			
			
			
			if(GUI.Button(new Rect(Screen.width * 0.44f ,Screen.height * 0.35f ,Screen.width * 0.15f,Screen.height * 0.26f),string.Empty,skin.customStyles[2]))
			{
				Application.OpenURL("http://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.samplemaker.passenger.bus.simulator");
			}
			if(GUI.Button(new Rect(Screen.width * 0.61f ,Screen.height * 0.35f ,Screen.width * 0.15f,Screen.height * 0.26f),string.Empty,skin.customStyles[3]))
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Maker");
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.78f ,Screen.height * 0.35f ,Screen.width * 0.15f,Screen.height * 0.26f),string.Empty,skin.customStyles[4]))
			{
				helpScreen = true;
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.8f,Screen.height * 0.9f,Screen.width * 0.15f,Screen.height * 0.09f),string.Empty,skin.customStyles[5])){
				exit = true;
			}
			
		}

		if (Settings) {

			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),SettingsBG);

			// Each toggle shows only the button that matches the stored value: style 19 when on
			// and style 18 when off, at the same rectangle. A key never written reads as 0 and
			// shows as off.
			if (PlayerPrefs.GetInt("Sound") == 1)
				if(GUI.Button(new Rect(Screen.width * 0.68f ,Screen.height * 0.275f ,Screen.width * 0.14f,Screen.height * 0.1f),string.Empty,skin.customStyles[19]))
				{
					PlayerPrefs.SetInt("Sound" , 0);
				}

			
			if (PlayerPrefs.GetInt("Music") == 1)
				if(GUI.Button(new Rect(Screen.width * 0.68f ,Screen.height * 0.415f ,Screen.width * 0.14f,Screen.height * 0.1f),string.Empty,skin.customStyles[19]))
				{
					PlayerPrefs.SetInt("Music" , 0);
				}
			
			if (PlayerPrefs.GetInt("Sound") == 0)
				if(GUI.Button(new Rect(Screen.width * 0.68f ,Screen.height * 0.275f ,Screen.width * 0.14f,Screen.height * 0.1f),string.Empty,skin.customStyles[18]))
				{
					PlayerPrefs.SetInt("Sound" , 1);
				}
			
			if (PlayerPrefs.GetInt("Music") == 0)
				if(GUI.Button(new Rect(Screen.width * 0.68f ,Screen.height * 0.415f ,Screen.width * 0.14f,Screen.height * 0.1f),string.Empty,skin.customStyles[18]))
				{
					PlayerPrefs.SetInt("Music" , 1);
				}
			
			if(GUI.Button(new Rect(Screen.width * 0.8f,Screen.height * 0.9f,Screen.width * 0.15f,Screen.height * 0.09f),string.Empty,skin.customStyles[6])){
				Settings = false;
			}
		}

		if (helpScreen) {
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),HelpScreenT);
			// The help screen has no button and closes only when Escape is down during a GUI pass.
			if (Input.GetKey(KeyCode.Escape)) {
				helpScreen = false;
			}
		}

		if (exit) {
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),ExitBG);
			if(GUI.Button(new Rect(Screen.width * 0.8f,Screen.height * 0.9f,Screen.width * 0.15f,Screen.height * 0.09f),string.Empty,skin.customStyles[6])){
				exit = false;
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.27f,Screen.height * 0.35f,Screen.width * 0.2f,Screen.height * 0.3f),string.Empty,skin.customStyles[7])){
				Application.Quit();
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.52f,Screen.height * 0.35f,Screen.width * 0.2f,Screen.height * 0.3f),string.Empty,skin.customStyles[8])){
				exit = false;
			}
		}
	}
}
