/*
 * Runs a level where the player drives a jeep to two glowing pickup points while avoiding two land
 * mines on a 180-second countdown. Start puts the scene in an intro state, and a skip button or
 * Escape brings up an ignition key button; pressing it calls EnableControls one second later,
 * which hands over control and starts the clock. Update moves through the level's stages using
 * timers that OnTriggerStay accumulates, and mine flags that a one-second Invoke turns into
 * explosions. Most of the state is shared with other scripts through string flags in PlayerPrefs,
 * and OnGUI reads the same flags and fields to draw the timer, the warning and the buttons.
 */
using UnityEngine;

public class ArmyPickingScript1 : MonoBehaviour 
{
	/// <summary>
	/// Every GUI rect below is a fraction of these sizes; for example, SW * 0.395f on a
	/// 1000-pixel-wide screen puts the minutes label at x = 395.
	/// </summary>
	private float SH = Screen.height;
	private float SW = Screen.width;

	public GameObject GlowPoint1;
	public GameObject GlowPoint2;
	public GameObject ArmyMan1;
	public GameObject ArmyMan2;
	public GameObject ArmyManJeep1;
	/// <summary>
	/// OnTriggerStay adds to these while the jeep sits on the first and second pickup; Update
	/// starts each walking stage once its value reaches 3 seconds.
	/// </summary>
	float time;
	float time1;
	public GUISkin ArmyPickingSkin;
	public GameObject MainCamera;
	public CanControlScript CanControls;
	bool EngineBool;
	public AudioClip GlowPickSound;

	public GameObject ArmyJeepCamera1;
	public GameObject ArmyMan3;
	public GameObject ArmyJeep;

	public GameObject ArmyManCamera;
	public GameObject BusEndPoint;
	public GameObject BusEndPoint1;

	public GameObject AlaramSound;

	public GameObject Mine1;

	GameObject ExplosionClone;
	GameObject ExplosionClone1;

	bool ExplosionBool;
	bool ExplosionBool1;
	bool BombSoundBool;
	bool BombSoundBool1;

	public GameObject HitPoint;
	public GameObject HitPoint1;

	bool EnableMine;
	bool EnableMine1;

	public CameraShake CameraShakeScript;


	public AudioClip BombExplosionSound;

	public GameObject AutoTyping;
	bool TypingBool;



	public GameObject Ignition_Sound;

	Vector2 pivotPoint;
	float rotAngle = 0f;

	bool KeyBool;

	public GameObject ArmyJeepDestructionPrefab;
	public GameObject ArmyJeepGameObject;

	public GameObject ExplosionEndPoint;

	public Texture Danger_texture;
	bool Danger_Bool;
	bool Danger_Bool1;


	public GameObject Glow1;
	public GameObject Glow2;

	/// <summary>
	/// The countdown in seconds, from which Update derives min and sec for display.
	/// </summary>
	public float timer;
	private float min = 0;
	private float sec = 0;

	public GameObject Apache1;
	public GameObject Apache2;
	public GameObject Apache3;

	public GameObject SmokeEngine;
	GameObject SmokeClone;

	public GameObject SmokePosition;

	public GameObject AnimationCamera;




	// Use this for initialization
	void Start ()
	{
		// The countdown is set to 180 seconds here, but it only ticks once EnableControls sets
		// EngineSound to True.
		AnimationCamera.SetActive(true);
		MainCamera.SetActive (false);
		min = 0;
		timer = 180;
		sec = 0;
		CanControlScript.GameOver = false;
		Apache1.SetActive(false);
		Apache2.SetActive(false);
		Apache3.SetActive(false);

		Danger_Bool  = false;
		Danger_Bool1 = false;

		Glow1.SetActive (true);
		Glow2.SetActive (true);

		Time.timeScale = 1;

		AutoTyping.SetActive(true);
		Ignition_Sound.SetActive(false);
		KeyBool                      = false;
		TypingBool                   = true;
		PlayerPrefs.SetString("SoundBool","False");

		EngineBool = false;

		CameraShakeScript.enabled         = false;

		PlayerPrefs.SetString ("HeliAnimtionOn", "False");
		PlayerPrefs.SetString("StartButton", "False");
		PlayerPrefs.SetString ("CompleteObjectives", "False");
		PlayerPrefs.SetString ("LevelComplete", "False");
		PlayerPrefs.SetString ("EngineSound", "False");
		PlayerPrefs.SetString ("NullBoolean", "False");

		ArmyMan3.SetActive(false);

		ExplosionBool = false;
		EnableMine     = false;

		ExplosionBool1 = false;
		EnableMine1    = false;

		// One flag arms both mines, so the first blast disarms the other mine as well.
		PlayerPrefs.SetString("EnableBomb","True");

		ArmyManCamera.SetActive (false);
		ArmyJeepCamera1.SetActive (false);

		PlayerPrefs.SetInt ("Counter", 0);


		AudioListener.volume = 1;

		time = 0;
		time1 = 0;

		PlayerPrefs.SetString ("CanControls", "False");
		PlayerPrefs.SetString("MainCameraMove","False");
		CanControls.enabled = false;
		GlowPoint1.SetActive (true);
		GlowPoint2.SetActive (false);
		ArmyMan1.SetActive (false);
		ArmyMan2.SetActive (false);
		ArmyManJeep1.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The game is flagged over once one second or less remains, not at zero.
		if(timer <= 1.0f )
		{
			CanControlScript.GameOver = true;
		}
		
		
		if(PlayerPrefs.GetString ("EngineSound") == "True")
		{
			timer -= Time.deltaTime;
			// For example, timer 125.4 gives sec = floor(5.4) = 5 and min = floor(2.09) = 2, shown
			// as "2 : 5" with no zero padding.
			sec = Mathf.Floor(timer % 60);
			min  = Mathf.Floor(timer / 60);
		}
		
		
		
		if (Time.frameCount % 100 == 0) 
		{
			// On every 100th frame both glows are hidden for that single frame, which gives a
			// brief blink.
			Glow1.SetActive(false);
			Glow2.SetActive(false);
		} 
		else 
		{
			Glow1.SetActive (true);
			Glow2.SetActive (true);
		}


		if(TypingBool)
		{
			// Escape skips the intro in the same way as the skip button in OnGUI.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				AnimationCamera.SetActive(false);
				MainCamera.SetActive(true);
				EngineBool                    = true;
				KeyBool                       = true;
				TypingBool                    = false;
				PlayerPrefs.SetString("NullBoolean","True");


			}
		}


		if(TypingBool)
		{
			AutoTyping.SetActive(true);
		}
		else
		{
			AutoTyping.SetActive(false);
		}

		//AutoTyping
		if(PlayerPrefs.GetString("NullBoolean") == "True")
		{
			// EngineBool is forced true every frame while NullBoolean is True. EnableControls
			// clears that flag, so the else branch then hides the key button.
			AnimationCamera.SetActive(false);
			MainCamera.SetActive(true);
			TypingBool                    = false;
			EngineBool                    = true;
		}
		else
		{
			EngineBool                    = false;
		}
		


		if(PlayerPrefs.GetString("CanControls") == "True")
		{
			// Controls follow the preference each frame, so setting it from EnableControls is
			// enough to turn driving on.
			CanControls.enabled         = true;

		}

		else
		{
			CanControls.enabled         = false;

		}



		//bomb Blast
		if(EnableMine == true)
		{
			// The explosion comes one second after the jeep reaches the mine. The flag is cleared
			// so the Invoke is queued only once.
			Invoke("EnableExplosion",1.0f);
			EnableMine = false;			
		}

		//EnableBomb

		if(PlayerPrefs.GetString("EnableBomb") == "True")
		{

			// Within 5 units the mine triggers. Clearing EnableBomb in the same step stops every
			// later check in both mine blocks, so at most one blast happens.
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position) <= 5.0f )
			{
				
				EnableMine    = true;
				GetComponent<CanControlScript>().Breakfunction();
				transform.Translate(0, 15 * Time.deltaTime, 0 );
				transform.Rotate(0, 0, 25 * Time.deltaTime);
				
				PlayerPrefs.SetString("EnableBomb","False");
			}
			
			// The sound plays once, on the first frame within 10 units.
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position) <= 10.0f && BombSoundBool == false)
			{
				
				audio.PlayOneShot(BombExplosionSound, 2.0f);
				BombSoundBool = true;
			}
			
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position) >= 100.0f )
			{
				
				Danger_Bool = false;
				
			}
			
			// At a distance of exactly 100 both checks match, and this later one wins, so the
			// warning shows.
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position) <= 100.0f )
			{
				
				Danger_Bool = true;
				
			}

		}



		// Runs once when EnableExplosion sets ExplosionBool: the clone, the wreck prefab and the
		// 100-point health loss; DisableExplosionBool stops the shake a second later.
		if(ExplosionBool == true)
		{
			
			ExplosionClone = Instantiate(Mine1, HitPoint.transform.position, Quaternion.identity) as GameObject;
			Camera.main.fieldOfView = 80 ;
			Destroy(ExplosionClone , 1.0f);
			Instantiate(ArmyJeepDestructionPrefab, ExplosionEndPoint.transform.position, Quaternion.identity);
			ArmyJeepGameObject.SetActive(false);
			// The health preference is read and written back 100 lower; for example, 300 becomes
			// 200.
			PlayerPrefs.SetInt("PlayerHealth", PlayerPrefs.GetInt("PlayerHealth")- 100);
			Handheld.Vibrate();
			CameraShakeScript.enabled = true;
			Invoke("DisableExplosionBool",1.0f);
			ExplosionBool = false;
		}
		
		
		
		
		if(EnableMine1 == true)
		{
			// The second mine follows the same one-second delay, but through EnableExplosionBool1.
			Invoke("EnableExplosionBool1",1.0f);
			EnableMine1 = false;			
		}
		
		//EnableBomb
		
		if(PlayerPrefs.GetString("EnableBomb") == "True")
		{
			
			// If the first mine block cleared EnableBomb earlier in this frame, this block is
			// skipped.
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position) <= 5.0f )
			{
				
				EnableMine1    = true;
				GetComponent<CanControlScript>().Breakfunction();
				transform.Translate(0, 15 * Time.deltaTime, 0 );
				transform.Rotate(0, 0, 25 * Time.deltaTime);
				
				PlayerPrefs.SetString("EnableBomb","False");
			}
			
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position) <= 10.0f && BombSoundBool1 == false)
			{
				
				audio.PlayOneShot(BombExplosionSound, 2.0f);
				BombSoundBool1 = true;
			}
			
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position) >= 100.0f )
			{
				
				Danger_Bool1 = false;
				
			}
			
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position) <= 100.0f )
			{
				
				Danger_Bool1 = true;
				
			}
			
		}
		
		
		
		if(ExplosionBool1 == true)
		{
			
			ExplosionClone = Instantiate(Mine1, HitPoint1.transform.position, Quaternion.identity) as GameObject;
			Camera.main.fieldOfView = 80 ;
			Destroy(ExplosionClone , 1.0f);
			Instantiate(ArmyJeepDestructionPrefab, ExplosionEndPoint.transform.position, Quaternion.identity);
			ArmyJeepGameObject.SetActive(false);
			PlayerPrefs.SetInt("PlayerHealth", PlayerPrefs.GetInt("PlayerHealth")- 100);
			Handheld.Vibrate();
			CameraShakeScript.enabled = true;
			Invoke("DisableExplosionBool1",1.0f);
			ExplosionBool1 = false;
		}

	





		if (time >= 3.0f) 
		{
			// In stage one, ArmyMan1 walks toward BusEndPoint at 5 units per second under its own
			// camera until it is within 10 units.
			if (Vector3.Distance (ArmyMan1.transform.position, BusEndPoint.transform.position) <= 10.0f) 
			{
				ArmyMan1.SetActive (false);
				PlayerPrefs.SetString("StartButton","True");
				ArmyMan2.SetActive (true);
				// Resetting time ends this stage until the jeep stays on the first pickup again.
				time = 0;
				MainCamera.SetActive (true);
				Camera.main.fieldOfView = 70 ;
				ArmyManCamera.SetActive (false);
			} 
			else 
			{
				PlayerPrefs.SetString("StartButton","False");
				ArmyMan1.transform.position = Vector3.MoveTowards (ArmyMan1.transform.position, BusEndPoint.transform.position, 5.0f * Time.deltaTime);
				ArmyMan1.animation.Play("Walking");
				ArmyMan1.transform.LookAt(BusEndPoint.transform);
				ArmyMan1.SetActive 	(true);
				MainCamera.SetActive (false);
				ArmyManCamera.SetActive (true);
			}
			GlowPoint1.SetActive (false);

		}
		else if (time1 >= 3.0f) {
			// This stage runs only while time is below 3, which the second pickup trigger ensures
			// by zeroing it. time1 is never reset in this class, so once it passes 3 the stage
			// repeats every frame.
			PlayerPrefs.SetString ("Level2Cleared", "True");
			GlowPoint2.SetActive (false);
			ArmyMan3.SetActive (true);


			PlayerPrefs.SetString("StartButton","False");
			// MoveTowards never overshoots, and the LevelComplete check below fires once the
			// soldier is within 10 units.
			ArmyMan3.transform.position = Vector3.MoveTowards (ArmyMan3.transform.position, BusEndPoint1.transform.position, 5.0f * Time.deltaTime);
			ArmyMan3.animation.Play ("Walking");

			ArmyMan3.transform.LookAt(BusEndPoint1.transform);
			if (Vector3.Distance (ArmyMan3.transform.position, BusEndPoint1.transform.position) <= 10.0f) 
			{
				PlayerPrefs.SetString ("LevelComplete", "True");
				MainCamera.SetActive (true);
				ArmyManCamera.SetActive (false);
			}
			ArmyJeepCamera1.SetActive (true);

			MainCamera.SetActive (false);
		}

	}
	
	void EnableExplosionBool()
	{
		// Sets the same flags as EnableExplosion, so Update's first explosion block runs on the
		// next frame.
		ExplosionBool = true;
		EnableMine     = false;
		
	}
	
	
	
	void DisableExplosionBool()
	{
		// Invoked one second after a blast to end the camera shake.
		ExplosionBool = false;
		CameraShakeScript.enabled = false;
		
	}
	
	
	
	
	void EnableExplosionBool1()
	{
		ExplosionBool1 = true;
		EnableMine1     = false;
	}
	
	
	
	void DisableExplosionBool1()
	{
		ExplosionBool1 = false;
		CameraShakeScript.enabled = false;
		
	}
	
	
	/// <summary>
	/// Called every physics step while the jeep stays inside a trigger, so timers accumulate for as
	/// long as it stays; the pickup sound plays as a stage's timer starts.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "Majic")
		{
			PlayerPrefs.SetInt ("Counter", 1);
			PlayerPrefs.SetInt ("Counter1", 1);
			if(time == 0) audio.PlayOneShot(GlowPickSound, 1.0f);
			GlowPoint2.SetActive (true);
			Camera.main.fieldOfView = 60 ;
			GetComponent<CanControlScript>().Breakfunction();
			// In OnTriggerStay Time.deltaTime is the physics step; at 0.02 s per step, 150 steps
			// on the pickup reach the 3-second threshold.
			time = Time.deltaTime + time;
			MainCamera.transform.Rotate(5.0f * Time.deltaTime,0,0);
		}
		else if(other.gameObject.tag == "Majic1")
		{
			// Zeroing time keeps stage one from running, which lets Update's second-stage branch
			// take over.
			time = 0;
			Camera.main.fieldOfView = 60 ;
			if(time1 == 0) audio.PlayOneShot(GlowPickSound, 1.0f);
			time1 = Time.deltaTime + time1;
			GetComponent<CanControlScript>().Breakfunction();
		}
	}
	
	void EnableExplosion()
	{
		// Invoked by Update one second after the first mine triggers.
		ExplosionBool = true;
		EnableMine     = false;
	}
	
	void OnGUI()
	{
		GUI.skin = ArmyPickingSkin;

		
		// The clock and the mine warning appear only after ignition has set both flags.
		if(PlayerPrefs.GetString ("EngineSound") == "True" && PlayerPrefs.GetString("StartButton") == "True")
		{
			GUI.Label(new Rect(SW * 0.395f, SH * 0.058f, SW * 0.1f ,SH * 0.1f), min.ToString(),ArmyPickingSkin.customStyles[28]);
			GUI.Label(new Rect(SW * 0.414f, SH * 0.055f, SW * 0.1f ,SH * 0.1f), ":",ArmyPickingSkin.customStyles[28]);
			GUI.Label(new Rect(SW * 0.425f, SH * 0.058f, SW * 0.1f ,SH * 0.1f), sec.ToString(),ArmyPickingSkin.customStyles[28]);
			
			if(Danger_Bool == true || Danger_Bool1 == true)
			{
				GUI.Label(new Rect(SW * 0.05f, SH * 0.5f, SW * 0.1f ,SH * 0.16f),"Avoid Land Mines",ArmyPickingSkin.customStyles[27]);
			}
		}
		
		pivotPoint = new Vector2 (SW * 0.15f, SH * 0.7f);
		// The rotation applies to every GUI call after it in this OnGUI. After the first key press
		// rotAngle is -90, so the key button is drawn turned a quarter turn.
		GUIUtility.RotateAroundPivot (rotAngle, pivotPoint);
		
		
		
		
		
		// Because of short-circuit evaluation, the button is drawn only while EngineBool is true.
		// A click counts only while KeyBool is true, and KeyBool is cleared at once, so a second
		// click does nothing.
		if(EngineBool == true &&  GUI.Button(new Rect(SW * 0.15f - 25, SH * 0.7f - 25  ,SW * 0.15f, SH * 0.14f) , string.Empty,ArmyPickingSkin.customStyles[20]) && KeyBool == true)
		{
			
			
			rotAngle -=90;
			KeyBool = false;
			
			
			Ignition_Sound.SetActive(true);
			// Control starts one second after ignition, while the ignition sound object plays.
			Invoke("EnableControls",1.0f);
			
			PlayerPrefs.SetString("SoundBool","True");
			
			
			SmokeClone = Instantiate (SmokeEngine, SmokePosition.transform.position, transform.rotation) as GameObject;
			// The engine smoke clone is removed after 3 seconds.
			Destroy (SmokeClone, 3.0f);
		}
		
		// The skip button does the same as Escape in Update. It is drawn only during the intro.
		if(TypingBool == true &&  GUI.Button(new Rect(SW * 0.05f, SH * 0.8f  ,SW * 0.18f, SH * 0.12f) , string.Empty,ArmyPickingSkin.customStyles[25]))
		{
			
			EngineBool = true;
			KeyBool = true;
			TypingBool = false;
			PlayerPrefs.SetString("NullBoolean","True");
		}
		
		
		
		
		
		if(KeyBool == true)
		{
			
		}
		
	}
	
	void EnableControls()
	{
		
		// Setting EngineSound starts the countdown in Update. Clearing NullBoolean makes Update
		// set EngineBool to false on the next frame, which removes the key button.
		PlayerPrefs.SetString ("StartButton", "True");
		PlayerPrefs.SetString ("CanControls", "True");
		EngineBool = false;
		Apache1.SetActive(true);
		Apache2.SetActive(true);
		Apache3.SetActive(true);
		PlayerPrefs.SetString("NullBoolean","False");
		PlayerPrefs.SetString ("EngineSound", "True");
	}
	
}
