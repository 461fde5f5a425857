/*
 * Drives the main menu scene with immediate-mode GUI. Awake applies the stored music and sound
 * settings. Start resets the slide offsets and caps stored counts at 99. OnGUI redraws every pass
 * and picks a panel from three flags: isQuit, then levelScreen, then issetting, with the main
 * buttons shown otherwise. Panels slide in by lerping a horizontal offset toward a target each
 * pass, and buttons that switch panels reset those offsets so the next panel slides in again.
 * Level buttons compare the stored LevelStatus with each level's index before loading that level's
 * scene.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	/// <summary>
	/// Its enabled state follows the "MusicOn" preference, both in Awake and when the settings
	/// buttons are clicked.
	/// </summary>
	public AudioSource music;
	public Texture p;
	public GUISkin guiSkin;
	public Texture settings;
	public GUIStyle play;
	/// <summary>
	/// While true, Escape closes the settings panel instead of toggling the quit dialog.
	/// </summary>
	public bool issetting=false;
	public Texture BG;
	public Texture texQuit;
	public float timeConsumed;
	public float seconds;
	public float minutes;
	public float hours;
	public float miliSeconds;
	public static bool enterStore=false;
	public bool help;
	public Texture levelDialogue;
	private bool buyRocket=false;
	private bool buyHealth=false;
	private bool warr1=false;
	private bool warr2=false;

	/// <summary>
	/// Static, so it keeps its value across scene loads; Start sets it back to false.
	/// </summary>
	public static bool levelScreen=false;

	/// <summary>
	/// Unlock flags, recomputed every pass from LevelStatus while the level screen is open; a false
	/// flag draws a lock icon over that level's button.
	/// </summary>
	private bool level1=false;
	private bool level2=false;
	private bool level3=false;
	private bool level4=false;
	private bool level5=false;

	/// <summary>
	/// Static like levelScreen, but Start does not reset it.
	/// </summary>
	public static bool isQuit=false;

	/// <summary>
	/// Horizontal offsets as fractions of screen width: negative values start a panel off the left
	/// edge, values above 1 off the right edge.
	/// </summary>
	private float moveit;
	private float moveLevels;
	private float buttonsLevels;
	private float moveCaution;	
	private float movedetails;
	private float moveExit;
	private float moveSetting;	
	private float moveRocket;
	private float moveHealth;
	private float moveRDia;
	private float moveRGHButton;
	private float moveLR;
	private float moveLG;
	private float moveLM;
	private float moveLH;


	//gui textures
	public Texture currentAmount;
	public Texture rocketDetail;
	public Texture healthDetail;
	public Texture warning1;
	public Texture warning2;
	public Texture locked;
	//sound public variables
	public AudioClip Button_Clicked;

	//Title
	public Texture Title;

	public GameObject background_menus;
	public GameObject Apache_Sol_Smoke;
	private bool blinking = true;
	private bool once=true;
	
	//initialization
	void Awake ()
	{	
		// Normal time scale keeps smoothDeltaTime nonzero, which the OnGUI slide lerps need in
		// order to move.
		Time.timeScale=1.0f;
		//only the background smoke should be shown in the awoken menu scene
		background_menus.SetActive(false);
		Apache_Sol_Smoke.SetActive(true);
		//Running Music
		music.enabled = true;

		AudioListener.volume = 1.0f;

		// Any stored value other than "False", a missing key included, is rewritten as "True" and
		// saved, so later string checks only ever see these two values.
		if (PlayerPrefs.GetString ("MusicOn") == "False") {
						PlayerPrefs.SetString ("MusicOn", "False");
						music.enabled = false;
						PlayerPrefs.Save ();
				} else {
						PlayerPrefs.SetString ("MusicOn", "True");
						music.enabled = true;
						PlayerPrefs.Save ();
				}

		// Sound is muted globally through AudioListener.volume, which covers every audio source,
		// music included.
		if (PlayerPrefs.GetString ("SoundOn") == "False") {
					PlayerPrefs.SetString ("SoundOn", "False");
					AudioListener.volume = 0.0f;
					PlayerPrefs.Save ();
				} else {
					PlayerPrefs.SetString ("SoundOn", "True");
					AudioListener.volume = 1.0f;
					PlayerPrefs.Save ();
				}
	}
	// Update is called once per frame
	void Update () 
	{

		// Escape first closes the settings panel if it is open; otherwise it toggles the quit
		// dialog, so a second press dismisses it.
		if (Input.GetKeyUp(KeyCode.Escape)) {
						if (issetting==false) {
								isQuit=!isQuit;
						} else {
								issetting = false;
						}
				}
	}

	/// <summary>
	/// Reverses the Awake state: shows the menu background objects and hides the smoke object.
	/// </summary>
	public void Menu_Open()
	{
		background_menus.SetActive(true);
		Apache_Sol_Smoke.SetActive(false);
	}

	// Use this for initialization
	void Start () 
	{
		// levelScreen is static, so without this reset a return to this scene could open on the
		// level screen.
		levelScreen = false;
		timeConsumed=Time.time;	

		// Start positions for the sliding panels; OnGUI eases each one toward its resting place.
		moveit=-0.3f;
		moveLevels=-1.0f;
		buttonsLevels=-0.5f;
		moveCaution=0.1f;
		movedetails = 1.1f;
		moveLR =1.289f;
		moveLG = 1.385f;
		moveLH=1.48f;
		moveLM = 1.691f;
		moveExit=-0.5f;
		moveSetting=-0.5f;
		moveRocket=-0.2f;
		moveHealth=1.1f;
		moveRDia=1.0f;
		moveRGHButton=1.035f;
		warr1=false;
		warr2=false;

		// Caps the stored counts at 99; values of 98 or less are left as they are.
		if (PlayerPrefs.GetInt("RocketAmount")>=99){PlayerPrefs.SetInt("RocketAmount",99);}	
		if (PlayerPrefs.GetInt("HealthPacks")>=99){PlayerPrefs.SetInt("HealthPacks",99);}


	}
	/// <summary>
	/// Unity can call OnGUI several times per frame (once per GUI event), so every lerp in here may
	/// advance more than once per frame.
	/// </summary>
	void OnGUI()
	{
		//Fade in menu
		moveit = Mathf.Lerp(moveit, 0, 1.5f * Time.smoothDeltaTime);
		moveCaution=Mathf.Lerp(moveCaution,0.1f, 1.5f * Time.smoothDeltaTime);


		// Drawn first and full screen, so every later texture and button paints over it.
		GUI.DrawTexture(new Rect(Screen.width*0, Screen.height*0, Screen.width, Screen.height), BG);


		if (!isQuit && !levelScreen && issetting==false)
		{

			//game title
			GUI.DrawTexture(new Rect(Screen.width*0.05f, Screen.height*0.1f, Screen.width*0.4f, Screen.height*0.4f), Title);

		}

		//Timer Settings
		timeConsumed=Time.time;		
		// These values are fractional, not floored: Time.time 3725.5 gives hours 1.035, minutes
		// 62.09 % 60 = 2.09, seconds 5.5 and miliSeconds 0.5 × 100 = 50.
		hours = (timeConsumed / 3600) % 24;
		minutes = (timeConsumed / 60) % 60;
		seconds = (timeConsumed) % 60;
		miliSeconds= timeConsumed%1*100;
		GUI.skin = guiSkin;

		//Dynamic font resizing for mobile devices
		guiSkin.customStyles[6].fontSize=Screen.width*16/500; //time pt
		guiSkin.customStyles[5].fontSize=Screen.width*13/500; //time ms

		
		// The main and settings panels are drawn only when neither the quit dialog nor the level
		// screen is active.
		if (!isQuit && !levelScreen) 
		{

			if (issetting==true) {

				//lock out all levels
				level1=false;
				level2=false;
				level3=false;
				level4=false;
				level5=false;
									

				//settings
				moveSetting = Mathf.Lerp(moveSetting, 0, 1.5f * Time.smoothDeltaTime);
				// The panel is half the screen wide, and the buttons sit at moveSetting + 0.125
				// with width 0.25, so they ride with the panel and stay centered in it: 0.125 +
				// 0.125 = 0.25 is the panel's middle.
				GUI.DrawTexture(new Rect(Screen.width*moveSetting, Screen.height*0, Screen.width*0.5f, Screen.height*1),settings);
				
				//music check to see if its on
				if (PlayerPrefs.GetString("MusicOn")=="True")
				{
					// The style shows the current state; a click flips the preference, applies it
					// at once and saves it immediately.
					if (GUI.Button(new Rect(Screen.width*(moveSetting+0.125f),Screen.height*0.3f,Screen.width*0.25f,Screen.height*0.1f),string.Empty, guiSkin.customStyles[11]))
					{
						PlayerPrefs.SetString("MusicOn","False");
						music.enabled=false;
						PlayerPrefs.Save();
					}
				}
				else
				{
					if (GUI.Button(new Rect(Screen.width*(moveSetting+0.125f),Screen.height*0.3f,Screen.width*0.25f,Screen.height*0.1f), string.Empty, guiSkin.customStyles[12]))
					{
						PlayerPrefs.SetString("MusicOn","True");
						music.enabled=true;
						PlayerPrefs.Save();
					}

						
				}
				//sound check to see if its on
				if (PlayerPrefs.GetString("SoundOn") == "True") 
					{
						if(GUI.Button(new Rect(Screen.width*(moveSetting+0.125f),Screen.height*0.45f,Screen.width*0.25f,Screen.height*0.1f), string.Empty, guiSkin.customStyles[13])) 
						{
							PlayerPrefs.SetString("SoundOn", "False");
						
							AudioListener.volume = 0.0f;
							PlayerPrefs.Save();
						}
					}
					else
					{
						if (GUI.Button(new Rect (Screen.width*(moveSetting+0.125f),Screen.height*0.45f,Screen.width*0.25f,Screen.height*0.1f), string.Empty, guiSkin.customStyles[14]))
						{
							PlayerPrefs.SetString("SoundOn","True");
							AudioListener.volume=1.0f;
							PlayerPrefs.Save();
						}
					}

				//Placeholder button that disappears when eitther settings or exit is on the screen
				GUI.skin.button=play;
				GUILayout.Button(p);
				//exit the panel
					if (GUI.Button(new Rect(Screen.width*(moveSetting+0.125f),Screen.height*0.60f,Screen.width*0.25f,Screen.height*0.1f),string.Empty, guiSkin.customStyles[21]))

					{
											// The click sound depends on the music setting, not
											// the sound setting.
											if (PlayerPrefs.GetString("MusicOn")=="True")
											{
												audio.PlayOneShot (Button_Clicked, 1.0f);
											}
						//set to default
						moveLevels=-1.0f;
						moveit=-0.3f;
						moveCaution=-0.1f;
						moveExit=-0.5f;
						moveSetting=-0.5f;
						moveRocket=-0.2f;
						moveHealth=1.1f;
						warr1=false;
						warr2=false;
						moveRDia=1f;
						moveRGHButton=1.035f;
						moveLR =1.289f;
						moveLG = 1.385f;
						moveLH=1.48f;
						moveLM=1.691f;

						issetting = false;
					}
				// Ends this pass while settings are open, so the main buttons, level screen, quit
				// dialog and warnings are not drawn.
				return;
			}
			//Settings Button
			if (GUI.Button(new Rect(Screen.width*0.38f,Screen.height*0.68f,Screen.width*0.22f,Screen.height*0.17f), string.Empty, guiSkin.customStyles[4]))
			{
									if (PlayerPrefs.GetString("MusicOn")=="True")
									{
										audio.PlayOneShot (Button_Clicked, 1.0f);
									}
				issetting=true;
				levelScreen=false;
				level1=false;
				level2=false;
				level3=false;
				level4=false;
				level5=false;

			}

			//Placeholder button that disappears when eitther settings or exit is on the screen
			GUI.skin.button=play;
			GUILayout.Button(p);
				//Enter Game
			if (GUI.Button(new Rect(Screen.width*0.1f,Screen.height*0.68f,Screen.width*0.22f,Screen.height*0.17f), string.Empty, guiSkin.customStyles[1]))
			{
										if (PlayerPrefs.GetString("MusicOn")=="True")
										{
											audio.PlayOneShot (Button_Clicked, 1.0f);
										}
				moveit=-0.3f;
				moveLevels=-1.0f;
				moveCaution=-0.1f;
				moveExit=-0.5f;
				moveSetting=-0.5f;
				moveRocket=-0.2f;
				moveHealth=1.1f;
				warr1=false;
				warr2=false;
				moveRDia=1f;
				moveRGHButton=1.035f;
				moveLR =1.289f;
				moveLG = 1.385f;
				moveLH=1.48f;
				moveLM=1.691f;

				levelScreen=true;
			}

			//developer store page button
			if (GUI.Button(new Rect(Screen.width*0.66f,Screen.height*0.68f,Screen.width*0.22f,Screen.height*0.17f), string.Empty, guiSkin.customStyles[8]))
			{
										if (PlayerPrefs.GetString("MusicOn")=="True")
										{
											audio.PlayOneShot (Button_Clicked, 1.0f);
										}
				level1=false;
				level2=false;
				level3=false;
				level4=false;
				level5=false;
				levelScreen=false;
				
				//Redirect to the Company
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
			}

		}



		if (levelScreen)
		{

			//level select
			moveLevels = Mathf.Lerp(moveLevels, -0.02f, 2.5f * Time.smoothDeltaTime);
			GUI.DrawTexture(new Rect(Screen.width*moveLevels, Screen.height*0, Screen.width*0.5f, Screen.height*1),levelDialogue);

			// Level n unlocks when LevelStatus ≥ n - 1. A missing key reads as 0, so level 1
			// always passes. Load shows the spinner, and then build index 1 is loaded.
			if (GUI.Button(new Rect(Screen.width*(moveLevels+0.125f),Screen.height*0.16f,Screen.width*0.25f,Screen.height*0.1f),string.Empty, guiSkin.customStyles[22]))
			{
										if (PlayerPrefs.GetString("MusicOn")=="True")
										{
											audio.PlayOneShot (Button_Clicked, 1.0f);
										}
				moveCaution=-0.1f;

				// A negative stored value fails this check and only clears the flags, so nothing
				// loads.
				if (PlayerPrefs.GetInt("LevelStatus")>=0)
				{

					level1=true;	
					level3=false;
					level4=false;
					level5=false;
					level2=false;
					Load ();
					Application.LoadLevel (1);
				}
				else
				{
					level1=false;	
					level3=false;
					level4=false;
					level5=false;
					level2=false;
				}
			}
			if (GUI.Button(new Rect(Screen.width*(moveLevels+0.125f),Screen.height*0.28f,Screen.width*0.25f,Screen.height*0.1f),string.Empty, guiSkin.customStyles[23]))
			{
										if (PlayerPrefs.GetString("MusicOn")=="True")
										{
											audio.PlayOneShot (Button_Clicked, 1.0f);
										}
				if (PlayerPrefs.GetInt("LevelStatus")>=1)
				{
					level1=false;	
					level3=false;
					level4=false;
					level5=false;
					level2=true;
					Load ();
					Application.LoadLevel (2);
				}
				else
				{
					level1=false;	
					level3=false;
					level4=false;
					level5=false;
					level2=false;
				}
			}
			if (GUI.Button(new Rect(Screen.width*(moveLevels+0.125f),Screen.height*0.40f,Screen.width*0.25f,Screen.height*0.1f),string.Empty, guiSkin.customStyles[24]))
			{
										if (PlayerPrefs.GetString("MusicOn")=="True")
										{
											audio.PlayOneShot (Button_Clicked, 1.0f);
										}
				if (PlayerPrefs.GetInt("LevelStatus")>=2)
				{
					level1=false;	
					level2=false;
					level4=false;
					level5=false;
					level3=true;
					Load ();
					Application.LoadLevel (3);
				}
				else
				{
					level1=false;	
					level3=false;
					level2=false;
					level4=false;
					level5=false;
				}
			}
			if (GUI.Button(new Rect(Screen.width*(moveLevels+0.125f),Screen.height*0.52f,Screen.width*0.25f,Screen.height*0.1f),string.Empty, guiSkin.customStyles[34]))
			{
										if (PlayerPrefs.GetString("MusicOn")=="True")
										{
											audio.PlayOneShot (Button_Clicked, 1.0f);
										}
				if (PlayerPrefs.GetInt("LevelStatus")>=3)
				{
					level1=false;	
					level2=false;
					level3=false;
					level5=false;
					level4=true;
					Load ();
					Application.LoadLevel (4);
				}
				else
				{
					level1=false;	
					level3=false;
					level2=false;
					level4=false;
					level5=false;
				}
			}

			if (GUI.Button(new Rect(Screen.width*(moveLevels+0.125f),Screen.height*0.64f,Screen.width*0.25f,Screen.height*0.1f),string.Empty, guiSkin.customStyles[35]))
			{
										if (PlayerPrefs.GetString("MusicOn")=="True")
										{
											audio.PlayOneShot (Button_Clicked, 1.0f);
										}
				if (PlayerPrefs.GetInt("LevelStatus")>=4)
				{

					level1=false;	
					level2=false;
					level3=false;
					level4=false;
					level5=true;
					Load ();
					Application.LoadLevel (5);
				}
				else
				{
					level1=false;	
					level3=false;
					level2=false;
					level4=false;
					level5=false;
				}
			}


			// Back returns to the main panel; moveLevels is left as it is because Enter Game
			// resets it to -1.
			if (GUI.Button(new Rect(Screen.width*(moveLevels+0.125f),Screen.height*0.755f,Screen.width*0.25f,Screen.height*0.08f),string.Empty, guiSkin.customStyles[21]))
			{
					
										if (PlayerPrefs.GetString("MusicOn")=="True")
										{
											audio.PlayOneShot (Button_Clicked, 1.0f);
										}
				moveCaution=-0.1f;
				levelScreen=false;
			}




					//eases the level panel for the menu animation
					moveLevels = Mathf.Lerp(moveLevels, 0.02f, 1.5f * Time.smoothDeltaTime);



					//unlocks the next level---------
					if (PlayerPrefs.GetInt("LevelStatus")>=0)
					{
						level2=false;
						level1=true;
						level3=false;
						level4=false;
						level5=false;
					}
					if (PlayerPrefs.GetInt("LevelStatus")>=1)
					{
						level2=true;
						level1=true;
						level3=false;
						level4=false;
						level5=false;
					}
					if (PlayerPrefs.GetInt("LevelStatus")>=2)
					{
						level2=true;
						level1=true;
						level3=true;
						level4=false;
						level5=false;
					}
					if (PlayerPrefs.GetInt("LevelStatus")>=3)
					{
						level2=true;
						level1=true;
						level4=true;
						level3=true;
						level5=false;
					}
					if (PlayerPrefs.GetInt("LevelStatus")>=4)
					{
						level2=true;
						level1=true;
						level5=true;
						level4=true;
						level3=true;
					}







			//Locks some levels ...


			

					if (level2==false)
					{
							GUI.DrawTexture(new Rect(Screen.width*(moveLevels+0.13f),Screen.height*0.30f,Screen.width*0.033f,Screen.height*0.05f),locked);
					}
					if (level3==false)
					{
							GUI.DrawTexture(new Rect(Screen.width*(moveLevels+0.13f),Screen.height*0.42f,Screen.width*0.033f,Screen.height*0.05f),locked);
					}
					if (level4==false)
					{
							GUI.DrawTexture(new Rect(Screen.width*(moveLevels+0.13f),Screen.height*0.54f,Screen.width*0.033f,Screen.height*0.05f),locked);
					}
					if (level5==false)
					{
							GUI.DrawTexture(new Rect(Screen.width*(moveLevels+0.13f),Screen.height*0.66f,Screen.width*0.033f,Screen.height*0.05f),locked);
					}
			
				
		}



		//do you want to quit
		if (isQuit)
		{
			// The quit dialog overrides the other panels by forcing their flags off every pass
			// while it is open.
			issetting=false;
			levelScreen=false;
			moveExit = Mathf.Lerp(moveExit, 0, 1.5f * Time.smoothDeltaTime);
			GUI.DrawTexture(new Rect(Screen.width*moveExit, Screen.height*0, Screen.width*0.5f, Screen.height*1),texQuit);

			if (GUI.Button(new Rect(Screen.width*(moveExit+0.125f),Screen.height*0.35f,Screen.width*0.25f,Screen.height*0.1f),string.Empty, guiSkin.customStyles[9]))
			{
										if (PlayerPrefs.GetString("MusicOn")=="True")
										{
											audio.PlayOneShot (Button_Clicked, 1.0f);
										}
				// Application.Quit ends the player; in the editor, the call does nothing.
				Application.Quit();
				
			}
			if (GUI.Button(new Rect(Screen.width*(moveExit+0.125f),Screen.height*0.55f,Screen.width*0.25f,Screen.height*0.1f),string.Empty, guiSkin.customStyles[10]))
			{
										if (PlayerPrefs.GetString("MusicOn")=="True")
										{
											audio.PlayOneShot (Button_Clicked, 1.0f);
										}
				moveit=-0.3f;
				moveLevels=-1.0f;
				// Unlike the other resets, this sets moveCaution to 1.1 rather than -0.1.
				moveCaution=1.1f;
				movedetails = 1.1f;
				moveExit=-0.5f;
				moveSetting=-0.5f;
				moveRocket=-0.2f;
				moveHealth=1.1f;
				warr1=false;
				warr2=false;
				moveRDia=1f;
				moveRGHButton=1.035f;
				moveLR =1.289f;
				moveLG = 1.385f;
				moveLH=1.48f;
				moveLM=1.691f;
				isQuit=false;
			}
			GUI.skin.button=play;
			GUILayout.Button(p);			
			// Skips the warning textures while the quit dialog is shown.
			return;
		}
		if (warr1){
			GUI.DrawTexture(new Rect(Screen.width*0.26f, Screen.height*0.84f, Screen.width*0.35f, Screen.height*0.15f),warning1);}
		if (warr2){
			GUI.DrawTexture(new Rect(Screen.width*0.26f, Screen.height*0.84f, Screen.width*0.33f, Screen.height*0.15f),warning2);}
	}

	void Blink()
	{
		blinking=false;
				once=true;
		// Invoke looks up the method by name, so renaming BlinkTrue without updating this string
		// silently stops blinking from being restored after 0.3 seconds.
		Invoke("BlinkTrue",0.3f);
	}
	void BlinkTrue()
	{
		blinking=true;
	}
	void Load()
	{
		// Shows the large platform activity spinner just before a level load; the Handheld calls
		// act only on mobile players.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);        
		Handheld.StartActivityIndicator();
	}
}
