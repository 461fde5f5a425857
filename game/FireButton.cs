using System;
using UnityEngine;
using System.Linq;
[RequireComponent(typeof(GUITexture))]
[System.Serializable]
public class FireButton : MonoBehaviour
{
	
	public static int counter1 =0;
	/// <summary>
	/// Copied into MAX_HEALTH by Start and again when the resume button is pressed in OnGUI.
	/// </summary>
	private int INITIAL_HEALTH = 1000;
	/// <summary>
	/// OnGUI treats this as the current health on a 0–1000 scale. At or below 0 it triggers game
	/// over, and the exact value 999 is handled separately when the health bar is sized.
	/// </summary>
	public static float	MAX_HEALTH = 1000;
	public static bool aimSelected = true;
	/// <summary>
	/// While in_health is true, OnGUI shows two buttons. One closes the prompt, and the other sets
	/// the "Reward Video" pref to 1 and raises show_resume, whose button restores full health.
	/// </summary>
	public static bool in_health = false;
	public static bool show_resume  =false;
	public GunManager weaponSystem;
	
	public static bool Pause = false;
	public static bool gameover;
	
	private static int percenthealth;
	private bool delay;
	private int equilizercount = 1;
	/// <summary>
	/// Both counts are reset to these values in every Start.
	/// </summary>
	public static int	enemiesLeft = 10;
	public static int enemiesLeft2 = 14;
	
	public GUISkin myskin;
	public Texture topLeft;
	public Texture topRight;
	public Texture reload;
	string percentsign = "%";
	string enemieskilled = "Enemies Killed";
	string ammotext = "Ammo:";
	string reloadtext = "RELOAD";
	string bullets = "Bullets";
	int score;
	public Texture clockBG;
	public Texture clockFG;
	public Texture BloodTexture;
	public bool equilizerbool;
	
	public GameObject GunFire;
	private bool firing;
	private float firingTimer;
	public float idleTimer = 0;
	
	public bool fire = false;
	public bool aim = false;
	public bool reloading =false;
	public string currentWeaponName;
	public int currentWeapon;
	private int touchCount;
	public Texture2D FireTexture;
	public Texture2D FireNot;
	private bool istexFire  =true;
	
	/// <summary>
	/// These are read once, when the component is created. Rectangles built from SW and SH keep
	/// that screen size, while those built from Screen.width or Screen.height read it again each
	/// time they are made.
	/// </summary>
	private float SW = Screen.width, SH = Screen.height;
	// Create Rect
	private Rect rectFire;
	private Rect rectzoom;
	private Rect Crouch_Button;
	private Rect Run_Button;
	/// <summary>
	/// This is the HUD's magazine count and mirrors Gun.currentRounds. Both are decremented per
	/// shot and refilled together by reloadAmmo.
	/// </summary>
	public static int bulletCount =60;
	public AnimationClip shootFrontPlayerAnim;
	public GameObject prefebDirt, prefabconcrete, prefabmetal, prefabwood, prefabsnow,prefabwater;
	public AudioClip metalSound;
	private float native_width = 1280;
	private float native_height = 800;
	private int btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight;
	/// <summary>
	/// Holds the last raycast result. checkHit reads it for its debug lines and then refills it,
	/// and HitEnemy reads the collider it points at.
	/// </summary>
	private RaycastHit hit;
	public GameObject player;
	public static bool fireSelected;
	public bool startFireSound;
	public int enemyPower = 10;
	public static bool fireClicked;
	public int enemycounter =1;
	public float currentHealth;
	public int bulletCapacity = 60;
	public AudioClip empty_sound,Reload_sound;
	/// <summary>
	/// True from the start of a reload until unlockIdleAnimation runs 1.5 s later.
	/// </summary>
	public static bool dontPlayIdleAnimation;
	/// <summary>
	/// Incremented on each enemy hit and reset to 0 by HitEnemy and HitEnemy1.
	/// </summary>
	public int counter = 0;
	public GameObject Target_Weapon;
	public GameObject Player;
	/// <summary>
	/// Recomputed every Update, shown in OnGUI as whole metres, and compared with 3 to decide
	/// whether the weapon can be picked up.
	/// </summary>
	public static float Dist_player_target;
	public AudioClip weapon_taking_sound;
	 bool weaponbool;
	public JeepRotate Jeeprotate;
	public TyreRotate JeepLeftTyre;
	public TyreRotate JeepRightTyre;
	public ApacheRotate apacherotate;
	public BackWingRotate backwingrotate;
	public WingRotate wingrotate;
	private AudioClip EnemiesDeathSound1, EnemiesDeathSound2, EnemiesDeathSound3, EnemiesDeathSound4, EnemiesDeathSound5;
	private int RandomEnemiesDeathSound;
	public static bool pausebool;
	public static bool levelbool;
	public static bool level2bool;
	public static bool level3bool;
	public GameObject Enemies;
	private bool EnemyDeathSoundBool;
	public PlayerRelativeControl playerrelative;
	private bool Reload_Bool;
	private Texture Objective_Texture;
	/// <summary>
	/// While true, the objective panel covers the screen and the pause and zoom touches are
	/// ignored.
	/// </summary>
	public static bool Objective_Bool;
	
	bool Dead_Bool;
	Texture rectangle_texture;
	Texture tick_texture;
	/// <summary>
	/// These tick the two objectives on the panel: the first when all enemies are gone, the second
	/// when the weapon is reached after that.
	/// </summary>
	bool Levels_Target_Bool,Levels_Target_Bool1;
	public static int killed;
	public static int player_deaths;
	bool Death_Bool;
	
	
	public GameObject drum_prefab;
	/// <summary>
	/// Each flag lets its own drum tag spawn the explosion prefab once per Start.
	/// </summary>
	bool drum_bool,drum_bool1,drum_bool2,drum_bool3,drum_bool4;
	/// <summary>
	/// explosion_bool is raised by shooting the plain "drum" tag and cleared 1.2 s after HitEnemy1.
	/// once_bool limits the blast kill to one per Start.
	/// </summary>
	bool explosion_bool,once_bool;
	/// <summary>
	/// specific_enemy turns true once Enemy1 is shot directly, which stops the drum blast from also
	/// killing it.
	/// </summary>
	bool Death_Enemy,specific_enemy;
	public static int Bullets_Counter;
	Texture zoom_texture;
	public static bool zoom_bool;
	int j;
	Texture Bullets_Texture,Bullets;
	Texture bullets_bar;
	Rect rect_pause,rect_objective,rect_back,rect_camera;
	/// <summary>
	/// When not zoomed, this chooses a field of view of 40 instead of 60.
	/// </summary>
	bool camera_bool;
	public AudioClip Player_Fire_Sound;

	// Use this for initialization
	public virtual void Start ()
	{
		
		
		// Gun.currentRounds is set from this value further down, so both counters start at 60.
		bulletCount = 60;
		camera_bool = false;
		
		Bullets_Texture = (Texture)Resources.Load ("Bullets_Bg_Bar", typeof(Texture));
		Bullets = (Texture)Resources.Load ("Bullets", typeof(Texture));
		bullets_bar = (Texture)Resources.Load ("bullets_bar", typeof(Texture));
		
		
		PlayerPrefs.SetString ("GAMEOVER", "FALSE");
		
		zoom_bool = false;
		killed = 0;
		Bullets_Counter = 0;
		player_deaths = 0;
		specific_enemy =false;
		Death_Enemy =false;
		once_bool = true;
		explosion_bool = false;
		drum_bool = true;
		drum_bool1 = true;
		drum_bool2 = true;
		drum_bool3 = true;
		drum_bool4 = true;
		Death_Bool = true;
		aimSelected = false;
		
		
		zoom_texture = (Texture)Resources.Load ("Scope", typeof(Texture));
		Levels_Target_Bool = false;
		Levels_Target_Bool1 = false;
		Dead_Bool = true;
		Objective_Bool = false;
		PlayerPrefs.SetString ("ReloadPressed","False");
		counter1 = 0;
		
		Objective_Texture = (Texture)Resources.Load ("OBJECTIVE", typeof(Texture));
		rectangle_texture = (Texture)Resources.Load ("rectangle", typeof(Texture));
		tick_texture = (Texture)Resources.Load ("tick", typeof(Texture));
		EnemyDeathSoundBool = true; // Sound Position Problem When Enemy is Killed
		Reload_Bool = false;
		PlayerPrefs.SetString ("GAMEOVER", "FALSE");
		
		LoadResources ();
		levelbool = false;
		level2bool = false;
		level3bool =false;
		// Undoes the time freeze that EnableTime applies on game over.
		Time.timeScale = 1;
		pausebool = true;
		// The vehicle rotation scripts start disabled.
		Jeeprotate.enabled = false;
		JeepLeftTyre.enabled = false;
		JeepRightTyre.enabled = false;
		apacherotate.enabled = false;
		backwingrotate.enabled = false;
		wingrotate.enabled = false;
		 weaponbool = true;
		Target_Weapon.SetActive (true);
		Pause = false;
		counter = 0;
		
		
		
		
		
		
		// Clears any reload lock left set on the static flag.
		unlockIdleAnimation ();
		Gun.currentRounds = bulletCount;
		gameover = false;
		
		enemiesLeft = 10;
		enemiesLeft2 = 14;
		
		// The health bar is sized from the screen height. For example, SH = 800 gives a width of
		// 265 and a height of 34 after the int casts.
		btnHealthWidth = (int)(SH  * 0.332f);
		btnHealthHeight = (int)(SH  * 0.043f);
		
		btnHealthX = (int)(SH  * 0.17f);
		btnHealthY = (int)(SH  * 0.065f);
		
		idleTimer = 0;
		firingTimer = 0.3f;
		aim = false;
		reloading =false;
		startFireSound = true;
		MAX_HEALTH = INITIAL_HEALTH;
		// The fire button is a square with sides of 0.216·SH, placed 0.237·SH in from the right
		// edge. At 1280×800 that is x ≈ 1090, y = 80 and sides of about 173. Touch tests against
		// it use the raw touch position, whose y grows upward, while the other buttons flip y
		// first.
		rectFire = new Rect (SW - SH * 0.237f, SH - SH  * 0.9f, SH * 0.216f, SH * 0.216f);
		
		// The height uses Screen.width as well, so the zoom area stays square.
		rectzoom = new Rect (Screen.width * 0.7f,Screen.height * 0.8f,Screen.width * 0.11f,Screen.width * 0.11f);
		// The crouch and run rectangles cover nearly the same spot. Update tests only the one that
		// matches the current Crouch_Bool, just as OnGUI draws only the matching button.
		Crouch_Button = new Rect (Screen.width * 0.03f, Screen.height * 0.86f, Screen.width * 0.11f, Screen.height * 0.15f);
		Run_Button = new Rect (Screen.width * 0.03f, Screen.height * 0.82f, Screen.width * 0.11f, Screen.height * 0.17f);
		rect_objective = new Rect (SW * 0.825f, SH * 0.01f, SW * 0.05f, SH * 0.1f);
		rect_pause = new Rect (SW * 0.9f, SH * 0.02f, SW * 0.05f, SH * 0.08f);
		rect_back = new Rect (SW * 0.25f, SH * 0.85f, SW * 0.18f, SH * 0.15f);
		rect_camera = new Rect (Screen.width * 0.76f, Screen.height * 0.02f, Screen.width * 0.05f, Screen.height * 0.075f);
		
		// pixelInset is a struct, so its fields are set on a copy that is written back. The height
		// uses Screen.width so the inset stays square.
		Rect inset = guiTexture.pixelInset;
		inset.x = Screen.width * 0.8f;
		inset.y = Screen.height * 0.1f;
		inset.width = Screen.width * 0.1f;
		inset.height = Screen.width * 0.1f;
		guiTexture.pixelInset = inset;
		
		// Puts the shoot animation on layer 20, so it plays over clips on lower layers.
		GameObject.Find ("PlayerSolider").animation [shootFrontPlayerAnim.name].layer = 20;
		
		
	}
	
	/// <summary>
	/// Invoked 2.5 s after a reload starts. It gives back player movement and clears Reload_Bool,
	/// which lets firing and the next reload happen again.
	/// </summary>
	public virtual void EnableRealod ()
	{
		playerrelative.enabled = true;
		PlayerPrefs.SetString ("ReloadPressed", "False");
		Reload_Bool = false;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		
		Debug.Log (killed);

			// The Z key toggles zoom with no check on the zoom pref or the objective panel.
			if (Input.GetKeyDown (KeyCode.Z))
				zoom_bool = !zoom_bool;
		
			// Zoom touches count only when the "Availabel_Zoom" pref is the string "True" and the
			// objective panel is closed.
			if ((PlayerPrefs.GetString ("Availabel_Zoom") == "True") && Objective_Bool == false) {
				for (int i = 0; i < Input.touchCount; i++) {
					// Touch positions have their origin at the bottom-left, while GUI rectangles
					// use the top-left, so y is flipped before Contains.
					Vector2 point = new Vector2 (Input.GetTouch (i).position.x,
		                               (Screen.height - Input.GetTouch (i).position.y));
					if (rectzoom.Contains (point))
						if (Input.GetTouch (i).phase == TouchPhase.Began)
							zoom_bool = !zoom_bool;
				}
			}
			for (int i = 0; i < Input.touchCount; i++) {
				Vector2 point = new Vector2 (Input.GetTouch (i).position.x,
		                               (Screen.height - Input.GetTouch (i).position.y));
				// Only one of the two rectangles is tested per touch, so a touch that has just
				// begun toggles crouch at most once.
				if (PlayerRelativeControl.Crouch_Bool == false) {
					if (Crouch_Button.Contains (point))
						if (Input.GetTouch (i).phase == TouchPhase.Began)
							PlayerRelativeControl.Crouch_Bool = true;
				} else {
					if (Run_Button.Contains (point))
						if (Input.GetTouch (i).phase == TouchPhase.Began)
							PlayerRelativeControl.Crouch_Bool = false;
				}
			
				if (pausebool == true && Objective_Bool == false && zoom_bool == false)
					if (rect_pause.Contains (point))
						if (Input.GetTouch (i).phase == TouchPhase.Began) {
							Pause = true;
							pausebool = false;
						}
				if (pausebool == true && zoom_bool == false)
					if (rect_objective.Contains (point))
						if (Input.GetTouch (i).phase == TouchPhase.Began)
							Objective_Bool = true;
				// The back and camera buttons respond only while the objective panel is open.
				if (Objective_Bool == true) {
					if (rect_back.Contains (point))
						if (Input.GetTouch (i).phase == TouchPhase.Began)
							Objective_Bool = false;
					if (pausebool == true && zoom_bool == false)
						if (rect_camera.Contains (point))
							if (Input.GetTouch (i).phase == TouchPhase.Began)
								camera_bool = !camera_bool;
				}
			}
		
			// The && order matters: both FindGameObjectWithTag calls run only after a "drum" hit,
			// while Enemy1 has not been shot directly and before the blast has killed it. once_bool
			// lets the blast kill Enemy1 at most once per Start, and only within 100 units of the drum.
			if (explosion_bool == true && specific_enemy == false && once_bool == true && Vector3.Distance (GameObject.FindGameObjectWithTag ("Enemy1").transform.position, 
                                                                                   GameObject.FindGameObjectWithTag ("drum").transform.position) <= 100) {
				HitEnemy1 ();
				once_bool = false;
			}
			Dist_player_target = Vector3.Distance (Player.transform.position, Target_Weapon.transform.position);
			// delayFunction runs only while fewer than 16 rounds remain.
			if (bulletCount < 16)
				delayFunction ();
			// Any touch on the fire button arms a shot for this frame. The touch branch below then
			// fires and sets istexFire back to true.
			for (int i = 0; i < Input.touchCount; i++)
				if (rectFire.Contains (Input.GetTouch (i).position) && Input.touchCount > 0)
					istexFire = false;
		
			// In the Windows editor the keyboard drives firing and reloading, and on every other
			// platform touches do.
			if (Application.platform == RuntimePlatform.WindowsEditor) {
			
				// Holding I, or having no rounds, starts a reload. Reload_Bool blocks firing, player
				// movement and another reload until EnableRealod runs 2.5 s later, while the ammo
				// itself refills at 1.5 s.
				if ((Input.GetKey (KeyCode.I) == true || Gun.currentRounds <= 0) && Reload_Bool == false) {
				
					lockIdleAnimation ();
					Reload_Bool = true;
					Reload ();
					playerrelative.enabled = false;
					Invoke ("EnableRealod", 2.5f);
				}
			 
			
				// Holding X fires on every frame that has rounds, so one round is spent per frame.
				if (Input.GetKey (KeyCode.X) == true) {
					aimSelected = true;
				
					if (Gun.currentRounds > 0 && Reload_Bool == false) {
						print ("1");
						audio.PlayOneShot (Player_Fire_Sound, 1);
				
						Bullets_Counter++;
				
						bulletCount--;
				
				
						Gun.currentRounds--;
						checkHit ();
						// fire is raised only while health is above 0, so a dead player spends
						// rounds without the gun firing.
						if (MAX_HEALTH > 0)
							fire = true;
				
				
						fireClicked = true;
					
				
						GunFire.SetActiveRecursively (true);
				
						idleTimer += Time.deltaTime;
				
						// fire has just been set whenever health is above 0, so the timer counts
						// down on firing frames: firing holds for the first 0.3 s of a burst. It
						// is refilled to 0.3 when X is let go.
						if (aim || fire) {
							firingTimer -= Time.deltaTime;
							idleTimer = 0;
						} else
							firingTimer = 0.3f;
				
						firing = firingTimer > 0 && fire;
				
						// Passes the firing state to the active gun and copies back its reload
						// state, name and index.
						if (fireClicked && weaponSystem.currentGun != null) {
							weaponSystem.currentGun.fire = firing;
							reloading = weaponSystem.currentGun.reloading;
							currentWeaponName = weaponSystem.currentGun.gunName;
							currentWeapon = weaponSystem.currentWeapon;
						}
				
					}
				
				} else {
			
					// Releasing X clears every firing flag, resets the timer and hides the muzzle
					// effect.
					fireClicked = false;
			
					fire = false;
					firing = false;
					firingTimer = 0.3f;
					aimSelected = false;
					GunFire.SetActiveRecursively (false);
				}
			
			} else {
			
					// The check for an empty gun sits inside the touch loop, so on touch devices a
					// reload starts only while some finger is down.
					for (int i = 0; i < Input.touchCount; i++) {
						if (Gun.currentRounds <= 0 && Reload_Bool == false) {
				
							Reload_Bool = true;
							lockIdleAnimation ();
							Reload ();
							playerrelative.enabled = false;
							Invoke ("EnableRealod", 2.5f);
						}
						// Bullets_Counter counts touching fingers on each frame, before any check
						// on ammo or reload.
						if (rectFire.Contains (Input.GetTouch (i).position) && Input.touchCount > 0) {
							istexFire = false;
							Bullets_Counter++;
						}
					
					}
				// A shot here spends one round and sets istexFire back to true. Holding the button
				// still fires on each frame, because the loop near the top of Update re-arms it.
				if (istexFire == false) {
					aimSelected = true;
		
					if (Gun.currentRounds > 0 && Reload_Bool == false) {
						audio.PlayOneShot (Player_Fire_Sound, 1);
				
						bulletCount--;
				
						Gun.currentRounds--;
						istexFire = true;
						fireSelected = true;
						// On the touch path the health check gates only fireClicked, and fire is
						// set in any case.
						if (MAX_HEALTH > 0)
							fireClicked = true;
						fire = true;
					
						GunFire.SetActiveRecursively (true);
				
						checkHit ();
				
						idleTimer += Time.deltaTime;
				
						GunFire.SetActiveRecursively (true);
				
				
						if (aim || fire) {
							firingTimer -= Time.deltaTime;
							idleTimer = 0;
						} else
							firingTimer = 0.3f;
				
						firing = firingTimer > 0 && fire;
						if (weaponSystem.currentGun != null) {
					
							weaponSystem.currentGun.fire = firing;
							reloading = weaponSystem.currentGun.reloading;
							currentWeaponName = weaponSystem.currentGun.gunName;
							currentWeapon = weaponSystem.currentWeapon;
						
						}
					}
				} else {
					// With no fire touch this frame, every firing flag is cleared and the muzzle
					// effect is hidden.
					aimSelected = false;
					fireSelected = false;
					fireClicked = false;
					fire = false;
					firing = false;
					firingTimer = 0.3f;
					GunFire.SetActiveRecursively (false);
				}
			}
		
		
	}
	
	/// <summary>
	/// Blends into the reload clip over 0.5 s and stops other clips. The timeline runs: t = 0
	/// blocks firing, t = 1.5 s refills ammo and unlocks idle, and t = 2.5 s calls EnableRealod.
	/// </summary>
	public virtual void Reload ()
	{
	
		GameObject.Find ("PlayerSolider").animation.CrossFade ("StandingReloadM4", 0.5f, PlayMode.StopAll);
		Invoke ("unlockIdleAnimation", 1.5f);
	
		Invoke ("reloadAmmo", 1.5f);
	
	
	
	}
	
	void lockIdleAnimation ()
	{
		dontPlayIdleAnimation = true;
	
	}
	
	void unlockIdleAnimation ()
	{
		dontPlayIdleAnimation = false;
	}
	
	public virtual void reloadAmmo ()
	{
	
		// Refills both counters to full capacity, 60 by default, whatever was left.
		Gun.currentRounds = bulletCapacity;
		bulletCount = bulletCapacity;
	
	}
	
	public virtual void BloodTexture2 ()
	{
		// Clears the shared flag held by RocketLauncherAI.
		RocketLauncherAI.isBloodTexture = false;
	}
	
	public virtual void OnGUI ()
	{
	
		if (pausebool == true && zoom_bool == false) {
			if (PlayerRelativeControl.Crouch_Bool == false) {
				// The returned click is ignored here, because crouch presses are read from touches
				// in Update.
				GUI.Button (new Rect (Screen.width * 0.03f, Screen.height * 0.86f, Screen.width * 0.11f, Screen.height * 0.15f), "", myskin.customStyles [57]);
			} else {
				GUI.Button (new Rect (Screen.width * 0.03f, Screen.height * 0.82f, Screen.width * 0.11f, Screen.height * 0.17f), "", myskin.customStyles [58]);
			}
		}
		
		// A click here toggles camera_bool, which selects the field of view below.
		if (pausebool == true && zoom_bool == false)
			if (GUI.Button (rect_camera, "", myskin.customStyles [62]))
				camera_bool = !camera_bool;
		
		// Zooming narrows the field of view to 10, draws the scope over the whole screen and
		// writes "True" to the "Zoomed" pref on each GUI event.
		if (zoom_bool == true) {
			Camera.mainCamera.fieldOfView = 10;
			PlayerPrefs.SetString ("Zoomed", "True");
			GUI.DrawTexture (new Rect (Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), zoom_texture);
		} else if (zoom_bool == false) {
			
			GUI.DrawTexture (new Rect (Screen.width * 0, Screen.height * 0, Screen.width * 0, Screen.height * 0), zoom_texture);
			PlayerPrefs.SetString ("Zoomed", "False");
			if (camera_bool)
				Camera.mainCamera.fieldOfView = 40;
			else
				Camera.mainCamera.fieldOfView = 60;
		}
		
		if (in_health) {
			if (GUI.Button (new Rect (Screen.width * 0.38f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.15f), "", myskin.customStyles [38])) {
				in_health = false;
				show_resume = false;
			}
			if (GUI.Button (new Rect (Screen.width * 0.3f, Screen.height * 0.45f, Screen.width * 0.35f, Screen.height * 0.2f), "", myskin.customStyles [39])) {
				// Sets the "Reward Video" pref to 1 and then shows the resume button, which
				// restores full health.
				PlayerPrefs.SetInt ("Reward Video", 1);
				show_resume = true;
				in_health = false;
			}
		}
		
		if (show_resume == true) {
			if (GUI.Button (new Rect (Screen.width * 0.3f, Screen.height * 0.45f, Screen.width * 0.35f, Screen.height * 0.25f), "", myskin.customStyles [40])) {
			
				MAX_HEALTH = INITIAL_HEALTH;
				show_resume = false;
			}
		}
		
		if (MAX_HEALTH <= 0) {
			PlayerPrefs.SetString ("GAMEOVER", "TRUE");
			Objective_Bool = false;
		
			// Death_Bool makes the death count run once per Start. For example, a stored total of
			// 4 with player_deaths now 1 becomes 5.
			if (Death_Bool == true) {
				player_deaths++;
				PlayerPrefs.SetInt ("Player_Deaths", player_deaths);
				PlayerPrefs.SetInt ("Total_Player_Deaths", PlayerPrefs.GetInt ("Total_Player_Deaths") + PlayerPrefs.GetInt ("Player_Deaths"));
				
				PlayerPrefs.Save ();
				Death_Bool = false;
			}
			
			// Schedules EnableTime, which freezes time and raises gameover.
			Invoke ("EnableTime", 0);
		
		}
		

		if (pausebool == true && zoom_bool == false && Objective_Bool == false) {
			if (GUI.Button (rect_objective, "", myskin.customStyles [44]) || Input.GetKey (KeyCode.O))
				Objective_Bool = true;
		}
		
		// While open, the panel covers the screen with both objectives and their ticks. Otherwise
		// the player object is set active on each GUI event.
		if (Objective_Bool == true) {
			GUI.DrawTexture (new Rect (SW * 0, SH * 0, SW * 1, SH * 1), Objective_Texture);
			GUI.Label (new Rect (SW * 0.18f, SH * 0.24f, SW * 0.1f, SH * 0.1f), "Eliminate all the enemies.", myskin.customStyles [45]);
			GUI.DrawTexture (new Rect (SW * 0.1f, SH * 0.25f, SW * 0.05f, SH * 0.07f), rectangle_texture);
		
			if (Levels_Target_Bool == true)
				GUI.DrawTexture (new Rect (SW * 0.1f, SH * 0.225f, SW * 0.05f, SH * 0.07f), tick_texture);
			GUI.Label (new Rect (SW * 0.18f, SH * 0.39f, SW * 0.1f, SH * 0.1f), "Reach to the Weapon after eliminating the enemies.", myskin.customStyles [45]);
		
			if (Levels_Target_Bool1 == true)
				GUI.DrawTexture (new Rect (SW * 0.1f, SH * 0.375f, SW * 0.05f, SH * 0.07f), tick_texture);
			GUI.DrawTexture (new Rect (SW * 0.1f, SH * 0.4f, SW * 0.05f, SH * 0.07f), rectangle_texture);
		} else
			Player.SetActive (true);
		

		
		if (Objective_Bool == true)
			if (GUI.Button (rect_back, "", myskin.customStyles [59]))
				Objective_Bool = false;
		
		
		
		
		
		GUI.skin = myskin;
		if (pausebool == true && zoom_bool == false && Objective_Bool == false) {
			GUI.Label (new Rect (SW * 0.45f, SH * 0.88f, Screen.width * 0.1f, Screen.height * 0.1f), Mathf.FloorToInt (Dist_player_target) + " m ", myskin.customStyles [0]);
		}
	
		
		// Enemies count as eliminated once no CapsuleCollider is left under the Enemies object, as
		// happens after HitEnemy destroys them.
		if (Enemies.GetComponentsInChildren (typeof(CapsuleCollider)).Length == 0)
			Levels_Target_Bool = true;
	
		// The weapon pickup needs the player within 3 units and all enemies gone. The weapon is
		// hidden and the pickup sound played only in "Level1", and weaponbool keeps it to once.
		if (Dist_player_target <= 3 && weaponbool == true &&
        Enemies.GetComponentsInChildren (typeof(CapsuleCollider)).Length == 0) {
			levelbool = true;
			Levels_Target_Bool1 = true;
			if (Application.loadedLevelName == "Level1") {
				Target_Weapon.SetActive (false);
				audio.PlayOneShot (weapon_taking_sound, 2);
				weaponbool = false;
			}
		}
		
		float healthWidth;
		// At exactly 999, currentHealth is read on a 100 scale. Otherwise it is copied from
		// MAX_HEALTH on a 1000 scale. For example, 500 health with btnHealthWidth 265 gives 117.3,
		// and drawn at 0.68 that is about 80 px.
		if (MAX_HEALTH == 999) {
			healthWidth = (currentHealth / 100 * btnHealthWidth / 1.13f);
		} else {
			currentHealth = MAX_HEALTH;
			healthWidth = (currentHealth / 1000 * btnHealthWidth / 1.13f);
		}
		
		if (pausebool == true && Objective_Bool == false && zoom_bool == false)
			if (GUI.Button (rect_pause, "", myskin.customStyles [31])) {
				Pause = true;
				pausebool = false;
			}
		
		// Turns health into a whole percentage, so 750 gives 75.
		percenthealth = (int)(MAX_HEALTH / 1000 * 100);
		
		// Gun bullet.
		
		
		
		if (pausebool == true && Objective_Bool == false && zoom_bool == false) {
			GUI.DrawTexture (new Rect (SW * 0.11f, SH * 0.143f, healthWidth * 0.68f, SH * 0.02f), clockFG);
		
			GUI.DrawTexture (new Rect (SW * 0.053f, SH * 0.11f, SW * 0.18f, SH * 0.08f), clockBG);

			// The bar grows by 0.00266 of the screen width per round, so 60 rounds cover about 16%
			// of the width.
			GUI.DrawTexture (new Rect (SW * 0.086f, SH * 0.06f, SW * 0.00266f * bulletCount, SH * 0.03f), bullets_bar);
			GUI.DrawTexture (new Rect (SW * 0.03f, SH * 0.04f, SW * 0.23f, SH * 0.11f), Bullets_Texture);
			GUI.DrawTexture (new Rect (SW * 0.035f, SH * 0.065f, SW * 0.05f, SH * 0.075f), Bullets);
		
		}
		
		
		// The click results of these two buttons are ignored. Firing and zoom are read from touch
		// rectangles in Update.
		if (pausebool == true && Objective_Bool == false)
			GUI.Button (new Rect (SW * 0.81f, SH * 0.66f, SW * 0.143f, SH * 0.145f * 1.7f), "", myskin.customStyles [2]);
		
		if (pausebool == true && Objective_Bool == false)
			GUI.Button (new Rect (Screen.width * 0.735f, Screen.height * 0.8f, Screen.width * 0.11f, Screen.width * 0.11f), "", myskin.customStyles [48]);
		
	
	
		float sx = Screen.width / native_width;
		float sy = Screen.height / native_height;
		// This is set after every control above has been drawn, so it does not scale them in this
		// call. At 1920×1200 both factors are 1.5.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (sx, sy, 1));
	

	
	}
	
	public virtual void EnableTime ()
	{
	
		Time.timeScale = 0;
		gameover = true;
	
	
	}
	
	public virtual void checkHit ()
	{
	
		// The ray goes through the centre of the viewport, which is the crosshair position.
		Ray ray = Camera.main.ViewportPointToRay (new Vector3 (0.5f, 0.5f, 0));
		GameObject originpos = GameObject.Find ("ShooterOrigin");
	
		// These debug lines use the hit from the previous raycast, because the new raycast runs
		// only below.
		Vector3 shotDirection = hit.point - originpos.transform.position;
		Vector3 reflection = Vector3.Reflect (shotDirection, hit.normal);
    
    
		Debug.DrawLine (originpos.transform.position, hit.point, Color.red);
		Debug.DrawRay (hit.point, reflection, Color.green);
	
		// Each tag check is its own if. An impact prefab spawns at the hit point and is destroyed
		// after 0.25 s.
		if (Physics.Raycast (ray, out hit)) {
		
			if (hit.collider.tag == "dirt") {
			
				GameObject dirtbox = (GameObject)Instantiate (prefebDirt, hit.point, transform.rotation);
			
				Destroy (dirtbox, 0.25f);
			
			}
			if (hit.collider.tag == "metal") {
			
				GameObject metalhit = (GameObject)Instantiate (prefabmetal, hit.point, transform.rotation);
				
				// The metal clip plays at this object's position, not at the hit point.
				AudioSource.PlayClipAtPoint (metalSound, transform.position);
				Destroy (metalhit, 0.25f);
			
			}
			if (hit.collider.tag == "wood") {
			
				GameObject woodhit = (GameObject)Instantiate (prefabwood, hit.point, transform.rotation);
			
				Destroy (woodhit, 0.25f);
			
			}
			if (hit.collider.tag == "snow") {
			
				GameObject snowhit = (GameObject)Instantiate (prefabsnow, hit.point, transform.rotation);
			
				Destroy (snowhit, 0.25f);
			
			}
			if (hit.collider.tag == "concrete") {
			
				GameObject concretehit = (GameObject)Instantiate (prefabconcrete, hit.point, transform.rotation);
			
				Destroy (concretehit, 0.25f);
			
			}
			
			// Only the plain "drum" tag raises explosion_bool, which Update uses for the blast
			// kill of Enemy1. The numbered drums only spawn the effect.
			if (hit.collider.tag == "drum") {
				explosion_bool = true;
			
				if (drum_bool == true) {
					GameObject drumbox = (GameObject)Instantiate (drum_prefab, hit.point, transform.rotation);
					Destroy (drumbox, 1);
					drum_bool = false;
				}
			
			
			}
			if (hit.collider.tag == "drum1") {
			
				if (drum_bool1 == true) {
				
					GameObject drumbox = (GameObject)Instantiate (drum_prefab, hit.point, transform.rotation);
					Destroy (drumbox, 1);
					drum_bool1 = false;
				}
			
			
			}
			if (hit.collider.tag == "drum2") {
			
			
				if (drum_bool2 == true) {
					GameObject drumbox = (GameObject)Instantiate (drum_prefab, hit.point, transform.rotation);
					Destroy (drumbox, 1);
					drum_bool2 = false;
				}
			
			
			}
			if (hit.collider.tag == "drum3") {
			
			
				if (drum_bool3 == true) {
					GameObject drumbox = (GameObject)Instantiate (drum_prefab, hit.point, transform.rotation);
					Destroy (drumbox, 1);
					drum_bool3 = false;
				}
			
			
			}
			if (hit.collider.tag == "drum4") {
			
			
				if (drum_bool4 == true) {
					GameObject drumbox = (GameObject)Instantiate (drum_prefab, hit.point, transform.rotation);
					Destroy (drumbox, 1);
					drum_bool4 = false;
				}
			
			
			}
			if (hit.collider.tag == "water") {
			
				GameObject waterhit = (GameObject)Instantiate (prefabwater, hit.point, transform.rotation);
			
				Destroy (waterhit, 0.25f);
			
			}
		
			// A direct hit on Enemy1 does not add to killed, while Enemy2 hits and the drum blast
			// do. EnableSoundBool re-arms Dead_Bool 1 s later, so at most one kill is counted per
			// re-arm.
			if (hit.collider.tag == "Enemy1") {
			
				counter++;
				specific_enemy = true;
				if (counter >= 0) {
					Invoke ("EnableSoundBool", 1);
					if (Dead_Bool == true) {
						HitEnemy ();
						Dead_Bool = false;
					}
				
				}
			
			
			}
			if (hit.collider.tag == "Enemy2") {
			
				print ("Enemy2");
				counter++;
				if (counter >= 0) {
					Invoke ("EnableSoundBool", 1);
					if (Dead_Bool == true) {
						HitEnemy ();
						killed++;
						Dead_Bool = false;
					}
				
				}
			
			
			}
		}
		
		
		
		
		
	}
	
	/// <summary>
	/// Reads the collider from the raycast in checkHit, so it must run right after a successful
	/// hit. The 1.2 s destroy delay leaves time for the death clip to play.
	/// </summary>
	public virtual void HitEnemy ()
	{
	
		
		counter = 0;
		hit.collider.gameObject.animation.Play ("Daying_on_back");
		
		Destroy (hit.collider.gameObject, 1.2f);
		if (EnemyDeathSoundBool == true) {
			EnemiesDeaths ();
			EnemyDeathSoundBool = false;
		
		}
		score++;
	
	}
	
	public virtual void DisableExplosionBool ()
	{
		explosion_bool = false;
	}
	
	/// <summary>
	/// The drum blast kill looks Enemy1 up by tag rather than by hit, and clears explosion_bool 1.2
	/// s later.
	/// </summary>
	public virtual void HitEnemy1 ()
	{
		
		counter = 0;
		Invoke ("DisableExplosionBool", 1.2f);
		GameObject.FindGameObjectWithTag ("Enemy1").animation.Play ("Daying_on_back");
		
		Destroy (GameObject.FindGameObjectWithTag ("Enemy1"), 1.2f);
		if (EnemyDeathSoundBool == true) {
			EnemiesDeaths ();
			EnemyDeathSoundBool = false;
		
		}
		
		
		score++;
		killed++;
	
		
	}
	
	/// <summary>
	/// Re-arms both the kill gate and the death voice line.
	/// </summary>
	public virtual void EnableSoundBool ()
	{
	
		Dead_Bool = true;
		EnemyDeathSoundBool = true;
	
	}
	
	public virtual void StartSoundAgain ()
	{
		startFireSound = true;
	}
	
	public virtual void EquilizerFunction ()
	{
	
		// Every fifth frame the count moves forward through 1–19, and after 19 it wraps back to 1.
		if (Time.frameCount % 5 == 0) {
		
			if (equilizercount == 19) {
			
			
				equilizercount = 1;
			
			} else {
			
				equilizercount++;
			}
		
		
		}
	
	}
	
	public virtual void delayFunction ()
	{
	
		// Every tenth frame delay flips. With more than 16 rounds it is forced to false first, so
		// it always ends up true.
		if (Time.frameCount % 10 == 0) {
		
			if (Gun.currentRounds > 16)
				delay = false;
			delay = !delay;
		
		}
	
	}
	
	public virtual void LoadResources ()
	{
	
		
		// Resources.Load returns null for a name that is not found under a Resources folder.
		EnemiesDeathSound1 = (AudioClip)Resources.Load ("hit1 enemydown", typeof(AudioClip));
		EnemiesDeathSound2 = (AudioClip)Resources.Load ("hit2 good_shot_commander", typeof(AudioClip));
		EnemiesDeathSound3 = (AudioClip)Resources.Load ("hit3 well_done", typeof(AudioClip));
		EnemiesDeathSound4 = (AudioClip)Resources.Load ("hit4 the_actions_hot_here", typeof(AudioClip));
		EnemiesDeathSound5 = (AudioClip)Resources.Load ("hit5 they_wont_get_away", typeof(AudioClip));
	
	}
	
	public virtual void EnemiesDeaths ()
	{
	
		// The integer Range excludes its upper bound, so the results are 0–4 and each clip has a 1
		// in 5 chance.
		RandomEnemiesDeathSound = UnityEngine.Random.Range (0, 5);
		if (RandomEnemiesDeathSound == 0) {
			audio.PlayOneShot (EnemiesDeathSound1, 1);
		} else if (RandomEnemiesDeathSound == 1) {
			audio.PlayOneShot (EnemiesDeathSound2, 1);
		} else if (RandomEnemiesDeathSound == 2) {
			audio.PlayOneShot (EnemiesDeathSound3, 1);
		} else if (RandomEnemiesDeathSound == 3) {
			audio.PlayOneShot (EnemiesDeathSound4, 1);
		} else {
			audio.PlayOneShot (EnemiesDeathSound5, 1);
		}
	
	}
	
	public virtual void Main ()
	{
	}
}
