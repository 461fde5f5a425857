/*
 * Runs a timed mission. After an intro that the player skips, an engine key starts a 150-second
 * countdown and hands over control. Each frame the jeep's distance to three mine hit points is
 * checked: close approach plays a blast sound and arms a mine, and an Invoke one second later lets
 * Update spawn the explosion and wreck, take 100 health and shake the camera. Staying in a Majic
 * trigger for three seconds walks three soldiers to the bus end point, and staying in a Majic1
 * trigger for three seconds starts the helicopter animation and sets the level flags. Flags live
 * in PlayerPrefs as "True"/"False" strings and are read back every frame.
 */
using UnityEngine;

public class ArmyPickingScript5 : MonoBehaviour {

	public GameObject GlowPoint1;
	public GameObject GlowPoint2;
	public GameObject ArmyMan1;
	public GameObject ArmyMan2;
	public GameObject ArmyMan3;
	float SH = Screen.height;
	float SW = Screen.width;
	public CanControlScript CanControls;
	public GameObject ArmyManJeep1;
	float time = 0f;
	float time1 = 0f;
	public GUISkin ArmyPickingSkin;
	public GameObject MainCamera;
	bool EngineBool;
	public AudioClip GlowPickSound;
	public GameObject HeliAnimationCamera;
	public Helitranslate1 HeliTranslateScript;
	public HeliWingsRotate Heliwingsrotate;
	public GameObject ArmyJeep;
	public GameObject ArmyManCamera;
	public GameObject BusEndPoint;
	public GameObject AlaramSound;
	public GameObject Mine1;
	GameObject ExplosionClone;
	GameObject ExplosionClone1;
	bool ExplosionBool;
	bool ExplosionBool1;
	bool ExplosionBool2;
	public GameObject HitPoint;
	public GameObject HitPoint1;
	public GameObject HitPoint2;
	bool EnableMine;
	bool EnableMine1;
	bool EnableMine2;
	bool BombSoundBool;
	bool BombSoundBool1;
	bool BombSoundBool2;
	public GameObject ArmyManGlow2;
	public GameObject ArmyManGlow3;
	public GameObject ArmyManGlow4;
	public CameraShake CameraShakeScript;
	public AudioClip BombExplosionSound;
	public GameObject AutoTyping;
	bool TypingBool;
	public GameObject Ignition_Sound;
	Vector2 pivotPoint;
	float rotAngle = 0F;
	bool KeyBool;
	public GameObject EnemyHeli;
	public GameObject ArmyJeepDestructionPrefab;
	public GameObject ArmyJeepGameObject;
	public GameObject ExplosionEndPoint;
	bool Danger_Bool;
	bool Danger_Bool1;
	bool Danger_Bool2;
	public Texture Danger_texture;
	public GameObject Glow1;
	public GameObject Glow2;
	public GameObject Glow3;
	public GameObject SmokeEngine;
	GameObject SmokeClone;
	public GameObject SmokePosition;
	/// <summary>
	/// Countdown in seconds; Start overwrites any Inspector value with 150.
	/// </summary>
	public float timer;
	float min = 0;
	public GameObject AnimationCamera;
	float sec;
	void Start () {
		min = 0;
		AudioListener.volume = 1;
		AnimationCamera.SetActive (true);
		MainCamera.SetActive (false);
		sec = 0;
		timer = 150;
		Glow1.SetActive (true);
		// GameOver is static on CanControlScript, so its value outlives this component and is
		// reset here for each run of the level.
		CanControlScript.GameOver = false;
		Glow2.SetActive (true);
		Glow3.SetActive (true);
		Danger_Bool = false; 
		Danger_Bool1 = false; 
		Danger_Bool2 = false; 
		Ignition_Sound.SetActive (false);
		EnemyHeli.SetActive (false);
		AutoTyping.SetActive (true);
		Time.timeScale = 1;
		KeyBool = false;
		TypingBool = true;
		EngineBool = false;
		EnableMine = false;
		EnableMine1 = false;
		EnableMine2 = false;
		PlayerPrefs.SetString ("SoundBool", "False");
		PlayerPrefs.SetString("HeliAnimtionOn","False");
		CameraShakeScript.enabled = false;
		ArmyManGlow2.SetActive (false);
		ArmyManGlow3.SetActive (false);
		ArmyManGlow4.SetActive (false);
		ExplosionBool = false;
		ExplosionBool1 = false;
		ExplosionBool2 = false;
		PlayerPrefs.SetString ("LevelComplete", "False");
		PlayerPrefs.SetString ("StartButton", "False");
		PlayerPrefs.SetString ("EngineSound", "False");
		PlayerPrefs.SetString ("NullBoolean", "False");
		ArmyManCamera.SetActive (false);
		HeliTranslateScript.enabled = false;
		Heliwingsrotate.enabled = false;
		HeliAnimationCamera.SetActive (false);
		PlayerPrefs.SetInt ("Counter", 0);
		time = 0f;
		time1 = 0f;
		PlayerPrefs.SetString ("CanControls", "False");
		PlayerPrefs.SetString ("MainCameraMove", "False");
		PlayerPrefs.SetString ("EnableBomb", "True");
		PlayerPrefs.SetString ("EnableBomb1", "True");
		GlowPoint1.SetActive (true);
		GlowPoint2.SetActive (false);
		ArmyMan1.SetActive (false);
		ArmyMan2.SetActive (false);
		ArmyMan3.SetActive (false);
		ArmyManJeep1.SetActive (true);
	}	
	// Update is called once per frame
	void Update () {
		// Once the countdown reaches 1 second or less, GameOver is set, and nothing in this class
		// clears it before the next Start.
		if (timer <= 1) {
			CanControlScript.GameOver = true;
		}	

		if (PlayerPrefs.GetString ("EngineSound") == "True") {
			timer -= Time.deltaTime;
			// At 95.7 seconds, min = 1 and sec = 35; sec is a whole number without padding, so
			// 65.2 gives min 1 and sec 5.
			sec = Mathf.Floor (timer % 60);
			min = Mathf.Floor (timer / 60);
		}

		// The glows are hidden for the one frame in every 100 where frameCount is a multiple of
		// 100, and shown in all other frames.
		if (Time.frameCount % 100 == 0) {
			Glow1.SetActive (false);
			Glow2.SetActive (false);
			Glow3.SetActive (false);
		} else {
			Glow1.SetActive (true);
			Glow2.SetActive (true);
			Glow3.SetActive (true);
		}

		if (TypingBool == true) {
			// Escape skips the intro like the skip button, and also swaps the cameras directly.
			if(Input.GetKeyDown (KeyCode.Escape)){
				AnimationCamera.SetActive (false);
				MainCamera.SetActive (true);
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
		
		// EngineBool follows NullBoolean every frame, true from the skip until EnableControls
		// writes False; the camera swap is repeated while it holds.
		if (PlayerPrefs.GetString ("NullBoolean") == "True") {
			AnimationCamera.SetActive (false);
			MainCamera.SetActive (true);
			TypingBool = false;
			EngineBool = true;
		} else {
			EngineBool = false;
		}



		// A mine armed in an earlier frame schedules its explosion one second later; clearing the
		// flag keeps the Invoke from being queued again.
		if (EnableMine == true) {
			Invoke ("EnableExplosion",1f);
			EnableMine = false;
		}
		// All three hit points share the EnableBomb key, so the first mine to arm sets it to False
		// and stops every later mine check; the three Danger flags then keep their last values.
		if (PlayerPrefs.GetString ("EnableBomb") == "True") {

			// Ranges around each hit point: within 5 arms the mine, within 10 plays the blast
			// sound once, and within 70 shows the warning. At exactly 70, both checks run
			// and the later one sets the warning.
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position) <= 5f)
			{
				EnableMine = true;
				GetComponent<CanControlScript> ().Breakfunction ();
				// This lift of 15 units per second and turn of 25 degrees per second last only for
				// the one frame in which the check passes, because EnableBomb goes False below.
				transform.Translate(0,15f * Time.deltaTime,0);
				transform.Rotate (0,0,25f * Time.deltaTime);  
				PlayerPrefs.SetString ("EnableBomb", "False");
			}
			// BombSoundBool is never reset in this class, so each hit point plays the blast sound
			// at most once per instance.
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position) <= 10 && BombSoundBool == false)
			{
				audio.PlayOneShot (BombExplosionSound, 2f);  
				BombSoundBool = true;
			}
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position) >= 70)
			{
				Danger_Bool = false;
			}
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint.transform.position) <= 70)
			{
				Danger_Bool = true;
			}
		}
		// Runs once when EnableExplosion sets ExplosionBool: effects, wreck and the 100 health
		// loss; DisableExplosionBool stops the shake a second later.
		if(ExplosionBool == true)
		{
			ExplosionClone = Instantiate (Mine1, HitPoint.transform.position, Quaternion.identity)as GameObject;
			Camera.main.fieldOfView = 80f;
			Destroy (ExplosionClone,1f);
			Instantiate (ArmyJeepDestructionPrefab, ExplosionEndPoint.transform.position, Quaternion.identity);
			// The live jeep is hidden and a wreck prefab is placed at ExplosionEndPoint, whichever
			// hit point fired.
			ArmyJeepGameObject.SetActive (false);
			// PlayerHealth falls by 100 from its stored value, or from 0 when the key is missing,
			// which gives -100.
			PlayerPrefs.SetInt ("PlayerHealth", PlayerPrefs.GetInt ("PlayerHealth", 0) - 100);
			Handheld.Vibrate();
			CameraShakeScript.enabled = true;
			Invoke("DisableExplosionBool",1f);
			ExplosionBool = false;
		}
		if(EnableMine1 == true)
		{
			Invoke ("EnableExplosion1",1f);
			EnableMine1 = false;
		}
		if (PlayerPrefs.GetString ("EnableBomb") == "True") {
			
			// Same ranges as for HitPoint, with HitPoint1's own EnableMine1, BombSoundBool1 and
			// Danger_Bool1 flags.
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position) <= 5f)
			{
				EnableMine1 = true;
				GetComponent<CanControlScript> ().Breakfunction ();
				transform.Translate(0,15f * Time.deltaTime,0);
				transform.Rotate (0,0,25f * Time.deltaTime);  
				PlayerPrefs.SetString ("EnableBomb", "False");
			}
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position) <= 10 && BombSoundBool1 == false)
			{
				audio.PlayOneShot (BombExplosionSound, 2f);  
				BombSoundBool1 = true;
			}
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position) >= 70)
			{
				Danger_Bool1 = false;
			}
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint1.transform.position) <= 70)
			{
				Danger_Bool1 = true;
			}
		}
		// Same one-time explosion as for HitPoint, with the mine effect placed at HitPoint1.
		if(ExplosionBool1 == true)
		{
			ExplosionClone = Instantiate (Mine1, HitPoint1.transform.position, Quaternion.identity)as GameObject;
			Camera.main.fieldOfView = 80f;
			Destroy (ExplosionClone,1f);
			Instantiate (ArmyJeepDestructionPrefab, ExplosionEndPoint.transform.position, Quaternion.identity);
			ArmyJeepGameObject.SetActive (false);
			PlayerPrefs.SetInt ("PlayerHealth", PlayerPrefs.GetInt ("PlayerHealth", 0) - 100);
			Handheld.Vibrate();
			CameraShakeScript.enabled = true;
			Invoke("DisableExplosionBool1",1f);
			ExplosionBool1 = false;
		}
		if(EnableMine2 == true)
		{
			Invoke ("EnableExplosion2",1f);
			EnableMine2 = false;
		}
		if (PlayerPrefs.GetString ("EnableBomb") == "True") {
			
			// Same ranges again for HitPoint2, with EnableMine2, BombSoundBool2 and Danger_Bool2.
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint2.transform.position) <= 5f)
			{
				EnableMine2 = true;
				GetComponent<CanControlScript> ().Breakfunction ();
				transform.Translate(0,15f * Time.deltaTime,0);
				transform.Rotate (0,0,25f * Time.deltaTime);  
				PlayerPrefs.SetString ("EnableBomb", "False");
			}
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint2.transform.position) <= 10 && BombSoundBool2 == false)
			{
				audio.PlayOneShot (BombExplosionSound, 2f);  
				BombSoundBool2 = true;
			}
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint2.transform.position) >= 70)
			{
				Danger_Bool2 = false;
			}
			if(Vector3.Distance(ArmyJeep.transform.position,HitPoint2.transform.position) <= 70)
			{
				Danger_Bool2 = true;
			}
		}
		// Same one-time explosion, with the mine effect placed at HitPoint2.
		if(ExplosionBool2 == true)
		{
			ExplosionClone = Instantiate (Mine1, HitPoint2.transform.position, Quaternion.identity)as GameObject;
			Camera.main.fieldOfView = 80f;
			Destroy (ExplosionClone,1f);
			Instantiate (ArmyJeepDestructionPrefab, ExplosionEndPoint.transform.position, Quaternion.identity);
			ArmyJeepGameObject.SetActive (false);
			PlayerPrefs.SetInt ("PlayerHealth", PlayerPrefs.GetInt ("PlayerHealth", 0) - 100);
			Handheld.Vibrate();
			CameraShakeScript.enabled = true;
			Invoke("DisableExplosionBool2",1f);
			ExplosionBool2 = false;
		}

		if (PlayerPrefs.GetString ("CanControls") == "True") {
			CanControls.enabled = true;
		} else {
			CanControls.enabled = false;
		}
		// time is raised only while the Majic trigger is touched; Majic1 resets it to 0, which
		// lets the else-if branch below run instead.
		if (time >= 3f) {
			// Only ArmyManGlow2's distance ends the walk. All three walkers move at 5 units per
			// second, so one that starts 45 units away reaches the 20-unit range in (45 - 20) / 5
			// = 5 seconds.
			if (Vector3.Distance (ArmyManGlow2.transform.position, BusEndPoint.transform.position) <= 20) {
				ArmyMan1.SetActive (true);
				ArmyMan2.SetActive (true);
				ArmyMan3.SetActive (true);
				ArmyManGlow2.SetActive (false);
				ArmyManGlow3.SetActive (false);
				ArmyManGlow4.SetActive (false);
				PlayerPrefs.SetString ("StartButton", "True");
				// Zeroing time ends this branch on the next frame, unless the Majic trigger is
				// still touched and adds to it again.
				time = 0;
				MainCamera.SetActive (true);
				Camera.main.fieldOfView = 70f;
				ArmyManCamera.SetActive (false);

			} else {
				// With StartButton False, OnGUI hides the timer while the soldiers walk.
				PlayerPrefs.SetString ("StartButton", "False");
				ArmyManGlow2.SetActive (true);
				ArmyManGlow3.SetActive (true);
				ArmyManGlow4.SetActive (true);
				ArmyManGlow2.transform.position = Vector3.MoveTowards (ArmyManGlow2.transform.position, BusEndPoint.transform.position, 5 * Time.deltaTime);
				ArmyManGlow2.animation.Play ("Walking");	
				ArmyManGlow2.transform.LookAt (BusEndPoint.transform);
				ArmyManGlow2.SetActive (true);
				
				ArmyManGlow3.transform.position = Vector3.MoveTowards (ArmyManGlow3.transform.position, BusEndPoint.transform.position, 5 * Time.deltaTime);
				ArmyManGlow3.animation.Play ("Walking");	
				ArmyManGlow3.transform.LookAt (BusEndPoint.transform);
				ArmyManGlow3.SetActive (true);
				
				ArmyManGlow4.transform.position = Vector3.MoveTowards (ArmyManGlow4.transform.position, BusEndPoint.transform.position, 5 * Time.deltaTime);
				ArmyManGlow4.animation.Play ("Walking");	
				ArmyManGlow4.transform.LookAt (BusEndPoint.transform);
				ArmyManGlow4.SetActive (true);
				
				MainCamera.SetActive (false);
				ArmyManCamera.SetActive (true);
			}
			GlowPoint1.SetActive (false);
		} else if (time1 >= 3f) {
			PlayerPrefs.SetString ("StartButton", "False");
			GlowPoint2.SetActive (false);
			Camera.main.fieldOfView = 80f;
			HeliAnimationCamera.SetActive (true);
			MainCamera.SetActive (false);
			HeliTranslateScript.enabled = true;
			Heliwingsrotate.enabled = true;
			Invoke ("EnableLevelComplete", 2f);
			PlayerPrefs.SetString ("Level4Cleared", "True");
		}
	}
	void EnableLevelComplete()
	{
		PlayerPrefs.SetString ("LevelComplete", "True");
		
	}
	/// <summary>
	/// Called by Invoke one second after the HitPoint mine arms; the next Update then runs its
	/// explosion block once.
	/// </summary>
	void EnableExplosion()
	{
		ExplosionBool = true;
		EnableMine = false;
	}
	void DisableExplosionBool()
	{
		ExplosionBool = false;
		CameraShakeScript.enabled = false;
	}
	void EnableExplosion1()
	{
		ExplosionBool1 = true;
		EnableMine1 = false;
	}
	void DisableExplosionBool1()
	{
		ExplosionBool1 = false;
		CameraShakeScript.enabled = false;
	}
	void EnableExplosion2()
	{
		ExplosionBool2 = true;
		EnableMine2 = false;
	}
	void DisableExplosionBool2()
	{
		ExplosionBool2 = false;
		CameraShakeScript.enabled = false;
	}
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Majic") {
			PlayerPrefs.SetInt ("Counter", 1);
			PlayerPrefs.SetInt ("Counter1",1);
			// The pickup sound plays only on the first call, while time is 0; each call adds one
			// deltaTime and pitches the main camera 5 degrees per second.
			if (time == 0) audio.PlayOneShot (GlowPickSound, 1f);
			// Touching Majic shows GlowPoint2, which the time1 branch in Update hides again.
			GlowPoint2.SetActive (true);
			Camera.main.fieldOfView = 80f;
			GetComponent<CanControlScript> ().Breakfunction ();
			time = Time.deltaTime + time;
			MainCamera.transform.Rotate (5 * Time.deltaTime, 0, 0);
		}  else if (other.gameObject.tag == "Majic1") {
			// Zeroing time stops the soldier branch in Update so the time1 branch can run; Counter
			// becomes 2 here, against 1 for Majic.
			time = 0f;
			if (time1 == 0) audio.PlayOneShot (GlowPickSound, 1f);
			PlayerPrefs.SetInt ("Counter", 2);
			Camera.main.fieldOfView = 80f;
			time1 = Time.deltaTime + time1;
			GetComponent<CanControlScript> ().Breakfunction ();
		}
	}
	
	void OnGUI(){
		
		GUI.skin = ArmyPickingSkin;
		
		// The timer and the mine warning show only after EnableControls and while StartButton is
		// True, so they vanish during the soldier walk and the helicopter sequence.
		if (PlayerPrefs.GetString ("EngineSound") == "True" && PlayerPrefs.GetString("StartButton")== "True") {	
			GUI.Label (new Rect (SW * 0.395f, SH * 0.058f, SW * 0.1f, SH * 0.1f), min.ToString (), ArmyPickingSkin.customStyles [28]);
			GUI.Label (new Rect (SW * 0.414f, SH * 0.055f, SW * 0.1f, SH * 0.1f), ":", ArmyPickingSkin.customStyles [28]);
			GUI.Label (new Rect (SW * 0.425f, SH * 0.058f, SW * 0.1f, SH * 0.1f), sec.ToString (), ArmyPickingSkin.customStyles [28]);
			if(Danger_Bool == true || Danger_Bool1 == true || Danger_Bool2 == true)
			{
				GUI.Label (new Rect (SW * 0.05f, SH * 0.5f, SW * 0.1f, SH * 0.16f), "Avoid Land Mines", ArmyPickingSkin.customStyles [27]);
			}
		} 
		// RotateAroundPivot turns the GUI elements drawn after it in this call by rotAngle around
		// (0.15 SW, 0.7 SH); pressing the engine key changes the angle by -90.
		pivotPoint = new Vector2 (SW * 0.15f, SH * 0.7f); 
		GUIUtility.RotateAroundPivot (rotAngle, pivotPoint); 
		if (EngineBool == true) {
			// The rect starts 25 pixels up and to the left of the pivot, and a press counts only
			// while KeyBool is true.
			if (GUI.Button (new Rect (SW * 0.15f - 25, SH * 0.7f - 25, SW * 0.15f, SH * 0.14f), string.Empty, ArmyPickingSkin.customStyles [20]) && KeyBool == true) {
				rotAngle -= 90;
				KeyBool = false;
				Ignition_Sound.SetActive (true);
				Invoke ("EnableControls", 1f);
				PlayerPrefs.SetString ("SoundBool", "True");
				SmokeClone = Instantiate (SmokeEngine, SmokePosition.transform.position,transform.rotation) as GameObject; 
				Destroy (SmokeClone, 3);
			}
		}
		if (TypingBool == true) {
			if (GUI.Button (new Rect (SW * 0.05f, SH * 0.8f, SW * 0.18f, SH * 0.12f), string.Empty, ArmyPickingSkin.customStyles [25])) {
					EngineBool = true;
					KeyBool = true;
					TypingBool = false;
					// Setting NullBoolean lets Update switch from the animation camera to the main
					// camera on its next run.
					PlayerPrefs.SetString ("NullBoolean", "True");
			}
		}
		if(KeyBool == true){
		}
	}
	/// <summary>
	/// Invoked one second after the key press. It brings in EnemyHeli, enables control, starts the
	/// countdown through EngineSound, and clears NullBoolean so the engine button disappears on the
	/// next Update.
	/// </summary>
	void EnableControls()
	{
		EnemyHeli.SetActive (true);
		PlayerPrefs.SetString ("StartButton", "True");
		PlayerPrefs.SetString ("CanControls", "True");
		EngineBool = false;
		PlayerPrefs.SetString ("NullBoolean", "False");
		PlayerPrefs.SetString ("EngineSound", "True");
		
	}
}
