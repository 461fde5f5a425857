/*
 * Runs one driving level as a per-frame state machine. Start resets persistent PlayerPrefs flags
 * and cameras, and Update reads those flags back each frame to drive a countdown, mine blasts,
 * camera switches and pickup stages. OnTriggerStay advances the pickup stages while the vehicle
 * sits in tagged zones, and OnGUI draws the clock, a warning and the ignition and skip buttons.
 * Much of the state lives in "True"/"False" strings in PlayerPrefs, so the order of writes within
 * one Update matters: a later block overwrites an earlier one, as happens with "StartButton".
 * Delayed steps use Invoke with method names as strings, so renaming those private methods means
 * changing the strings too.
 */
using UnityEngine;

public class ArmyPickingScript3 : MonoBehaviour {
	public GameObject GlowPoint1;
	public GameObject GlowPoint2;
	public GameObject GlowPoint3;
	public GameObject GlowPoint4;

	public GameObject ArmyMan1;
	public GameObject ArmyMan2;
	public GameObject ArmyMan5;

	public GameObject ArmyMan6;
	public GameObject ArmyMan3;
	public GameObject ArmyMan4;

	public CanControlScript CanControls;
	public GameObject ArmyManJeep1;
	/// <summary>
	/// Stage timers: time, time1, time2 and time3 each add Time.deltaTime while the vehicle stays
	/// in the matching tagged trigger, and a stage's Update branch fires once its timer reaches 3.
	/// </summary>
	private float time;

	private float time1;
	private float time2;
	private float time3;
	public GUISkin ArmyPickingSkin;

	public GameObject MainCamera;


	private bool EngineBool;
	public AudioClip GlowPickSound;


	public Helitranslate1 HeliTranslateScript;
	public HeliWingsRotate Heliwingsrotate;

	//Explosion...
	public GameObject ArmyJeep;
	public GameObject ArmyManCamera;
	public GameObject BusEndPoint;

	public GameObject AlaramSound;
	public GameObject Mine1;
	public GameObject Mine2;
	private GameObject ExplosionClone;
	private GameObject ExplosionClone1;
	private bool ExplosionBool;
	private bool ExplosionBool1;
	private bool ExplosionBool3;
	private bool ExplosionBool4;
	private bool ExplosionBool5;
	private bool BombSoundBool3;
	private bool BombSoundBool4;
	private bool BombSoundBool5;
	private bool EnableMine3;
	private bool EnableMine4;
	private bool EnableMine5;
	public GameObject HitPoint3;
	public GameObject HitPoint4;
	public GameObject HitPoint5;


	public GameObject ArmyJeepDestructionPrefab;
	public GameObject ArmyJeepGameObject;
	public GameObject ExplosionEndPoint;
	public AudioClip BombExplosionSound;


	public GameObject HitPoint;
	public GameObject HitPoint1;

	private bool EnableMine;
	private bool EnableMine1;

	public GameObject ArmyManGlow2;
	public GameObject ArmyManGlow3;
	public GameObject ArmyManGlow4;
	/// <summary>
	/// Seconds left on the level clock; it counts down only after "EngineSound" is "True", which
	/// EnableControls sets after the ignition press.
	/// </summary>
	private float MainTimer;
	public GameObject DestructionAnimationCamera;
	public GameObject DestructionAnimationCamera1;

	public GameObject House1;
	public GameObject House2;

	//For Typing Bool...
	public GameObject AutoTyping;
	/// <summary>
	/// True while the intro typing animation plays; Escape or the skip button clears it.
	/// </summary>
	private bool TypingBool;
	public GameObject Ignition_Sound;


	private Vector2 pivotPoint;
	private float rotAngle;

	/// <summary>
	/// Allows a single ignition press: set when the intro is skipped, cleared by the first press.
	/// </summary>
	private bool KeyBool;

	/// <summary>
	/// Screen size read when the component is created; every OnGUI rectangle is a fraction of
	/// these, so a later resolution change is not picked up.
	/// </summary>
	private float SH = Screen.height;
	private float SW = Screen.width;
	public GameObject Heli1;
	public GameObject Heli2;


	/// <summary>
	/// One warning flag per mine (HitPoint3, 4, 5); OnGUI shows the "Avoid Land Mines" text if any
	/// is true.
	/// </summary>
	private bool Danger_Bool;

	private bool Danger_Bool1;
	private bool Danger_Bool2;
	public Texture Danger_texture;

	public GameObject Glow1;
	public GameObject Glow2;
	public GameObject Glow3;

	public GameObject SmokeEngine;
	private GameObject SmokeClone;
	public GameObject SmokePosition;

	public GameObject AnimationCamera;
	private float min;
	private float sec;

	// Use this for initialization
	void Start () {
		
		// PlayerPrefs keeps values between runs, so each flag this level reads is rewritten here;
		// otherwise a value left from the previous play would carry into this one.
		min = 0;
		sec = 0;

		AudioListener.volume = 1;

		MainCamera.SetActive (false);
		// The intro runs on AnimationCamera; MainCamera takes over only when the intro is skipped.
		AnimationCamera.SetActive (true);

		Glow1.SetActive (true);
		Glow2.SetActive (true);
		Glow3.SetActive (true);

		Danger_Bool = false;
		Danger_Bool1 = false;
		Danger_Bool2 = false;

		Ignition_Sound.SetActive (false);
		Heli1.SetActive (false);
		Heli2.SetActive (false);

		ExplosionBool3 = false;
		ExplosionBool4 = false;
		ExplosionBool5 = false;

		EnableMine3 = false;
		EnableMine4 = false;
		EnableMine5 = false;

		// Resets time scale to 1 so the deltaTime-based clock, timers and movement advance even if
		// timeScale was changed before this scene.
		Time.timeScale = 1;

		PlayerPrefs.SetString ("SoundBool", "False");
		PlayerPrefs.SetString ("EngineSound", "False");
		PlayerPrefs.SetString ("NullBoolean", "False");

		//For Typing Bool...
		AutoTyping.SetActive (true);
		TypingBool = true;

		KeyBool = false;

		EngineBool = false;

		//enableing Explosion...
		EnableMine = false;
		EnableMine1 = false;

		House1.SetActive (true);

		PlayerPrefs.SetString ("HeliAnimtionOn", "False");
		House2.SetActive (true);
		// 120 seconds, which OnGUI shows as 2:0 once the clock is displayed.
		MainTimer = 120;
		DestructionAnimationCamera.SetActive (false);
		DestructionAnimationCamera1.SetActive (false);
		PlayerPrefs.SetString ("CompleteObjectives", "False");
		time2 = 0;
		time3 = 0;

		ArmyManGlow2.SetActive (false);
		ArmyManGlow3.SetActive (false);
		ArmyManGlow4.SetActive (false);

		ExplosionBool = false;
		ExplosionBool1 = false;

		PlayerPrefs.SetString ("LevelComplete", "False");
		PlayerPrefs.SetString ("StartButton", "False");
		ArmyManCamera.SetActive (false);
		HeliTranslateScript.enabled = false;
		Heliwingsrotate.enabled = false;

		PlayerPrefs.SetInt ("Counter", 0);

		time = 0;
		time1 = 0;

		PlayerPrefs.SetString("CanControls","False");
		PlayerPrefs.SetString("MainCameraMove","False");

		// "EnableBomb" arms mines 3 to 5; the first of them the jeep reaches sets it to "False",
		// which disarms all three.
		PlayerPrefs.SetString("EnableBomb","True");
		PlayerPrefs.SetString("EnableBomb1","True");
		
		// Only the first glow point shows at start; each pickup zone reveals the next one.
		GlowPoint1.SetActive (true);
		GlowPoint2.SetActive (false);
		GlowPoint3.SetActive (false);
		GlowPoint4.SetActive (false);

		ArmyMan1.SetActive (false);
		ArmyMan5.SetActive (false);
		ArmyMan6.SetActive (false);
		ArmyMan2.SetActive (false);
		ArmyMan3.SetActive (false);
		ArmyMan4.SetActive (false);

		ArmyManJeep1.SetActive (true);
	}
	/// <summary>
	/// Runs in a fixed order each frame: clock, glow blink, intro skip, mines 1 and 2, mines 3 to
	/// 5, the clock-driven ending, control enabling, then the pickup stages.
	/// </summary>
	void Update()
	{
		//timer ...

		if(PlayerPrefs.GetString("EngineSound") == "True")
		{
			MainTimer -= Time.deltaTime;
			// Example: MainTimer 75.4 gives sec = floor(75.4 % 60) = 15 and min = floor(1.26) = 1.
			sec = Mathf.Floor(MainTimer % 60);
			min = Mathf.Floor(MainTimer / 60);
		}
		//GLow...

		if (Time.frameCount % 100 == 0) 
		{
			// The glows are hidden only on frames whose count is a multiple of 100, giving a
			// one-frame blink every 100 frames.
			Glow1.SetActive (false);
			Glow2.SetActive (false);
			Glow3.SetActive (false);
			
		} 
		else 
		{
			Glow1.SetActive (true);
			Glow2.SetActive (true);
			Glow3.SetActive (true);
		}
		if (TypingBool) 
		{
			// Escape does the same as the skip button in OnGUI: it switches to MainCamera and arms
			// the ignition key.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				MainCamera.SetActive (true);
				AnimationCamera.SetActive(false);
				EngineBool = true;
				KeyBool = true;
				TypingBool = false;
				PlayerPrefs.SetString("NullBoolean","True");
				
			}
			
		}
		if(TypingBool)
		{
			AutoTyping.SetActive(true);
		}
		else
		{
			AutoTyping.SetActive (false);
		}





		// "NullBoolean" stays "True" from the skip until EnableControls resets it, so during that
		// span this reasserts MainCamera and EngineBool every frame; at "False" EngineBool is
		// cleared, which hides the ignition button.
		if (PlayerPrefs.GetString ("NullBoolean") == "True") {
			TypingBool = false;
			MainCamera.SetActive (true);
			AnimationCamera.SetActive(false);
			EngineBool = true;		
		} else {
			EngineBool = false;
		}

		////1st Explosion
		if(EnableMine){
			// The clock block further down sets EnableMine again on every frame between 20 and 25
			// seconds, so one EnableExplosion1 call is queued per frame in that window.
			Invoke("EnableExplosion1",3f);
			EnableMine = false;
		}
		if(ExplosionBool){
			// While ExplosionBool is true, a Mine1 clone is spawned at HitPoint each frame and
			// removed after 1 second; DisableExplosionBool ends the spawning and hides House1.
			ExplosionClone = Instantiate(Mine1,HitPoint.transform.position,Quaternion.identity)as GameObject;
			Destroy(ExplosionClone,1f);
			Invoke ("DisableExplosionBool",1f);
		}
		//2nd Explosion...
		if(EnableMine1){
			Invoke("EnableExplosion2",3f);
			EnableMine1 = false;
		}
		if(ExplosionBool1){
			ExplosionClone1 = Instantiate(Mine1,HitPoint1.transform.position,Quaternion.identity)as GameObject;
			Destroy(ExplosionClone1,1f);
			Invoke ("DisableExplosionBool1",1f);
		}

		// Checked before the distance test below, so the 1-second delay for mine 3 is scheduled on
		// the frame after the jeep reaches it.
		if (EnableMine3) {
			Invoke ("EnableExplosion3", 1f);
			EnableMine3 = false;
		}

		if (PlayerPrefs.GetString ("EnableBomb") == "True") {
			// Within 5 units the jeep hits mine 3: brakes are applied, this object is nudged up
			// and rolled for one frame, and "EnableBomb" becomes "False", which also stops the
			// checks for mines 4 and 5 and freezes their warning flags.
			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint3.transform.position) <=5) {
				EnableMine3 = true;
				GetComponent<CanControlScript> ().Breakfunction ();
				transform.Translate (0f, 15f * Time.deltaTime, 0f);
				transform.Rotate (0, 0, 25 * Time.deltaTime);
				PlayerPrefs.SetString ("EnableBomb", "False");
			}
			// The blast sound plays at 10 units, before the 5-unit trigger, and BombSoundBool3
			// limits it to once per mine.
			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint3.transform.position) <= 10 && !BombSoundBool3) {
				audio.PlayOneShot (BombExplosionSound, 2f);
				BombSoundBool3 = true;
			}
			
			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint3.transform.position) >= 70) {
				Danger_Bool = false;
			}
			
			// At exactly 70 both tests pass and this later one wins, so the warning is on from 70
			// units inward.
			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint3.transform.position) <= 70) {
				Danger_Bool = true;
			}
		}
		// Runs once when EnableExplosion3 sets ExplosionBool3: it spawns the blast and a wreck
		// prefab, hides the jeep and vibrates the device.
		if (ExplosionBool3) {
			ExplosionClone = Instantiate (Mine2, HitPoint3.transform.position, Quaternion.identity)as GameObject;
			Camera.main.fieldOfView = 80f;
			Destroy (ExplosionClone, .5f);
			Instantiate (ArmyJeepDestructionPrefab, ExplosionEndPoint.transform.position, Quaternion.identity);
			ArmyJeepGameObject.SetActive (false);	
			 PlayerPrefs.SetInt ("PlayerHealth", PlayerPrefs.GetInt ("PlayerHealth") - 100);
			Handheld.Vibrate ();
			ExplosionBool3 = false;
		}

		if (EnableMine4) {
			Invoke ("EnableExplosion4", 1f);
			EnableMine4 = false;
		}
		
		if (PlayerPrefs.GetString ("EnableBomb") == "True") {
			// Same rules as mine 3, using HitPoint4 and Danger_Bool1; whichever armed mine is
			// reached first disarms the others, so only one of the three can blow.
			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint4.transform.position) <=5) {
				EnableMine4 = true;
				GetComponent<CanControlScript> ().Breakfunction ();
				transform.Translate (0, 15* Time.deltaTime, 0);
				transform.Rotate (0, 0, 25 * Time.deltaTime);
				PlayerPrefs.SetString ("EnableBomb", "False");
			}
			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint4.transform.position) <= 10 && !BombSoundBool4) {
				audio.PlayOneShot (BombExplosionSound, 2f);
				BombSoundBool4 = true;
			}
			
			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint4.transform.position) >= 70) {
				Danger_Bool1 = false;
			}
			
			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint4.transform.position) <= 70) {
				Danger_Bool1 = true;
			}
		}
		// Same one-frame blast as mine 3; each mine takes 100 from the stored "PlayerHealth".
		if (ExplosionBool4) {
			ExplosionClone = Instantiate (Mine2, HitPoint4.transform.position, Quaternion.identity)as GameObject;
			Camera.main.fieldOfView = 80f;
			Destroy (ExplosionClone, .5f);
			Instantiate (ArmyJeepDestructionPrefab, ExplosionEndPoint.transform.position, Quaternion.identity);
			ArmyJeepGameObject.SetActive (false);	
			 PlayerPrefs.SetInt ("PlayerHealth", PlayerPrefs.GetInt ("PlayerHealth") - 100);
			Handheld.Vibrate ();
			ExplosionBool4 = false;
		}

		if (EnableMine5) {
			Invoke ("EnableExplosion5", 1f);
			EnableMine5 = false;
		}
		
		if (PlayerPrefs.GetString ("EnableBomb") == "True") {
			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint5.transform.position) <=5) {
				EnableMine5 = true;
				GetComponent<CanControlScript> ().Breakfunction ();
				transform.Translate (0, 15* Time.deltaTime, 0);
				transform.Rotate (0, 0, 25 * Time.deltaTime);
				PlayerPrefs.SetString ("EnableBomb", "False");
			}
			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint5.transform.position) <= 10 && !BombSoundBool5) {
				audio.PlayOneShot (BombExplosionSound, 2f);
				BombSoundBool5 = true;
			}
			
			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint5.transform.position) >= 70) {
				Danger_Bool2 = false;
			}

			if (Vector3.Distance (ArmyJeep.transform.position, HitPoint5.transform.position) <= 70) {
				Danger_Bool2 = true;
			}
		}
		if (ExplosionBool5) {
			ExplosionClone = Instantiate (Mine2, HitPoint5.transform.position, Quaternion.identity)as GameObject;
			Camera.main.fieldOfView = 80f;
			Destroy (ExplosionClone, .5f);
			Instantiate (ArmyJeepDestructionPrefab, ExplosionEndPoint.transform.position, Quaternion.identity);
			ArmyJeepGameObject.SetActive (false);	
			 PlayerPrefs.SetInt ("PlayerHealth", PlayerPrefs.GetInt ("PlayerHealth") - 100);
			Handheld.Vibrate ();
			ExplosionBool5 = false;
		}
				// Tested top to bottom, so a boundary value goes to the first range that matches:
				// 15 to the first branch, 20 to the second and 25 to the third. From 25 to 20 the
				// destruction camera is switched on and house 1 is queued to blow, from 20 to 15
				// the camera keeps panning, and from 15 to 5 house 2 is queued and objectives are
				// marked complete. At 4 or below the game is over, and a value such as 4.5 matches
				// no range and reaches the last branch, which clears "StartButton".
				if (MainTimer >= 5 && MainTimer <= 15) {
						DestructionAnimationCamera.transform.Translate (40 * Time.deltaTime, 0f, 0f);
						MainCamera.SetActive (false);

						EnableMine1 = true;
						PlayerPrefs.SetString ("CompleteObjectives", "True");
				} else if (MainTimer >= 15 && MainTimer <= 20) {

						DestructionAnimationCamera.transform.Translate (40 * Time.deltaTime, 0f, 0f);
				} else if (MainTimer >= 20 && MainTimer <= 25) {

						DestructionAnimationCamera.SetActive (true);
						DestructionAnimationCamera.transform.Translate (40 * Time.deltaTime, 0f, 0f);
						MainCamera.SetActive (false);

						EnableMine = true;
				} else if (MainTimer <= 4) {
						GetComponent<CanControlScript> ().CallGameOver ();
				} else if (MainTimer >= 25) {
						// Above 25 seconds, including the full 120 before the clock starts, this
						// writes "StartButton" as "True" every frame, and later blocks in this
						// Update may overwrite it.
						PlayerPrefs.SetString ("StartButton", "True");
						DestructionAnimationCamera.SetActive (false);
				} else if (MainTimer < 25) {
						PlayerPrefs.SetString ("StartButton", "False");
				}
		
		

		// The CanControls component is enabled only while the "CanControls" key is "True", which
		// EnableControls sets after ignition.
		if (PlayerPrefs.GetString ("CanControls") == "True") {
			CanControls.enabled = true;
		} 
		else
		{
			CanControls.enabled = false;
		}

		// Stage 1 starts after 3 seconds in the "Majic" zone. ArmyMan1, 3 and 4 walk to
		// BusEndPoint at 5 units per second under ArmyManCamera, and when ArmyMan1 is within 20
		// units they are swapped for ArmyMan2, 5 and 6. Example: starting 60 units away, ArmyMan1
		// arrives after (60 - 20) / 5 = 8 seconds.
		if (time >= 3) {
			if(Vector3.Distance(ArmyMan1.transform.position,BusEndPoint.transform.position) <= 20 )
			{
				ArmyMan1.SetActive(false);
				PlayerPrefs.SetString("StartButton","True");

				ArmyMan3.SetActive(false);
				ArmyMan4.SetActive(false);

				ArmyMan2.SetActive(true);
				ArmyMan5.SetActive(true);
				ArmyMan6.SetActive(true);

				// Resetting time leaves this branch so the else-if chain can reach later stages;
				// OnTriggerStay also zeroes it in the "Majic1" zone.
				time = 0;
				MainCamera.SetActive(true);
				Camera.main.fieldOfView = 70;

				ArmyManCamera.SetActive(false);

			}
			else
			{
				PlayerPrefs.SetString("StartButton","False");
				ArmyMan1.transform.position = Vector3.MoveTowards (ArmyMan1.transform.position, BusEndPoint.transform.position, 5 * Time.deltaTime);
				
				ArmyMan1.animation.Play ("Walking");
				
				ArmyMan1.transform.LookAt (BusEndPoint.transform);
				
				ArmyMan1.SetActive (true);

				ArmyMan3.transform.position = Vector3.MoveTowards(ArmyMan3.transform.position,BusEndPoint.transform.position,5*Time.deltaTime);
				
				ArmyMan3.animation.Play ("Walking");
				
				ArmyMan3.transform.LookAt (BusEndPoint.transform);
				
				ArmyMan3.SetActive (true);

				
				ArmyMan4.transform.position = Vector3.MoveTowards(ArmyMan4.transform.position,BusEndPoint.transform.position,5*Time.deltaTime);
				
				ArmyMan4.animation.Play ("Walking");
				
				ArmyMan4.transform.LookAt (BusEndPoint.transform);

				ArmyMan4.SetActive (true);


				MainCamera.SetActive(false);
				ArmyManCamera.SetActive(true);
				
			}
		
			// Hidden on every stage-1 frame, whether the men are still walking or have arrived.
			GlowPoint1.SetActive (false);		
		} else if (time1 >= 3) {
	
						// Stages 2 and 3 run only while the earlier timers are under 3, which the
						// walk's end and the resets in OnTriggerStay provide; each hides the
						// picked-up man and shows his glow marker.
						GlowPoint2.SetActive (false);
						PlayerPrefs.SetString("StartButton","True");		
						Camera.main.fieldOfView = 80;
						ArmyMan2.SetActive (false);
						ArmyManGlow2.SetActive (true);
					
				} else if (time2 >= 3) {
			ArmyMan5.SetActive (false);
			PlayerPrefs.SetString("StartButton","True");
						GlowPoint3.SetActive (false);
						Camera.main.fieldOfView = 80;
						
			
						ArmyManGlow3.SetActive (true);
				} else if (time3 >= 3 && time3 <= 5) {
						// Final stage, only while time3 is from 3 to 5: it marks "Level5Cleared"
						// and queues EnableLevelComplete 2 seconds later, once per frame in that
						// window, and every call writes the same value.
						ArmyMan6.SetActive (false);
						GlowPoint4.SetActive (false);
						Camera.main.fieldOfView = 80;
						PlayerPrefs.SetString ("Level5Cleared", "True");
						PlayerPrefs.SetString ("StartButton", "False");
						Invoke ("EnableLevelComplete", 2f);
						ArmyManGlow4.SetActive (true);
				}
	}
	/// <summary>
	/// This writes "True" to the "LevelComplete" key, which CanControlScript reads to finish the level.
	/// </summary>
	private void EnableLevelComplete()
	{
		PlayerPrefs.SetString ("LevelComplete", "True");
	}
	/// <summary>
	/// Invoked 3 seconds after EnableMine is handled; starts the per-frame Mine1 spawning at
	/// HitPoint.
	/// </summary>
	private void EnableExplosion1()
	{
		ExplosionBool = true;
		EnableMine = false;
	}
	/// <summary>
	/// Invoked 1 second after ExplosionBool turns on, so the house disappears as the blast clones
	/// expire.
	/// </summary>
	private void DisableExplosionBool()
	{
		ExplosionBool = false;
		House1.SetActive (false);
		
	}
	/// <summary>
	/// Same pair as mine 1, for HitPoint1 and House2, queued during the 15-to-5-second clock
	/// window.
	/// </summary>
	private void EnableExplosion2()
	{
		ExplosionBool1 = true;
		EnableMine1 = false;
	}
	private void DisableExplosionBool1()
	{
		ExplosionBool1 = false;
		House2.SetActive (false);
	}

	/// <summary>
	/// Invoked 1 second after the jeep reaches mine 3; Update then runs the one-frame blast and
	/// clears ExplosionBool3.
	/// </summary>
	private void EnableExplosion3()
	{
		ExplosionBool3 = true;
		EnableMine3 = false;
	}
	private void EnableExplosion4()
	{
		ExplosionBool4 = true;
		EnableMine4 = false;
	}
	private void EnableExplosion5()
	{
		ExplosionBool5 = true;
		EnableMine5 = false;
	}

	/// <summary>
	/// Called for each physics step the vehicle stays inside a trigger, and the tag picks the
	/// stage. A stage timer grows only while the vehicle is inside its zone, and entering a zone
	/// zeroes the timer of the stage before it, so Update's else-if chain moves on.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "Majic")
		{
			// The pickup sound plays only on the first call, while the timer is still exactly 0.
			if (time == 0) audio.PlayOneShot(GlowPickSound,1f);
			PlayerPrefs.SetString("CompleteObjectives","False");			
			// The stages write "Counter" and "Counter1" as 1 and 1 here, 2 and 7 in "Majic1", and
			// 3 and 8 in "Majic2".
			PlayerPrefs.SetInt("Counter",1);
			PlayerPrefs.SetInt ("Counter1", 1);
			GlowPoint2.SetActive(true);
			Camera.main.fieldOfView = 80;
			
			GetComponent<CanControlScript>().Breakfunction();
			// At about 3 seconds of accumulated contact the stage-1 branch in Update starts.
			time = Time.deltaTime + time;
			// MainCamera tilts 5 degrees per second of contact while the vehicle is in the zone.
			MainCamera.transform.Rotate(5*Time.deltaTime,0,0);
		}
		else if(other.gameObject.tag == "Majic1")
		{
			if (time1 == 0) audio.PlayOneShot(GlowPickSound,1f);
		
			PlayerPrefs.SetString("StartButton","False");
			PlayerPrefs.SetString("CompleteObjectives","False");
		time = 0;
			GlowPoint3.SetActive(true);
			PlayerPrefs.SetInt("Counter",2);
			PlayerPrefs.SetInt ("Counter1", 7);
			Camera.main.fieldOfView = 80;
		time1 = Time.deltaTime + time1;
		
		GetComponent<CanControlScript>().Breakfunction();
		}
		else if(other.gameObject.tag == "Majic2")
		{

			if (time2 == 0) audio.PlayOneShot(GlowPickSound,1f);
			PlayerPrefs.SetInt ("Counter1", 8);
			PlayerPrefs.SetString("CompleteObjectives","False");
			
			ArmyMan5.SetActive(false);
			PlayerPrefs.SetString("StartButton","False");
			// Zeroing the stage-2 timer lets Update fall through to the stage-3 branch.
			time1 = 0;
			GlowPoint4.SetActive(true);
			
			
			time2 = Time.deltaTime + time2;
			GetComponent<CanControlScript>().Breakfunction();
			PlayerPrefs.SetInt("Counter",3);
		}
		else if(other.gameObject.tag == "Majic3")
		{
			if (time3 == 0) audio.PlayOneShot(GlowPickSound,1f);
			PlayerPrefs.SetString("StartButton","False");
			// Unlike the earlier zones, which write "False", this one marks "CompleteObjectives"
			// as "True".
			PlayerPrefs.SetString("CompleteObjectives","True");
			ArmyMan6.SetActive(false);
			GetComponent<CanControlScript>().Breakfunction();
			time2 = 0;
		
			time3 = Time.deltaTime + time3;
		}
	}
	/// <summary>
	/// The clock and mine warning are drawn only while the clock runs and "StartButton" is "True",
	/// so they vanish whenever Update writes "StartButton" as "False".
	/// </summary>
	void OnGUI()
	{
		if (PlayerPrefs.GetString ("EngineSound") == "True" && PlayerPrefs.GetString ("StartButton") == "True") {
			// min and sec are floats from Mathf.Floor, so ToString gives whole numbers without
			// padding, e.g. 1:5 rather than 1:05.
			GUI.Label (new Rect (SW*0.395f, SH*0.058f, SW*0.1f, SH*0.1f), min.ToString (),ArmyPickingSkin.customStyles[28]);
			GUI.Label (new Rect (SW*0.414f,SH*0.055f, SW*0.1f,SH*0.1f),":",ArmyPickingSkin.customStyles[28]);
			GUI.Label (new Rect (SW*0.425f, SH*0.058f, SW*0.1f, SH*0.1f), sec.ToString (), ArmyPickingSkin.customStyles[28]);
						

			if (Danger_Bool || Danger_Bool1 ||	Danger_Bool2) {
				GUI.Label (new Rect (SW * 0.05f, SH * 0.5f, SW * 0.1f, SH * 0.16f), 
				          "Avoid Land Mines",ArmyPickingSkin.customStyles[27]);
			}
			
		}


		//Keyboeard type to start engine...
		GUI.skin = ArmyPickingSkin;
		//Start Engine..

		pivotPoint = new Vector2(SW*0.15f, SH*0.7f);
				// Rotates every GUI element drawn after it in this pass, the skip button included,
				// by rotAngle around a point 25 pixels inside the key button's top-left corner.
				GUIUtility.RotateAroundPivot(rotAngle, pivotPoint);
				// The button is drawn only while EngineBool is true. EnableControls sets it to
				// false 1 second after the press, and Update sets it again each frame from
				// "NullBoolean". KeyBool lets the key turn once.
				if(EngineBool && GUI.Button(new Rect(SW*0.15f-25, SH*0.7f-25, SW*0.15f,SH*0.14f),"",ArmyPickingSkin.customStyles[20]) && KeyBool) 
				{
					// Only one press is accepted, so rotAngle ends at -90 and the key is drawn
					// turned.
					rotAngle -=90f;
					KeyBool = false;
					Ignition_Sound.SetActive(true);
			Invoke ("EnableControls",1f);
					PlayerPrefs.SetString("SoundBool","True");
			// Engine smoke spawns at SmokePosition with this object's rotation and is removed
			// after 3 seconds.
			SmokeClone = Instantiate(SmokeEngine,SmokePosition.transform.position,transform.rotation) as GameObject;
			Destroy(SmokeClone,3f);
				}

		// Has the same effect as Escape in Update and is drawn only during the intro.
		if (TypingBool && GUI.Button (new Rect (SW * 0.05f, SH* 0.8f , SW * 0.18f, SH * 0.12f), "",ArmyPickingSkin.customStyles[25])) {

			EngineBool = true;
			KeyBool = true;
			TypingBool = false;
			PlayerPrefs.SetString("NullBoolean","True");
		}
	}
	/// <summary>
	/// Invoked 1 second after ignition: it shows the helicopters, starts the clock through
	/// "EngineSound" and gives control through "CanControls". It also clears "NullBoolean", so
	/// Update keeps the ignition button hidden from the next frame.
	/// </summary>
	private void EnableControls()
	{
		Heli1.SetActive (true);
		Heli2.SetActive (true);
		PlayerPrefs.SetString("StartButton","True");
		PlayerPrefs.SetString("CanControls","True");
		EngineBool = false;
		PlayerPrefs.SetString("NullBoolean","False");
		PlayerPrefs.SetString("EngineSound","True");		
	}
	
}
