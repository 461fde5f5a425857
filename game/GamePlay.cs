/*
 * Runs one level's flow for a Unity scene: pausing, weapon switching, the health bar HUD, and the
 * failed or cleared end screens. Awake loads the dialog textures and sets the ammo flag. Start
 * then resets the per-level counters and the PlayerPrefs keys, and writes 1000 to "PHealth".
 * Update reads touches, Escape and the 'a'/'b' keys, and OnGUI draws whatever the state calls for.
 * The level ends when "PHealth" drops to 0 or CheckDestinationPoints.gameEnd turns true. At that
 * point OnGUI saves scores and totals once, guarded by gameover, onlyonce and once, and then
 * offers a reload, the menu, or a timed move to the next level.
 */
using UnityEngine;
using System;


public class GamePlay : MonoBehaviour
{
    public Texture blood;
    public AudioSource music;
    public static bool gotAmmo;
    private int gunchanger;
    public AudioClip explosionSound;
    public static bool isGameOver=true;
    public static bool isGamePaused;
    /// <summary>
    /// Screen size is read once, when the component is constructed, so every Rect built from SW and
    /// SH uses that size. The weapon buttons in OnGUI read Screen.width and Screen.height on each
    /// call instead.
    /// </summary>
    float SW = Screen.width;
    float SH = Screen.height;
    public Texture Ammo;
    public AudioClip GameOverShout, playerDamage;
    public AudioClip[] hitSounds;
    public bool ShoutStatus;
    public float gameScore;
    public float gameBestScore;
    public static int score;
    public int killedAll;
    public int bestScore;
    public static bool isPause;
    public static bool isHideCrossOver;
    public GUISkin guiSkin;
    Texture clockBG;
    public Texture clockFG;
    Texture gameOverFailedTexture,gameOverClearedTexture;
    Texture gamePause;
    public static bool isSnipper;
    int timeReload;
    public static bool isReadarShow;
    public static bool isTextureFireZoom;
    float clockFGMaxWidth;
    public float playerHealth = 1000;

    private float currentHealth;

    float  btnHealthX, btnHealthY , btnHealthWidth, btnHealthHeight, newBarWidth;
    public static bool levelClearEscPressed;
    public static bool help;
    public FPSController fpsController;
    public FPSInputController fpsInputController;
    public GunHanddle gunHandle;
    GunHanddle gunHanddle;

    public static bool isRedarShowing;
 
    public bool isDeathAds = true;
    public bool pause_Ad;

    public float timeRemaining;
    public float initialTime;

    public float timeConsumed;
    public int timeleft;

    public RadarSystem REnable;
    public CheckDestinationPoints CheckE;
    public Gun GEnable;
    public bool gameover;
    int index;

    public float Sensitivity;
    int guninfo;
    float movePause;
    public int apachiCondition;
    public int jetCondition;
    bool enterStore;
    bool buyRocket;
    bool buyHealth;
    bool warr1, warr2;
    float moveRocket;
    float moveHealth, moveRDia;
    float moveRGHButton;
    float moveLR, moveLG, moveLM, moveLH, movedetails;


    bool ChangingWeapons;
    public GameObject Ak47_Weapon;
    public GameObject Bazoka_Weapon;

    /// <summary>
    /// Shared weapon slot index. Start and the Level7/Level8 wrap in Update reset it to 0, and only
    /// values 0 to 3 trigger a gunHandle.SwitchGun call.
    /// </summary>
    public static int Counter_Weapon;

    /// <summary>
    /// Start resets this shared count to 0, and Update compares it to 10 in Level7 and 15 in Level8
    /// to end the level.
    /// </summary>
    public static int Enemies_Counter;
    private bool onceGun;

    bool GameOverBool;
    public AudioClip Button_Clicked;
    bool EscapeAddBool;
    Texture LoadingTexture, Loader;
    bool boxbool1;
    /// <summary>
    /// Ensures the end-of-game score bonuses and the "LevelClear"/"GameOver" flags are applied once
    /// per scene load, though OnGUI runs the end block many times.
    /// </summary>
    private bool onlyonce = true;
    private float time;
    private int Counter;

    Rect Pause_rect;
    Texture pause_text, game_over_text;

    public GameObject Canvas_GameObject;

    /// <summary>
    /// Ensures each end or menu path adds this run's values to the "Total_" PlayerPrefs keys only
    /// once.
    /// </summary>
    bool once;

    int player_deaths;
    void Awake()
    {

        once = true;
        player_deaths = 0;
        Canvas_GameObject.SetActive(false);
        boxbool1 = false;
        time = 0;
        // Top-right pause area, shared by the GUI button and the touch test in Update. For
        // example, at 1280x720 it spans x 1152 to 1241.6 and y 21.6 to 107.28.
        Pause_rect = new Rect(SW * 0.9f, SH * 0.03f, SW * 0.07f, SH * 0.07f * 1.7f);

        Resources_Load();
       
        // Level1 starts without ammo and every other scene starts with it. The flag is static, so
        // other classes see the same value.
        if (Application.loadedLevelName == "Level1")
        {
            gotAmmo = false;
        }
        else
        {
            gotAmmo = true;
        }

        // Start runs after Awake and sets the volume again from the "SoundOn" key, so the Start
        // value is the one in effect once play begins.
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
              AudioListener.volume = 1.0f;
        }
        else
        {
            AudioListener.volume = 0;
        }

    }
    /// <summary>
    /// Textures are loaded by name from a Resources folder. The pause dialog and the failed dialog
    /// both use the same "Dialog" asset.
    /// </summary>
    void Resources_Load()
    {
        gamePause = Resources.Load("Dialog", typeof(Texture)) as Texture;
        gameOverFailedTexture = Resources.Load("Dialog", typeof(Texture)) as Texture;
        gameOverClearedTexture = Resources.Load("success", typeof(Texture)) as Texture;
        LoadingTexture = Resources.Load("loader", typeof(Texture)) as Texture;
        Loader = Resources.Load("loader_background", typeof(Texture)) as Texture;

        clockBG = Resources.Load("bg_health_bar", typeof(Texture)) as Texture;
        clockFG = Resources.Load("bullets_bar", typeof(Texture)) as Texture;
        pause_text = Resources.Load("pause_text", typeof(Texture)) as Texture;
        game_over_text = Resources.Load("game_over_text", typeof(Texture)) as Texture;

    }
    /// <summary>
    /// Target of the delayed Invoke calls in Update. Setting gameEnd makes OnGUI freeze input and
    /// schedule GameEnd.
    /// </summary>
    void EnableCheckEnd()
    {
        CheckE.gameEnd = true;
    }
    void Update()
    {
        // Touch pausing is only checked while no pause or end screen is up.
        if (!GameOverBool)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                // Touch positions count y from the bottom of the screen and GUI Rects count from
                // the top, so y is flipped. For example, a touch at y 680 on a 720-high screen
                // becomes 40, which is inside Pause_rect.
                Vector2 point = new Vector2(Input.GetTouch(i).position.x, Screen.height - Input.GetTouch(i).position.y);

                if (Pause_rect.Contains(point))
                {
                    // Only the Began phase pauses, so a held finger pauses once. The return skips
                    // the rest of Update for this frame. Time.timeScale is set to 0 later by
                    // DrawPauseDialog, which OnGUI calls once isPause is true.
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        pause_Ad = true;
                        GameOverBool = true;
                        isPause = true;
                        PlayerPrefs.SetString("PauseClicked", "True");
                        fpsController.enabled = false;
                        fpsInputController.enabled = false;
                        gunHandle.enabled = true;
                        isHideCrossOver = true;
                        return;
                    }
                }
            }
        }

        // Escape only toggles pause while health is not negative and the level has not been
        // cleared.
        if (PlayerPrefs.GetFloat("PHealth") >= 0f)
        {
            if (!CheckE.gameEnd)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    isPause = !isPause;
                    if (isPause)
                    {
                        // EscapeAddBool is consumed on each pause and set again on each resume, so
                        // this branch runs once per pause cycle.
                        if (EscapeAddBool)
                        {
                            Debug.Log("The escape ad is ");
                           
                            EscapeAddBool = false;
                        }
                        fpsController.enabled = false;
                        REnable.enabled = false;
                        fpsInputController.enabled = false;
                        // Scaled time stops, so anything driven by Time.deltaTime freezes until
                        // the resume branch sets it back to 1.
                        Time.timeScale = 0;
                        GameOverBool = true;
                        AudioListener.volume = 0;
                        PlayerPrefs.SetString("PauseClicked", "True");

                    }
                    else
                    {
                        REnable.enabled = true;
                        fpsController.enabled = true;
                        fpsInputController.enabled = true;
                        EscapeAddBool = true;

                        
                        // On resume, volume comes from the "SoundOn" setting, not from the state
                        // it had before the pause.
                        if (PlayerPrefs.GetString("SoundOn") == "True")
                        {
                           
                            AudioListener.volume = 1.0f;
                        }
                        else
                        {
                            AudioListener.volume = 0;

                        }
                        PlayerPrefs.SetString("PauseClicked", "False");
                        GameOverBool = false;
                        Time.timeScale = 1;
                    }
                }                
            }
        }
       
        // The condition stays true once reached, so a new 4-second Invoke is queued every frame
        // until the level ends. Each of them only sets the same flag. Invoke uses scaled time, so
        // a pause delays it.
        if (Enemies_Counter >= 10 && Application.loadedLevelName=="Level7")
        {
            Invoke("EnableCheckEnd", 4f);
        }
        if (Enemies_Counter >= 15 && Application.loadedLevelName == "Level8")
        {
            Invoke("EnableCheckEnd", 4f);
        }

        // Weapon changes are blocked while reloading. onceGun marks a pending switch so that the
        // slot block below calls SwitchGun only once per change.
        if (Gun.ReloadBool == false)
        {
            if (Input.GetKeyUp("a"))
            {
                ChangingWeapons = !ChangingWeapons;
                onceGun = true;
                Counter_Weapon++;
            }
        }
        if (Gun.ReloadBool == false)
        {
            if (Input.GetKeyUp("b"))
            {
                ChangingWeapons = !ChangingWeapons;
                onceGun = true;
                // Stepping down stops at slot 0.
                if (Counter_Weapon > 0)
                {
                    Counter_Weapon--;
                }
            }
        }
        // Only Level7 and Level8 wrap past slot 3. For example, slot 3 plus 'a' becomes 4, then 0,
        // then SwitchGun(0). In other scenes the counter can pass 3, and none of the branches
        // below then match.
        if (Counter_Weapon > 3 && Application.loadedLevelName == "Level7")
        {
            Counter_Weapon = 0;
        }
        if (Counter_Weapon > 3 && Application.loadedLevelName == "Level8")
        {
            Counter_Weapon = 0;
        }
        // After each switch, the active Gun is found again, because OnGUI reads GEnable.Zooming
        // and GEnable.Clip from it.
        if (Counter_Weapon == 0)
        {
            if (onceGun)
            {
                gunHandle.SwitchGun(0);

                GEnable = FindObjectOfType(typeof(Gun)) as Gun;

                onceGun = false;
            }
        }
        else if (Counter_Weapon == 1)
        {
            if (onceGun)
            {
                gunHandle.SwitchGun(1);

                GEnable = FindObjectOfType(typeof(Gun)) as Gun;

                onceGun = false;
            }
        }
        else if (Counter_Weapon == 2)
        {
            if (onceGun)
            {
                gunHandle.SwitchGun(2);

                GEnable = FindObjectOfType(typeof(Gun)) as Gun;

                onceGun = false;
            }
        }
        else if (Counter_Weapon == 3)
        {
            if (onceGun)
            {
                gunHandle.SwitchGun(3);

                GEnable = FindObjectOfType(typeof(Gun)) as Gun;

                onceGun = false;
            }
        }

        // Hit flags set on three other classes are consumed here. One random clip plays, since
        // Random.Range with ints excludes the upper bound and so picks an index from 0 to
        // Length-1. The flags are then cleared so the next frame does not replay the sound.
        if (HeliDestroy.heliHitted || CollisionDetectionFireActivation.tankhitted || jetDestroy.jethitted)
        {
            audio.PlayOneShot(hitSounds[UnityEngine.Random.Range(0,hitSounds.Length)]);
            HeliDestroy.heliHitted = CollisionDetectionFireActivation.tankhitted = jetDestroy.jethitted = false;
        }
    }

    /// <summary>
    /// Resets the per-level state. It relies on the inspector links to REnable, fpsController and
    /// fpsInputController, while CheckE and GEnable are looked up at runtime.
    /// </summary>
    void Start()
    {
        EscapeAddBool = true;

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
             
            AudioListener.volume = 1.0f;
        }
        else
        {
            AudioListener.volume = 0;

        }

        GameOverBool = false;
        PlayerPrefs.SetString("PauseClicked", "False");

        Enemies_Counter = 0;
        Counter_Weapon = 0;
        // "PHealth" is the health value the HUD and every end check read. 1000 is a full bar.
        PlayerPrefs.SetFloat("PHealth", 1000);
        ChangingWeapons = true;
        PlayerPrefs.SetInt("Pause", 0);
        PlayerPrefs.SetInt("GameOver", 0);
        PlayerPrefs.SetInt("LevelClear", 0);

        enterStore = false;
        movedetails = 1.1f;
        moveLR = 1.289f;
        moveLG = 1.385f;
        moveLH = 1.48f;
        moveLM = 1.691f;
        moveRocket = -0.2f;
        moveHealth = 1.1f;
        moveRDia = 1;
        moveRGHButton = 1.035f;
        warr1 = false;
        warr2 = false;

        // These lookups replace whatever the inspector assigned to CheckE and GEnable.
        CheckE = FindObjectOfType(typeof(CheckDestinationPoints)) as CheckDestinationPoints;
        GEnable = FindObjectOfType(typeof(Gun)) as Gun;

        StatisticsAll.moneyAll = PlayerPrefs.GetInt("MoneyTotal");
        CheckE.healthCounter = PlayerPrefs.GetInt("HealthPacks");

        // Clears the per-level kill counters stored in PlayerPrefs.
        PlayerPrefs.SetInt("tankc", 0);
        PlayerPrefs.SetInt("apachi", 0);
        PlayerPrefs.SetInt("jetC", 0);
        PlayerPrefs.Save();
        // Arms the one-time save block in OnGUI's end-of-game branch.
        gameover = true;
    
        
        ShoutStatus = true;

        // Stored rocket and health pack counts are capped at 99 on every level start.
        if (PlayerPrefs.GetInt("RocketAmount") > 99)
        {
            PlayerPrefs.SetInt("RocketAmount", 99);
        }
        if (PlayerPrefs.GetInt("HealthPacks") > 99)
        {
            PlayerPrefs.SetInt("HealthPacks", 99);
        }

        if (CheckE.healthCounter > 99)
        {
            CheckE.healthCounter = 99;
        }
        movePause = -0.5f;


        // Countdown deadline measured from Time.time. OnGUI sets it again on its first call while
        // help is true.
        timeRemaining = Time.time + initialTime;
        GEnable = FindObjectOfType(typeof(Gun)) as Gun;

        CheckE.enabled = true;
        REnable.enabled = true;

        Time.timeScale = 1;
        // Makes the first OnGUI call do one-time setup and skip HUD drawing for that call.
        help=true;

        isRedarShowing = false;
        levelClearEscPressed = false;

        score = 0;
        gameScore = 0f;
        playerHealth = 1000.0f;
        currentHealth = 100f;
        btnHealthWidth = SH * 0.5f;
        btnHealthHeight = SH * 0.1f;
        btnHealthX = SW * 0.122f;
        btnHealthY = SH * 0.00f;
        isPause = false;
        // Taken from this same GameObject, separate from the inspector-assigned gunHandle that the
        // rest of the class calls.
        gunHanddle = GetComponent<GunHanddle>();
    }

   
    void ShowAdds()
    {
        isDeathAds = false;
    }
    /// <summary>
    /// Clears the blood overlay flags on two other classes.
    /// </summary>
    void delayIt()
    {

        MarineTroopHitDownRun.isDrawBloodTexture1 = false;
        HeliActivationAttack.isDrawBloodTexture1 = false;
    }

  

    /// <summary>
    /// IMGUI calls this several times a frame, once per event, so the state changes here can repeat
    /// within one frame. The one-time work relies on the help, gameover, onlyonce and once flags.
    /// </summary>
    void OnGUI()
    {
        

            if(!GameOverBool)
            {

                 if(Gun.ReloadBool == false)
                 {
                     // Steps the weapon slot up. It is the same action as the 'a' key in Update.
                     if (GUI.Button(new Rect(Screen.width * 0.04f, Screen.height * 0.21f, Screen.width * 0.05f, Screen.height * 0.07f),"",guiSkin.customStyles[53]))
                      {
                          ChangingWeapons = !ChangingWeapons;
                          onceGun = true;
                          Counter_Weapon++;
                      }
                }
                  if(Gun.ReloadBool == false )
                  {
                      // The step-down button is only drawn when there is a lower slot to go to.
                      if(Counter_Weapon > 0)
                      {
                          if (GUI.Button(new Rect(Screen.width * 0.04f, Screen.height * 0.48f, Screen.width * 0.05f, Screen.height *0.07f), "",guiSkin.customStyles[54]))
                          {
                            ChangingWeapons = !ChangingWeapons;
                            onceGun = true;
                            if (Counter_Weapon > 0)
                            {
                                Counter_Weapon--;
                            }
                          }
                      }                           
                }

               // In Level7 and Level8, an icon for the current slot is drawn with custom styles 49
               // to 52. These buttons do nothing when clicked.
               if(Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level8")
               {
                   if (Counter_Weapon == 0)
                   {
                       if (GUI.Button(new Rect(Screen.width * 0.005f, Screen.height * 0.32f, Screen.width * 0.12f, Screen.height * 0.12f), "", guiSkin.customStyles[49]))
                       {

                       }
                   }
                   if (Counter_Weapon == 1)
                   {

                       if (GUI.Button(new Rect(Screen.width * 0.005f, Screen.height * 0.32f, Screen.width * 0.12f,Screen.height * 0.12f), "", guiSkin.customStyles[50]))
                       {

                       }
                   }
                   if (Counter_Weapon == 2)
                   {
                       if (GUI.Button(new Rect(Screen.width * 0.005f, Screen.height * 0.32f, Screen.width * 0.12f, Screen.height * 0.12f), "", guiSkin.customStyles[51]))
                       {

                       }
                   }
                   if (Counter_Weapon == 3)
                   {
                       if (GUI.Button(new Rect(Screen.width * 0.005f, Screen.height * 0.32f, Screen.width * 0.12f, Screen.height * 0.12f), "", guiSkin.customStyles[52]))
                       {

                       }
                   }
               }
            }
        
       

        // At the end of a level, a zoomed scope is turned off before the end screen.
        if (CheckE.gameEnd || PlayerPrefs.GetFloat("PHealth") <= 0f)
        {
            if (GEnable.Zooming)
            {
                gunHandle.Zoom();
            }
        }
        // While gameEnd holds, GameEnd is scheduled on every OnGUI call. The first call that fires
        // sets "PHealth" to 0.
        if (CheckE.gameEnd)
        {
            Invoke("GameEnd", 4f);
            fpsController.enabled = false;
            gunHandle.enabled = false;
            fpsInputController.enabled = false;
        }

        // One-time setup on the first OnGUI call. After this, the HUD and health bar start
        // drawing.
        if (help)
        {
            help = false;
            
            REnable.enabled = true;
            timeRemaining = Time.time + initialTime;
            timeConsumed = Time.time;

        }

        GUI.skin = guiSkin;

        // Font sizes scale with screen width using integer division. For example, a width of 1280
        // gives 19200/500 = 38.
        guiSkin.customStyles[2].fontSize = (Screen.width * 15) / 500;
        guiSkin.customStyles[3].fontSize = (Screen.width * 14) / 500;
        guiSkin.customStyles[7].fontSize = (Screen.width * 15) / 500;
        guiSkin.customStyles[8].fontSize = (Screen.width * 11) / 500;

        if (!isPause && PlayerPrefs.GetFloat("PHealth") > 0f)
        {
            GUI.depth = 0;

            if (!help)
            {
                DrawGamePlayGUI();
            }
        }

        if (isPause && PlayerPrefs.GetFloat("PHealth") > 0f)
        {
            DrawPauseDialog();
        }

        guiSkin.customStyles[1].fontSize = (Screen.width * 15) / 500;

        // End-of-game block, reached by death or by clearing the level. It runs on every OnGUI
        // call from then on, so it keeps reasserting mute, disabled movement and the GameOverBool
        // lock.
        if (PlayerPrefs.GetFloat("PHealth") <= 0f || CheckE.gameEnd)
        {
            PlayerPrefs.SetString("PauseClicked", "True");
            AudioListener.volume = 0;
            GameOverBool = true;
            REnable.enabled = false;
            CheckE.enabled = false;
            isPause = false;
            MarineTroopHitDownRun.isDrawBloodTexture1 = false;
            HeliActivationAttack.isDrawBloodTexture1 = false;
            fpsController.enabled = false;
            fpsInputController.enabled = false;
            gunHandle.enabled = true;

            if (gameover)
            {
                PlayerPrefs.SetInt("MoneyTotal", StatisticsAll.moneyAll);
                gameover = false;
                // The >= test also rewrites the best score when the two are equal.
                if (score >= PlayerPrefs.GetInt("bestscore"))
                {
                    bestScore = score;
                    PlayerPrefs.SetInt("bestscore", bestScore);
                    PlayerPrefs.Save();
                }

                if (onlyonce)
                {
                    if (CheckE.gameEnd)
                    {
                        PlayerPrefs.SetInt("LevelClear", 1);
                    }
                    else
                    {
                        Debug.Log("gameover");
                        PlayerPrefs.SetInt("GameOver", 1);

                    }
                    // Carries the remaining rockets and health packs into the next load.
                    PlayerPrefs.SetInt("RocketAmount", GEnable.Clip);
                    PlayerPrefs.SetInt("HealthPacks", CheckE.healthCounter);
                    // Example: a cleared level with score 12 and 500 money gives 10000 + 1200 +
                    // 5000 = 16200.
                    if (CheckE.gameEnd)
                    {
                        gameScore += 10000;
                    }
                    gameScore += (score * 100);
                    gameScore += StatisticsAll.moneyAll * 10;
                    onlyonce = false;

                }


                // The best game score is stored as a whole number.
                if (gameScore >= PlayerPrefs.GetFloat("gamebestscore"))
                {
                    gameBestScore = gameScore;
                    gameBestScore = Mathf.FloorToInt(gameBestScore);
                    PlayerPrefs.SetFloat("gamebestscore", gameBestScore);
                    PlayerPrefs.Save();
                }
                // Adds this run's score to the lifetime "killed" total.
                killedAll = PlayerPrefs.GetInt("killed");
                killedAll += score;
                PlayerPrefs.SetInt("killed", killedAll);
                PlayerPrefs.Save();
                gameScore = Mathf.FloorToInt(gameScore);
                // Turns the start timestamp into elapsed whole seconds. For example, a start of
                // 3.2 and a current time of 95.9 give 92.
                timeConsumed = Mathf.FloorToInt(Time.time - timeConsumed);
            }


            // Time.fixedDeltaTime is a fixed setting that timeScale does not change, so this still
            // moves while time is frozen. With the default 0.02, -0.5 becomes -0.435 after one
            // call.
            movePause = Mathf.Lerp(movePause, 0, 6.5f * Time.fixedDeltaTime);

            if (!CheckE.gameEnd)
            {
                if (once)
                {
                    // player_deaths starts at 0 in Awake, so it is 1 here and
                    // "Total_Player_Deaths" grows by 1 per failed run.
                    player_deaths = player_deaths + 1;

                    PlayerPrefs.SetInt("Player_Deaths", player_deaths);

                    PlayerPrefs.SetInt("Total_Player_Deaths", PlayerPrefs.GetInt("Total_Player_Deaths") + PlayerPrefs.GetInt("Player_Deaths"));

                    // Adds this run's "Killed", "Bullets_Counter" and "Timer_Game" values to their
                    // running totals.
                    PlayerPrefs.SetInt("Total_Killed", PlayerPrefs.GetInt("Total_Killed") + PlayerPrefs.GetInt("Killed"));
                    PlayerPrefs.SetInt("Total_Bullets_Counter", PlayerPrefs.GetInt("Total_Bullets_Counter") + PlayerPrefs.GetInt("Bullets_Counter"));
                    PlayerPrefs.SetFloat("Total_Timer", PlayerPrefs.GetFloat("Total_Timer") + PlayerPrefs.GetFloat("Timer_Game"));
                    PlayerPrefs.Save();
                    once = false;
                }
               
                    GUI.DrawTexture(new Rect(SW * 0f, SH * 0f, SW * 1, SH * 1), gameOverFailedTexture);
                    GUI.DrawTexture(new Rect(SW * 0.467f, SH * 0.258f, SW * 0.125f, SH * 0.0665f), game_over_text);

                // Freezes the game behind the failed screen. Both buttons set the scale back to 1
                // before loading.
                Time.timeScale = 0;

                if (GUI.Button(new Rect(SW * 0.25f, SH * 0.465f, SW * 0.11f, SH * 0.13f), "", guiSkin.customStyles[19]))
                {
                    Time.timeScale = 1;
                    Load();
                    // Reloads the current scene by its build index.
                    Application.LoadLevel(Application.loadedLevel);
                    isPause = false;


                }
                if (GUI.Button(new Rect(SW * 0.5f, SH * 0.465f, SW * 0.11f, SH * 0.13f), "", guiSkin.customStyles[18]))
                {
                    Time.timeScale = 1;
                    Load();
                    Application.LoadLevel("menu");
                }
            }
            else
            {

                // Time.deltaTime keeps running here because the clear branch never sets timeScale
                // to 0. It is added in the repaint pass alone, as OnGUI runs several times a frame.
                // After 25 seconds, Level7 unlocks and loads Level8; any other level returns to the
                // menu.
                if (Event.current.type == EventType.Repaint)
                    time = time + Time.deltaTime;

                Canvas_GameObject.SetActive(true);

                // The cleared path adds the same totals as the failed path, but not a death.
                if (once)
                {

                    PlayerPrefs.SetInt("Total_Killed", PlayerPrefs.GetInt("Total_Killed") + PlayerPrefs.GetInt("Killed"));
                    PlayerPrefs.SetInt("Total_Bullets_Counter", PlayerPrefs.GetInt("Total_Bullets_Counter") + PlayerPrefs.GetInt("Bullets_Counter"));
                    PlayerPrefs.SetFloat("Total_Timer", PlayerPrefs.GetFloat("Total_Timer") + PlayerPrefs.GetFloat("Timer_Game"));
                    PlayerPrefs.Save();
                    once = false;
                }

                if (time >= 25f)
                {
                    if (Application.loadedLevelName == "Level7")
                    {
                        PlayerPrefs.SetString("Level8", "True");
                        Application.LoadLevel("Level8");
                    }
                    else
                    {
                        Application.LoadLevel("menu");
                    }
                }
            }
        }
        // The health bar is drawn last, so it sits over what was drawn earlier in this call.
        if (!help)
        {
            DrawHealthBar();
        }
    }
  
    /// <summary>
    /// Draws the bar only while alive, unpaused and not locked. Values above 1000 are not drawn.
    /// </summary>
    void DrawHealthBar()
    {        
        if (!isPause && PlayerPrefs.GetFloat("PHealth") > 0f)
        {
            if (PlayerPrefs.GetFloat("PHealth") <= 1000f && !GameOverBool)
            {
                // The fill width is 13% of the screen times PHealth/1000. For example, 650 health
                // at a width of 1280 gives 108.16 pixels.
                GUI.DrawTexture(new Rect(SW * 0.085f, SH * 0.07f, SW * (0.13f * (PlayerPrefs.GetFloat("PHealth") / 1000.0f)), SH * 0.022f), clockFG);

                GUI.DrawTexture(new Rect(SW * 0.025f, SH * 0.03f, SW * 0.2f, SH * 0.1f), clockBG);

                // Shows health as a number out of 100. For example, 650 gives floor(65.0) = 65.
                GUI.Label(new Rect(SW * 0.045f, SH * 0.05f, SW * 0.13f, SH * 0.13f), "" + Mathf.FloorToInt(PlayerPrefs.GetFloat("PHealth") / 10.0f), guiSkin.customStyles[0]);
            }
        }
    }

    /// <summary>
    /// Called on every OnGUI pass while paused, so mute, the frozen time scale and the prefs writes
    /// below are applied again on each call.
    /// </summary>
    void DrawPauseDialog()
    {
        AudioListener.volume = 0;
        Time.timeScale = 0;
        isGamePaused = true;
        REnable.enabled = false;
        isHideCrossOver = false;
        isReadarShow = true;

        guiSkin.horizontalSliderThumb.fixedWidth = SW * 33f / 1000f;
        guiSkin.horizontalSliderThumb.fixedHeight = SH * 50f / 1000f;

        movePause = Mathf.Lerp(movePause, 0, 5.5f * Time.fixedDeltaTime);

        // While enterStore is false, money, rockets and health packs are written to PlayerPrefs on
        // every call, so they stay current whichever button is pressed.
        if (!enterStore)
        {
            PlayerPrefs.SetInt("MoneyTotal", StatisticsAll.moneyAll);
            PlayerPrefs.SetInt("RocketAmount", GEnable.Clip);
            PlayerPrefs.SetInt("HealthPacks", CheckE.healthCounter);


            GUI.DrawTexture(new Rect(SW * 0f, SH * 0f, SW * 1, SH * 1), gamePause);
            GUI.DrawTexture(new Rect(SW * 0.467f, SH * 0.258f, SW * 0.125f, SH * 0.0665f), pause_text);
            // The resume button undoes each change made by the pause paths and restores the volume
            // from "SoundOn".
            if (GUI.Button(new Rect(SW * 0.71f, SH * 0.465f, SW * 0.11f, SH * 0.13f), "", guiSkin.customStyles[17]))
            {
                PlayerPrefs.SetString("PauseClicked", "False");
                if (PlayerPrefs.GetString("SoundOn") == "True")
                {
                    AudioListener.volume = 1.0f;
                }
                else
                {
                    AudioListener.volume = 0;

                }                
                GameOverBool = false;                
                REnable.enabled = true;
                isGamePaused = false;
                GameOverBool = false;
                CheckE.enabled = true;
                isPause = false;
                Time.timeScale = 1;
                fpsController.enabled = true;
                fpsInputController.enabled = true;
                gunHandle.enabled = true;
                isHideCrossOver = false;
                movePause = -0.5f;
                enterStore = false;
            }
            // Restart unfreezes time, shows the loading spinner, reloads the current scene and
            // saves the rockets and health packs.
            if (GUI.Button(new Rect(SW * 0.465f, SH * 0.455f, SW * 0.12f, SH * 0.15f), "", guiSkin.customStyles[19]))
            {
                Time.timeScale = 1;
                
                isGamePaused = false;
                CheckE.enabled = true;
                movePause = -0.5f;
                Load();
                isPause = false;
                print("Restart");
                isHideCrossOver = false;
                Application.LoadLevel(Application.loadedLevel);
                PlayerPrefs.SetInt("RocketAmount", GEnable.Clip);
                PlayerPrefs.SetInt("HealthPacks", CheckE.healthCounter);
            }

            // The menu button adds the run totals once, saves the carried-over items, unfreezes
            // time and loads the "menu" scene.
            if (GUI.Button(new Rect(SW * 0.23f, SH * 0.455f, SW * 0.092f, SH * 0.13f), "", guiSkin.customStyles[18]))
            {
                if (once)
                {

                    PlayerPrefs.SetInt("Total_Killed", PlayerPrefs.GetInt("Total_Killed") + PlayerPrefs.GetInt("Killed"));
                    PlayerPrefs.SetInt("Total_Bullets_Counter", PlayerPrefs.GetInt("Total_Bullets_Counter") + PlayerPrefs.GetInt("Bullets_Counter"));
                    PlayerPrefs.SetFloat("Total_Timer", PlayerPrefs.GetFloat("Total_Timer") + PlayerPrefs.GetFloat("Timer_Game"));
                    PlayerPrefs.Save();
                    once = false;
                }
                PlayerPrefs.SetInt("RocketAmount", GEnable.Clip);
                PlayerPrefs.SetInt("HealthPacks", CheckE.healthCounter);
                movePause = -0.5f;
                isPause = false;
                Time.timeScale = 1;
                isRedarShowing = false;
                isGamePaused = false;              
                Load();
                isHideCrossOver = false;
                Application.LoadLevel("menu");
            }
        }
        // The best score is also checked while paused, so a pause then quit still keeps it.
        if (score >= PlayerPrefs.GetInt("bestscore"))
        {
            bestScore = score;
            PlayerPrefs.SetInt("bestscore", bestScore);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// This on-screen pause does the same as the touch path in Update. The dialog itself appears on
    /// a later OnGUI call, once isPause is set.
    /// </summary>
    void DrawGamePlayGUI()
    {
        if (!GameOverBool)
        {
            if (GUI.Button(Pause_rect, "", guiSkin.customStyles[31]))
            {
                pause_Ad = true;
                GameOverBool = true;
                isPause = true;
                PlayerPrefs.SetString("PauseClicked", "True");
                fpsController.enabled = false;
                fpsInputController.enabled = false;
                gunHandle.enabled = true;
                isHideCrossOver = true;

            }
        }
    }

    /// <summary>
    /// Invoke target. Setting "PHealth" to 0 is what moves OnGUI into its end-of-game block, and
    /// gameEnd being true makes it take the cleared branch.
    /// </summary>
    void GameEnd()
    {
        PlayerPrefs.SetFloat("PHealth", 0f);
    }
    /// <summary>
    /// Forces the failed ending, unless the level is already cleared.
    /// </summary>
    void GameOverSho()
    {
        if (!CheckE.gameEnd)
        {
            PlayerPrefs.SetFloat("PHealth", 0f);
        }
        
    }

    /// <summary>
    /// Shows the large Android loading spinner while the next scene loads.
    /// </summary>
    void Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }
}
