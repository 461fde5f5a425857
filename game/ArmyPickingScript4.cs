/*
 * Drives an intro-to-driving sequence. An animation camera and auto-typing intro run until the
 * player skips with a touch, Escape or a GUI button, and then an engine key appears. Pressing the
 * key starts the ignition effects, and a second later EnableControls hands control to the player
 * and starts a countdown. State is kept in PlayerPrefs string flags ("True"/"False") that are read
 * back every frame, so a flag written here or in an invoked method takes effect on the next
 * Update. Staying in a trigger tagged Majic for three seconds leads to the level-complete flag.
 */
using UnityEngine;

public class ArmyPickingScript4 : MonoBehaviour {

	public GameObject GlowPoint1;
	/// <summary>
	/// Captured once when the component is created, so the button rects built from these sizes do
	/// not follow later resolution changes.
	/// </summary>
	float SH = Screen.height;
	float SW = Screen.width;
	public CanControlScript CanControls;
	public GameObject ArmyManJeep1;
	float time = 0f;
	public GUISkin ArmyPickingSkin;
	public GameObject MainCamera;
	bool EngineBool;
	public AudioClip GlowPickSound;
	public GameObject ArmyJeep;
	public GameObject BusEndPoint;
	public GameObject AlaramSound;
	public GameObject ArmyManGlow2;
	public GameObject ArmyManGlow3;
	public GameObject ArmyManGlow4;
	/// <summary>
	/// Countdown in seconds, set to 480 in Start and decreased only after EngineSound becomes True.
	/// </summary>
	float MainTimer;
	public GameObject AutoTyping;
	bool TypingBool;
	public GameObject Ignition_Sound;
	Vector2 pivotPoint;
	float rotAngle = 0F;
	bool KeyBool;
	public GameObject Heli1;
	public GameObject Heli2;
	public GameObject Heli3;
	public GameObject ArmyJeepDestructionPrefab;
	public GameObject ArmyJeepGameObject;
	public GameObject ExplosionEndPoint;
	public AudioClip BombExplosionSound;
	public GameObject Mine2;
	bool Danger_Bool;
	bool Danger_Bool1;
	bool Danger_Bool2;
	bool Danger_Bool3;
	public Texture Danger_texture;
	public GameObject SmokeEngine;
	GameObject SmokeClone;
	public GameObject SmokePosition;
	public GameObject AnimationCamera;
	float min = 0;
	float sec;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetString ("SoundBool", "False");
		min = 0;
		sec = 0;
		MainCamera.SetActive (false);
		AnimationCamera.SetActive (true);
		AudioListener.volume = 1;
		Danger_Bool = false; 
		Danger_Bool1 = false; 
		Danger_Bool2 = false; 
		Danger_Bool3 = false; 
		Ignition_Sound.SetActive (false);
		Heli1.SetActive (false);
		Heli2.SetActive (false);
		Heli3.SetActive (false);
		AutoTyping.SetActive (true);
		Time.timeScale = 1;
		TypingBool = true;
		EngineBool = false;
		// Both sizes use SW for width and height, so both buttons are square in pixels; on
		// 1920x1080, skip_rect sits at (96, 810) and is 230.4 pixels on each side.
		skip_rect = new Rect (SW * 0.05f, SH * 0.75f, SW * 0.12f, SW * 0.12f);
		Engine_rect = new Rect (SW * 0.15f, SH * 0.65f, SW * 0.1f, SW * 0.1f);
		PlayerPrefs.SetString("HeliAnimtionOn","False");
		MainTimer =480f;
		PlayerPrefs.SetString ("CompleteObjectives", "False");
		ArmyManGlow2.SetActive (false);
		ArmyManGlow3.SetActive (false);
		ArmyManGlow4.SetActive (false);
		PlayerPrefs.SetString ("LevelComplete", "False");
		PlayerPrefs.SetString ("StartButton", "False");
		PlayerPrefs.SetInt ("Counter", 0);
		time = 0f;
		PlayerPrefs.SetString ("CanControls", "False");
		PlayerPrefs.SetString ("MainCameraMove", "False");
		PlayerPrefs.SetString ("EnableBomb", "True");
		PlayerPrefs.SetString ("EnableBomb1", "True");
		PlayerPrefs.SetString ("EngineSound", "False");
		PlayerPrefs.SetString ("NullBoolean", "False");
		GlowPoint1.SetActive (true);
		ArmyManJeep1.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		if (TypingBool == true || KeyBool == true) {
			for (int i = 0; i < Input.touchCount; i++) {
				// Touch positions start at the bottom-left while GUI rects start at the top-left,
				// so y is flipped before the Contains test.
				Vector2 point = new Vector2 (Input.GetTouch (i).position.x, Screen.height - Input.GetTouch (i).position.y);
				if (TypingBool == true && skip_rect.Contains (point)) {
					if (Input.GetTouch (i).phase == TouchPhase.Began) {
						EngineBool = true;
						KeyBool = true;
						TypingBool = false;
						// NullBoolean is the lasting record of the skip; the check further down
						// reads it in this same frame to switch to the main camera.
						PlayerPrefs.SetString ("NullBoolean", "True");
					}
				}
				// The engine key answers once, after the intro, as its button in OnGUI does.
				if (KeyBool == true && Engine_rect.Contains (point)) {
					if (Input.GetTouch (i).phase == TouchPhase.Began) {
						KeyBool = false;
						Ignition_Sound.SetActive (true);
						Invoke ("EnableControls", 1f);
						PlayerPrefs.SetString ("SoundBool", "True");
						SmokeClone = Instantiate (SmokeEngine, SmokePosition.transform.position,transform.rotation) as GameObject; 
						Destroy (SmokeClone, 3);
					}
				}
			}
		}

		// min and sec split the remaining time: at 125.4 seconds, sec = floor(5.4) = 5 and min =
		// floor(2.09) = 2.
		if (PlayerPrefs.GetString ("EngineSound") == "True") {
			MainTimer -= Time.deltaTime;
			sec = Mathf.Floor (MainTimer % 60);
			min = Mathf.Floor (MainTimer / 60);
		}
		if (TypingBool == true) {
			// Escape skips the intro like the skip button, and also swaps the cameras directly.
			if(Input.GetKeyDown (KeyCode.Escape)){
			MainCamera.SetActive (true);
			AnimationCamera.SetActive (false);
				EngineBool = true;
			KeyBool = true;
			TypingBool = false;
			PlayerPrefs.SetString ("NullBoolean", "True");
			}
		}

		if (TypingBool == true) {
			AutoTyping.SetActive (true);
		} else {
			AutoTyping.SetActive (false);
		}

		// EngineBool is rebuilt from NullBoolean every frame, so it stays true from the skip until
		// EnableControls writes False.
		if (PlayerPrefs.GetString ("NullBoolean") == "True") {
			TypingBool = false;
			MainCamera.SetActive (true);
			AnimationCamera.SetActive (false);
			EngineBool = true;
		} else {
			EngineBool = false;
		}

		// The player control component follows the CanControls flag, which is set to True here
		// only by EnableControls.
		if (PlayerPrefs.GetString ("CanControls") == "True") {
			CanControls.enabled = true;
		} else {
			CanControls.enabled = false;
		}


		// time grows only in OnTriggerStay. Once it reaches 3, this block runs every frame and
		// schedules EnableLevelComplete again each time, so LevelComplete becomes True 3 seconds
		// after the first such frame.
		if (time >= 3f) {
				PlayerPrefs.SetString ("StartButton", "True");
				Invoke ("EnableLevelComplete", 3f);
				Camera.main.fieldOfView = 80f;
				ArmyManGlow2.SetActive (true);
		}	
	}
	void EnableLevelComplete()
	{
		PlayerPrefs.SetString ("LevelComplete", "True");

	}
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Majic") {
			PlayerPrefs.SetString ("CompleteObjectives", "False");
			PlayerPrefs.SetString ("StartButton", "False");
			// The pickup sound plays only on the first call, while time is still 0; every call
			// then adds deltaTime and pitches the main camera 5 degrees per second.
			if (time == 0) audio.PlayOneShot (GlowPickSound, 1f);
			PlayerPrefs.SetInt ("Counter", 1);
			PlayerPrefs.SetInt ("Counter1",1);
			Camera.main.fieldOfView = 80f;
			GetComponent<CanControlScript> ().Breakfunction ();
			time = Time.deltaTime + time;
			MainCamera.transform.Rotate (5 * Time.deltaTime, 0, 0);
		} 
	}

	/// <summary>
	/// These GUI buttons give mouse and touch the same actions as the touch checks in Update; style
	/// indices 60 and 61 take their looks from the skin.
	/// </summary>
	void OnGUI(){

		GUI.skin = ArmyPickingSkin;

		if (PlayerPrefs.GetString ("EngineSound") == "True" && PlayerPrefs.GetString("StartButton")== "True"  && Danger_Bool == false && Danger_Bool1 == false && Danger_Bool2 == false && Danger_Bool3 == true) {	
		} 
		if (EngineBool == true) {
			if (GUI.Button (Engine_rect, string.Empty, ArmyPickingSkin.customStyles [60]) && KeyBool == true) {
				KeyBool = false;
				Ignition_Sound.SetActive (true);
				Invoke ("EnableControls", 1f);
				PlayerPrefs.SetString ("SoundBool", "True");
				SmokeClone = Instantiate (SmokeEngine, SmokePosition.transform.position,transform.rotation) as GameObject; 
				Destroy (SmokeClone, 3);
			}
		}
		if (TypingBool == true) {
			if (GUI.Button (skip_rect, string.Empty, ArmyPickingSkin.customStyles [61])) {
					EngineBool = true;
					KeyBool = true;
					TypingBool = false;
					PlayerPrefs.SetString ("NullBoolean", "True");
			}
		}
		if(KeyBool == true){
		}
	}
	/// <summary>
	/// Invoked one second after the engine key. It shows the three helicopters, enables control,
	/// starts the countdown through EngineSound, and clears NullBoolean so the next Update hides
	/// the engine button.
	/// </summary>
	void EnableControls()
	{
		Heli1.SetActive (true);
		Heli2.SetActive (true);
		Heli3.SetActive (true);
		PlayerPrefs.SetString ("StartButton", "True");
		PlayerPrefs.SetString ("CanControls", "True");
		EngineBool = false;
		PlayerPrefs.SetString ("NullBoolean", "False");
		PlayerPrefs.SetString ("EngineSound", "True");

	}
	Rect skip_rect;
	Rect Engine_rect;
}
