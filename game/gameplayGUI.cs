/*
 * Runs a level's play flow: an intro countdown with a skip button, a soldier drop once another
 * script sets the "Destruction_Heli" flag, timed camera swaps, and then the player, HUD and radar.
 * OnGUI draws the level-clear loading step, the game-over screen and the pause screen. State is
 * shared with other scripts through PlayerPrefs keys and through static fields on FireButton and
 * on this class. Start must reset that state, because statics and PlayerPrefs outlive a scene
 * reload. Kill, bullet and time stats are added to running totals through a one-shot guard.
 */
using UnityEngine;
using UnityScript;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class gameplayGUI : MonoBehaviour
{
	/// <summary>
	/// Screen size is read once, in the constructor, and every GUI rect scales from it.
	/// </summary>
	private float SW;
	private float SH;
	public GUISkin myskin;
	private bool escape;
	private bool level2;
	private bool gamecomplete;
	private bool levelcomplete;
	private int adcount;
	private int pauseadcount;
	private int gameoveradcount;
	private int nextleveladcount;
	public GameObject AnimationCamera;
	public GameObject Radar;
	public GameObject FireButtongameobject;
	public GameObject soldiertargethud;
	public GameObject startapache;
	public GameObject Player;
	public GameObject Soldier;
	public GameObject Parachute;
	private Texture CompleteTexture;
	private Texture PauseTexture;
	private Texture GameOverTexture;
	public GameObject Enemies;
	private Texture LoadingTexture;
	private Texture Loader;
	private Texture box;
	private int Counter;
	[System.NonSerialized]
	private static int rotationAngle;
	[System.NonSerialized]
	private static int rotationAngle2;
	private bool boxbool1;
	private bool boxbool2;
	private float time;
	public GameObject helisound;
	public bool JoyStickBool;
	public bool gameoverbool;
	public bool levelclearbool;
	public bool pausebool1;
	[System.NonSerialized]
	public static bool restart_bool;
	private bool Death_Bool;
	[System.NonSerialized]
	public static float timer_game;
	/// <summary>
	/// Makes the totals grow exactly once per scene, whichever comes first: level clear, death or
	/// quitting to the menu.
	/// </summary>
	private bool once;
	public PlayerRelativeControl Player_relative;
	private bool radar_bool;
	/// <summary>
	/// Intro countdown: 10 s in Level1 and 0 elsewhere, so other levels end their intro on the
	/// first Update.
	/// </summary>
	private float timer_animation;
	/// <summary>
	/// Makes the soldier-drop sequence trigger only once.
	/// </summary>
	private bool parachute_bool;
	public GameObject Bullet_Camera;
	public GameObject Bazoka_Camera;
	public GameObject Apache_Camera;
	public GameObject Bullet_Hit_Sound;
	public GameObject Bullet_Mov_Sound;
	public GameObject Damage_Heli;
	private bool Disable_Bazoka;
	private Rect Skip_Rect;
	public GameObject Loading_canvas;
	private Texture pause_text;
	private Texture game_over_text;

	[System.NonSerialized]
	public static bool gameplaygui = true;
	
	public gameplayGUI()
	{
		SW = Screen.width;
		SH = Screen.height;
	}
	
	/// <summary>
	/// Resets shared flags, statics and time scale. Restarting from the pause screen reloads the
	/// scene with Time.timeScale still 0, so this reset matters.
	/// </summary>
	public virtual void Start()
	{
		Loading_canvas.SetActive(false);
		once = true;
		// The skip button, drawn in OnGUI. Update tests touches against it in GUI coordinates, so
		// touch Y is flipped there.
		Skip_Rect = new Rect(SW * 0.05f, SH * 0.8f, SW * 0.1f, SH * 0.13f);
		Disable_Bazoka = true;
		Damage_Heli.SetActive(false);
		if (Application.loadedLevelName == "Level1")
		{
			timer_animation = 10;
		}
		else
		{
			timer_animation = 0;
		}
		Bullet_Hit_Sound.SetActive(false);
		Bullet_Mov_Sound.SetActive(true);
		Bullet_Camera.SetActive(false);
		Bazoka_Camera.SetActive(true);
		Apache_Camera.SetActive(false);
		Soldier.SetActive(false);
		parachute_bool = true;
		PlayerPrefs.SetString("GAMEOVER", "FALSE");
		Player_relative.enabled = true;
		Death_Bool = true;
		radar_bool = false;
		Parachute.SetActive(false);
		PlayerPrefs.SetString("Destruction_Heli", "False");
		timer_game = 0;
		FireButton.Pause = false;
		gameoverbool = true;
		levelclearbool = true;
		pausebool1 = true;
		helisound.SetActive(false);
		JoyStickBool = false;
		helisound.SetActive(false);
		PlayerPrefs.SetString("PausePressed", "False");
		PlayerPrefs.SetString("GAMECOMPLETE", "FALSE");
		PlayerPrefs.SetString("Availabel_Zoom", "False");
		// In Level1 the player stays hidden until DeactivateCameraAnimation runs after the intro.
		if (Application.loadedLevelName == "Level1")
		{
			Player.SetActive(false);
		}
		else
		{
			Player.SetActive(true);
		}
		startapache.SetActive(true);
		soldiertargethud.SetActive(false);
		Radar.SetActive(false);
		FireButtongameobject.SetActive(false);
		// Only the exact string "True" turns sound on; any other value mutes it.
		if (PlayerPrefs.GetString("MusicOn") == "True")
		{
			AudioListener.volume = 1f;
		}
		else
		{
			AudioListener.volume = 0f;
		}
		time = 0;
		// Update and OnGUI treat health at or below zero as death.
		FireButton.MAX_HEALTH = 1000;
		Time.timeScale = 1f;
		rotationAngle = 0;
		rotationAngle2 = 0;
		boxbool1 = false;
		boxbool2 = false;
		LoadResources();
		adcount = 1;
		pauseadcount = 1;
		gameoveradcount = 1;
		nextleveladcount = 1;
		PlayerPrefs.SetInt("Pause", 0);
		PlayerPrefs.SetInt("GameOver", 0);
		PlayerPrefs.SetInt("LevelClear", 0);
		levelcomplete = false;
		gamecomplete = false;
		PlayerPrefs.SetInt("GamePlayGuiFlag", 1);
		escape = false;
		gameplaygui = true;
	}
	
	/// <summary>
	/// Invoked 1.5 s after the first Update. Once the intro is over, DeactivateCameraAnimation
	/// turns Bullet_Camera off again each frame.
	/// </summary>
	public virtual void Disable_Bazoka_Camera()
	{
		Bullet_Camera.SetActive(true);
		Bazoka_Camera.SetActive(false);
	}
	
	public virtual void Enable_Apache_Camera()
	{
		Bullet_Camera.SetActive(false);
		Apache_Camera.SetActive(true);
	}
	
	public virtual void Update()
	{
		timer_animation -= Time.deltaTime;
		if (timer_animation > 0)
		{
			int i = 0;
			while (i < Input.touchCount)
			{
				if (Skip_Rect.Contains(new Vector2(Input.GetTouch(i).position.x, Screen.height - Input.GetTouch(i).position.y)))
				{
					if (Input.GetTouch(i).phase == TouchPhase.Began)
					{
						timer_animation = 0;
					}
				}
				i++;
			}
		}
		if (Disable_Bazoka)
		{
			// Scheduled once: a first frame at t switches cameras at t + 1.5 s.
			Invoke("Disable_Bazoka_Camera", 1.5f);
			Disable_Bazoka = false;
		}
		// Another script sets "Destruction_Heli" to "True", and Start resets it to "False".
		if (parachute_bool && PlayerPrefs.GetString("Destruction_Heli") == "True")
		{
			ActivateApache();
			parachute_bool = false;
			Bullet_Hit_Sound.SetActive(true);
			Bullet_Mov_Sound.SetActive(false);
			Invoke("Enable_Apache_Camera", 1f);
		}
		// Runs every frame once the intro ends, so the player, HUD and fire button are re-enabled
		// repeatedly until the loading screen of a cleared level shows.
		if (timer_animation <= 0 && !Loading_canvas.activeSelf)
		{
			DeactivateCameraAnimation();
		}
		// radar_bool turns true only in DeactivateCameraAnimation, so the radar stays hidden
		// through the intro.
		if (radar_bool)
		{
			if (!FireButton.zoom_bool && FireButton.MAX_HEALTH > 0 && !escape && !FireButton.Pause && FireButton.pausebool)
			{
				Radar.SetActive(true);
			}
			else
			{
				Radar.SetActive(false);
			}
		}
		// A pause also sets timeScale to 0, so deltaTime adds nothing then. For example, 60 frames
		// of 0.016 s add about 0.96 s.
		if (FireButton.MAX_HEALTH > 0 && !escape && !FireButton.Pause)
		{
			timer_game = Time.deltaTime + timer_game;
		}
		// Escape opens the pause overlay only during normal play: no game over, level end,
		// objective screen or zoom.
		if (!FireButton.gameover && !FireButton.levelbool && !FireButton.Objective_Bool && PlayerPrefs.GetString("GAMEOVER") == "FALSE" && !FireButton.zoom_bool && Input.GetKey(KeyCode.Escape))
		{
			escape = true;
			FireButton.pausebool = false;
		}
	}
	
	/// <summary>
	/// Unity calls OnGUI several times per frame, once per GUI event, so one-shot work here relies
	/// on the boolean guards.
	/// </summary>
	public virtual void OnGUI()
	{
		if (timer_animation > 0)
		{
			if (GUI.Button(Skip_Rect, string.Empty, myskin.customStyles[37]))
			{
				timer_animation = 0;
			}
		}
		// Level1 counts as cleared when no CapsuleCollider is left under Enemies and
		// FireButton.levelbool is set. The block then repeats every GUI call until the next scene
		// loads.
		if (Application.loadedLevelName == "Level1" && Enemies.GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && FireButton.levelbool)
		{
			FireButton.pausebool = false;
			FireButtongameobject.SetActive(false);
			Loading_canvas.SetActive(true);
			PlayerPrefs.SetString("Level2", "True");
			// Each count is stored and then added to its total. For example, Total_Killed 12 plus
			// killed 5 becomes 17.
			if (once)
			{
				PlayerPrefs.SetInt("Killed", FireButton.killed);
				PlayerPrefs.SetInt("Total_Killed", PlayerPrefs.GetInt("Total_Killed") + PlayerPrefs.GetInt("Killed"));
				PlayerPrefs.SetInt("Bullets_Counter", FireButton.Bullets_Counter);
				PlayerPrefs.SetInt("Total_Bullets_Counter", PlayerPrefs.GetInt("Total_Bullets_Counter") + PlayerPrefs.GetInt("Bullets_Counter"));
				PlayerPrefs.SetFloat("Timer_Game", timer_game);
				PlayerPrefs.SetFloat("Total_Timer", PlayerPrefs.GetFloat("Total_Timer") + PlayerPrefs.GetFloat("Timer_Game"));
				PlayerPrefs.Save();
				once = false;
			}
			restart_bool = true;
			if (levelclearbool)
			{
				PlayerPrefs.SetInt("LevelClear", 1);
				levelclearbool = false;
			}
			Radar.SetActive(false);
			// OnGUI runs several times per frame, so time is added in the repaint pass alone.
			if (Event.current.type == EventType.Repaint)
				time += Time.deltaTime;
			// The loading canvas stays up for about 25 s of repaint time, and then Level2 loads.
			if (time >= 25)
			{
				Application.LoadLevel("Level2");
			}
		}
		// This is the same clear flow as Level1, but it unlocks and loads Level3.
		if (Application.loadedLevelName == "Level2" && Enemies.GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && FireButton.levelbool)
		{
			FireButton.pausebool = false;
			FireButtongameobject.SetActive(false);
			Loading_canvas.SetActive(true);
			PlayerPrefs.SetString("Level3", "True");
			if (once)
			{
				PlayerPrefs.SetInt("Killed", FireButton.killed);
				PlayerPrefs.SetInt("Total_Killed", PlayerPrefs.GetInt("Total_Killed") + PlayerPrefs.GetInt("Killed"));
				PlayerPrefs.SetInt("Bullets_Counter", FireButton.Bullets_Counter);
				PlayerPrefs.SetInt("Total_Bullets_Counter", PlayerPrefs.GetInt("Total_Bullets_Counter") + PlayerPrefs.GetInt("Bullets_Counter"));
				PlayerPrefs.SetFloat("Timer_Game", timer_game);
				PlayerPrefs.SetFloat("Total_Timer", PlayerPrefs.GetFloat("Total_Timer") + PlayerPrefs.GetFloat("Timer_Game"));
				PlayerPrefs.Save();
				once = false;
			}
			restart_bool = true;
			if (levelclearbool)
			{
				PlayerPrefs.SetInt("LevelClear", 1);
				levelclearbool = false;
			}
			Radar.SetActive(false);
			if (Event.current.type == EventType.Repaint)
				time += Time.deltaTime;
			if (time >= 25)
			{
				Application.LoadLevel("Level3");
			}
		}
		// Draws the box texture centred on the pivot (0.85·SW, 0.05·SW): the rect starts 0.01·SW
		// before the pivot and is 0.02·SW wide. It also turns on a second copy that
		// counter-rotates twice as fast.
		if (boxbool1)
		{
			GUI.BeginGroup(new Rect(0f, 0f, Screen.width, Screen.height));
			rotationAngle += 5;
			GUIUtility.RotateAroundPivot(rotationAngle, new Vector2(Screen.width * 0.85f, Screen.width * 0.05f));
			GUI.DrawTexture(new Rect(SW * 0.85f - SW * 0.01f, SW * 0.05f - SW * 0.01f, SW * 0.02f, SW * 0.02f), box);
			GUI.EndGroup();
			boxbool2 = true;
		}
		if (boxbool2)
		{
			GUI.BeginGroup(new Rect(0f, 0f, Screen.width, Screen.height));
			rotationAngle2 += 10;
			GUIUtility.RotateAroundPivot(-rotationAngle2, new Vector2(Screen.width * 0.85f, Screen.width * 0.05f));
			GUI.DrawTexture(new Rect(SW * 0.85f - SW * 0.01f, SW * 0.05f - SW * 0.01f, SW * 0.02f, SW * 0.02f), box);
			GUI.EndGroup();
		}
		// On death, the overlay is redrawn every pass, with buttons that return to the menu or
		// reload the current level.
		if (FireButton.MAX_HEALTH <= 0)
		{
			Player_relative.enabled = false;
			Radar.SetActive(false);
			if (once)
			{
				PlayerPrefs.SetInt("Killed", FireButton.killed);
				PlayerPrefs.SetInt("Total_Killed", PlayerPrefs.GetInt("Total_Killed") + PlayerPrefs.GetInt("Killed"));
				PlayerPrefs.SetInt("Bullets_Counter", FireButton.Bullets_Counter);
				PlayerPrefs.SetInt("Total_Bullets_Counter", PlayerPrefs.GetInt("Total_Bullets_Counter") + PlayerPrefs.GetInt("Bullets_Counter"));
				PlayerPrefs.SetFloat("Timer_Game", timer_game);
				PlayerPrefs.SetFloat("Total_Timer", PlayerPrefs.GetFloat("Total_Timer") + PlayerPrefs.GetFloat("Timer_Game"));
				PlayerPrefs.Save();
				once = false;
			}
			if (gameoverbool)
			{
				PlayerPrefs.SetInt("GameOver", 1);
				gameoverbool = false;
			}
			FireButton.pausebool = false;
			GUI.DrawTexture(new Rect(SW * 0f, SH * 0f, SW * 1f, SH * 1f), GameOverTexture);
			GUI.DrawTexture(new Rect(SW * 0.467f, SH * 0.258f, SW * 0.125f, SH * 0.0665f), game_over_text);
			// The reloaded scene's Start restores the volume from "MusicOn".
			AudioListener.volume = 0f;
			gameplaygui = false;
			PlayerPrefs.SetInt("GamePlayGuiFlag", 0);
			if (GUI.Button(new Rect(SW * 0.5f, SH * 0.455f, SW * 0.12f, SH * 0.15f), string.Empty, myskin.customStyles[18]))
			{
				Application.LoadLevel("menu");
			}
			if (GUI.Button(new Rect(SW * 0.25f, SH * 0.455f, SW * 0.12f, SH * 0.15f), string.Empty, myskin.customStyles[19]))
			{
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		// The pause screen opens either from Escape in Update or from FireButton.Pause being set
		// elsewhere.
		if (escape || FireButton.Pause)
		{
			PlayerPrefs.SetString("PausePressed", "True");
			if (pausebool1)
			{
				PlayerPrefs.SetInt("Pause", 1);
				pausebool1 = false;
			}
			// A zero time scale also freezes the pending Invoke timers, because they run on scaled
			// time.
			Time.timeScale = 0f;
			AudioListener.volume = 0f;
			gameplaygui = false;
			PlayerPrefs.SetInt("GamePlayGuiFlag", 0);
			GUI.DrawTexture(new Rect(SW * 0f, SH * 0f, SW * 1f, SH * 1f), PauseTexture);
			GUI.DrawTexture(new Rect(SW * 0.467f, SH * 0.258f, SW * 0.125f, SH * 0.0665f), pause_text);
			// Resume undoes every pause flag. Resetting pausebool1 means the next pause writes
			// "Pause" = 1 again.
			if (GUI.Button(new Rect(SW * 0.71f, SH * 0.465f, SW * 0.11f, SH * 0.13f), string.Empty, myskin.customStyles[17]))
			{
				FireButton.pausebool = true;
				pausebool1 = true;
				PlayerPrefs.SetString("PausePressed", "False");
				FireButton.Pause = false;
				escape = false;
				gameplaygui = true;
				PlayerPrefs.SetInt("GamePlayGuiFlag", 1);
				Time.timeScale = 1f;
			}
			if (GUI.Button(new Rect(SW * 0.23f, SH * 0.455f, SW * 0.092f, SH * 0.13f), string.Empty, myskin.customStyles[18]))
			{
				// Time scale persists across scene loads, so it is restored before the menu loads.
				Time.timeScale = 1;
				if (once)
				{
					PlayerPrefs.SetInt("Killed", FireButton.killed);
					PlayerPrefs.SetInt("Total_Killed", PlayerPrefs.GetInt("Total_Killed") + PlayerPrefs.GetInt("Killed"));
					PlayerPrefs.SetInt("Bullets_Counter", FireButton.Bullets_Counter);
					PlayerPrefs.SetInt("Total_Bullets_Counter", PlayerPrefs.GetInt("Total_Bullets_Counter") + PlayerPrefs.GetInt("Bullets_Counter"));
					PlayerPrefs.SetFloat("Timer_Game", timer_game);
					PlayerPrefs.SetFloat("Total_Timer", PlayerPrefs.GetFloat("Total_Timer") + PlayerPrefs.GetFloat("Timer_Game"));
					PlayerPrefs.Save();
					once = false;
				}
				Application.LoadLevel("menu");
			}
			if (GUI.Button(new Rect(SW * 0.465f, SH * 0.455f, SW * 0.12f, SH * 0.15f), string.Empty, myskin.customStyles[19]))
			{
				// Time scale is left at 0 here, and the reloaded scene's Start puts it back to 1.
				restart_bool = true;
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
	
	public virtual void GameComplete()
	{
		gamecomplete = true;
	}
	
	public virtual void LevelComplete()
	{
		levelcomplete = true;
	}
	
	/// <summary>
	/// Called every frame once the intro ends, so each line must be safe to repeat.
	/// </summary>
	public virtual void DeactivateCameraAnimation()
	{
		Damage_Heli.SetActive(true);
		startapache.SetActive(false);
		JoyStickBool = true;
		radar_bool = true;
		Player.SetActive(true);
		Bullet_Camera.SetActive(false);
		PlayerPrefs.SetString("Availabel_Zoom", "True");
		soldiertargethud.SetActive(true);
		FireButtongameobject.SetActive(true);
	}
	
	/// <summary>
	/// The soldier starts with drag 6. ActivateParachute raises it to 10 after 1.5 s, slowing the
	/// fall, and starts the jump animation at 1.4× speed.
	/// </summary>
	public virtual void ActivateApache()
	{
		Soldier.SetActive(true);
		Soldier.rigidbody.drag = 6f;
		Invoke("ActivateParachute", 1.5f);
	}
	
	public virtual void DeactivateApache()
	{
		startapache.SetActive(false);
	}
	
	public virtual void ActivateParachute()
	{
		Soldier.rigidbody.drag = 10f;
		Soldier.animation.Play("RunJump");
		Soldier.animation["RunJump"].speed = 1.4f;
		Parachute.SetActive(true);
	}
	
	/// <summary>
	/// The paths are relative to a Resources folder. The pause and game-over screens share the
	/// "Dialog" texture.
	/// </summary>
	public virtual void LoadResources()
	{
		CompleteTexture = (Texture)Resources.Load("success", typeof(Texture));
		PauseTexture = (Texture)Resources.Load("Dialog", typeof(Texture));
		GameOverTexture = (Texture)Resources.Load("Dialog", typeof(Texture));
		LoadingTexture = (Texture)Resources.Load("loader", typeof(Texture));
		Loader = (Texture)Resources.Load("loader_background", typeof(Texture));
		box = (Texture)Resources.Load("box", typeof(Texture));
		pause_text = (Texture)Resources.Load("pause_text", typeof(Texture));
		game_over_text = (Texture)Resources.Load("game_over_text", typeof(Texture));
	}
	
	/// <summary>
	/// Shows the large platform activity indicator and then finishes after a single zero-length
	/// wait.
	/// </summary>
	public virtual System.Collections.IEnumerator Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
	}


}
