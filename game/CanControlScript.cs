/*
 * Drives a four-wheeled vehicle from on-screen buttons, mouse clicks and touches, and draws the
 * HUD, a rotatable steering wheel and the pause and game-over dialogs. Awake loads textures and
 * sounds from Resources and finds the button GUITextures under Buttons. Start then resets the
 * per-run PlayerPrefs keys and lays out the steering wheel. Each Update turns input into motor
 * torque, brake torque and steer angle on the four WheelColliders, spins the wheel meshes and runs
 * the steering wheel's grab, drag and auto-centre logic. OnCollisionEnter lowers health, and OnGUI
 * draws the screens and reacts to their buttons. State passes between these methods and other
 * scripts through PlayerPrefs keys such as "StartButton", "PlayerHealth" and "LevelComplete",
 * through the static GameOver and LevelCompleted flags, and through FireScript.paused.
 */
using UnityEngine;

public class CanControlScript : MonoBehaviour {
    /// <summary>
    /// Screen size is read once, when the field is initialised, and sets the layout of the pause
    /// and game-over dialogs in OnGUI. The HUD and steering wheel read Screen.width and
    /// Screen.height live instead.
    /// </summary>
    float SH = Screen.height;
    float SW = Screen.width;
    private bool levelClear = false;
    public GUISkin skin;
    public AudioClip CarCrash;
    public AudioClip blastSFX;
    public int Crashes;
    public GameObject firePlace;
    public GameObject blastEff;
    public GameObject alarm;
    public WheelCollider FL;
    public WheelCollider FR;
    public WheelCollider RL;
    public WheelCollider RR;
    public GameObject Nav1;
    public float GoalTimer;

    public Transform FL_Transform;
    public Transform FR_Transform;
    public Transform RL_Transform;
    public Transform RR_Transform;
    public float steerAngle;
    /// <summary>
    /// Start sets this to 75. The accelerator gives motor torque only while CurrentSpeed is at or
    /// below it, in the same units as CurrentSpeed.
    /// </summary>
    float TopSpeed;
    /// <summary>
    /// The reverse button applies negative motor torque only while CurrentSpeed is above this
    /// value. At or below it, motor torque is set to zero.
    /// </summary>
    public float ReverseTopSpeed;
    /// <summary>
    /// Update recalculates this each frame from the front-left wheel's rpm and makes it
    /// non-negative at the top of the next Update.
    /// </summary>
    public float CurrentSpeed;
    GUITexture AccTexture;
    GUITexture BrakeTexture;
    GUITexture ReverseT;
    GUITexture PauseT;
    public bool Reverse;
    AudioClip click;
    AudioClip back;
    public float SteerWheelSize;
    public Texture2D steeringWheelTexture;
    /// <summary>
    /// Rotation of the on-screen wheel in degrees, clamped to plus or minus SteerMaxAngle. Update
    /// divides it by 20 to get the front wheels' steer angle.
    /// </summary>
    float SteerWheelAngle;
    /// <summary>
    /// With the default of 500, full lock on the on-screen wheel gives 500 / 20 = 25 degrees of
    /// steer on the front wheels.
    /// </summary>
    public float SteerMaxAngle = 500;
    /// <summary>
    /// OnGUI adds this offset to the rect centre to get the point the wheel texture rotates around.
    /// </summary>
    public Vector2 steeringWheelPivotPos = Vector2.zero;

    public bool WheelTouched;
    /// <summary>
    /// SteerWheelRect is in GUI coordinates, where y grows downward. SteerWheelCenter is in screen
    /// coordinates, where y grows upward, so it can be compared directly with touch and mouse
    /// positions.
    /// </summary>
    Rect SteerWheelRect;
    Vector2 SteerWheelCenter;
    /// <summary>
    /// The angle from straight up to the finger on the previous frame. The wheel turns by the
    /// difference between this and the current angle.
    /// </summary>
    float SteerWheelTempAngle;
    Vector2 touchPos;
    /// <summary>
    /// The fingerId of the touch that grabbed the wheel, or -1 before any touch has. A mouse grab
    /// leaves it unchanged.
    /// </summary>
    int touchId = -1;

    /// <summary>
    /// Degrees per second at which the released wheel returns to centre. Start overwrites the
    /// inspector value with 400.
    /// </summary>
    public float WheelBackSpeed = 200;
    /// <summary>
    /// A static flag, so its value lasts across scene loads. Start does not clear it; the game-over
    /// dialog's buttons set it back to false before loading a scene.
    /// </summary>
    public static bool GameOver;
    public GameObject Buttons;
    public bool pessengerDone=false;

    public int Stops=1;

    bool GamePaused=false;

    Texture GPBG;
    Texture LCBG;
    Texture GOBG;

    Texture game_over_text;

    public bool DisableButtons;
    public static bool started;
    public GameObject Navigator;

    Texture PauseText;
    Texture GameOverText;
    Texture LevelClearText;

    Texture Background_Bar;
    Texture Collision_Bar;
    public GameObject Smoke;
    public GameObject SmokePoint;
    GameObject SmokeClone;

    /// <summary>
    /// These are one-shot latches. They make OnGUI write the "Pause" and "GameOver" prefs once each
    /// time that state is entered, not on every GUI call.
    /// </summary>
    bool PauseBool;
    bool GameOverBool;
    bool LevelClearBool;

    Texture SpeedMeter_Texture;

    public GameObject Player_Jeeb;
    public GameObject Explosion_Prefab;
    GameObject Explosion_Clone;
    public GameObject point1;
    public GameObject point2;
    public GameObject point3;
    public GameObject point4;

    bool Loading_Bool;
    Texture Background_Loading;
    Texture Loading;
    Texture LoadingTexture;
    Texture Loader;

    /// <summary>
    /// Resets the per-run state. A restart or a menu button reloads the scene, so Start runs again
    /// and re-arms the once latch and the counters.
    /// </summary>
    void Start (){
        player_deaths = 0;
        once = true;
        boxbool1=false;
        Canvas_gameobject.SetActive(false);
        Timer_game = 0;
        time = 0;
        Loading_Bool = false;
        PauseBool = true;
        GameOverBool = true;
        LevelClearBool = true;

        AudioListener.volume=1;

        // Health starts at 100, and OnCollisionEnter takes 25 per hit, so the fourth qualifying
        // hit brings it to 0.
        PlayerPrefs.SetInt("PlayerHealth",100);
        PlayerPrefs.SetInt("GameOver",0);
        PlayerPrefs.SetInt("Pause",0);
        PlayerPrefs.SetInt("LevelClear",0);

        Navigator.SetActive(false);
        WheelBackSpeed=400;
        TopSpeed=75f;
        DisableButtons=false;
        started=false;
        Crashes=0;
        levelClear = false;

        Time.timeScale=1f;
        DisableButtons=false;
        rigidbody.centerOfMass=new Vector3(0.0f,0.5f,0.0f);

        // LevelsPlayed counts every scene start, so a restart through LoadLevel counts as another
        // level played.
        PlayerPrefs.SetInt("LevelsPlayed",PlayerPrefs.GetInt("LevelsPlayed")+1);

        WheelTouched = false;
        // For example, on a 1920x1080 screen the rect is x 38.4, y 594, width and height 480. Its
        // centre in screen coordinates is (278.4, 1080 - 594 - 240 = 246).
        SteerWheelRect = new Rect(Screen.width * 0.02f, Screen.height * 0.55f, Screen.width * 0.25f, Screen.width * 0.25f);
        SteerWheelCenter = new Vector2(SteerWheelRect.x + SteerWheelRect.width * 0.5f, Screen.height - SteerWheelRect.y - SteerWheelRect.height * 0.5f);
        SteerWheelAngle = 0;
        // Only the exact string "True" turns the listener on. Any other stored value mutes it.
        if(PlayerPrefs.GetString("MusicOn")=="True")
        {
            AudioListener.volume=1;
        }
        else
        {
            AudioListener.volume=0;
        }
        // Integer arithmetic: 1920 * 15 / 1000 = 28 (the 28.8 is truncated), so the label font is
        // about 1.5 percent of the screen width.
        skin.label.fontSize = Screen.width * 15/1000;
    }




    /// <summary>
    /// Runs before Start and before the first Update, so the button textures are already found when
    /// Update first hit-tests them. The child names must match the objects under Buttons exactly.
    /// </summary>
    void Awake (){
        // Update sets the engine AudioSource volume to 1 only when both SoundBool and MusicOn are
        // "True". Setting SoundBool to "False" here keeps the engine silent until something else
        // sets it.
        PlayerPrefs.SetString("SoundBool","False");
        Buttons.SetActive(false);

        SpeedMeter_Texture = LCBG = Resources.Load("speed", typeof(Texture)) as Texture;

        AccTexture= Buttons.transform.FindChild("Acc").GetComponent<GUITexture>();
        ReverseT= Buttons.transform.FindChild("Reverse").GetComponent<GUITexture>();
        BrakeTexture= Buttons.transform.FindChild("Brake").GetComponent<GUITexture>();
        PauseT= Buttons.transform.FindChild("Pause").GetComponent<GUITexture>();
        Jeep_texture = Resources.Load("Jeep", typeof(Texture)) as Texture;
        GPBG=Resources.Load("Dialog", typeof(Texture)) as Texture;
        GOBG=Resources.Load("Dialog", typeof(Texture)) as Texture;
        pause_text = Resources.Load("pause_text", typeof(Texture)) as Texture;
        game_over_text = Resources.Load("game_over_text", typeof(Texture)) as Texture;

        Background_Loading = Resources.Load ("tap_continue_background", typeof (Texture)) as Texture;
        Loading = Resources.Load ("Loading", typeof (Texture)) as Texture;
        Background_Bar = Resources.Load ("Bullets_Bg_Bar", typeof (Texture)) as Texture;
        Collision_Bar = Resources.Load ("fg_health_bar", typeof (Texture)) as Texture;
        click = Resources.Load ("Sounds/Click", typeof (AudioClip)) as AudioClip;
        back = Resources.Load ("Sounds/Back", typeof (AudioClip)) as AudioClip;

        LoadingTexture= Resources.Load ("loader", typeof (Texture)) as Texture;
        Loader= Resources.Load ("loader_background", typeof (Texture)) as Texture;
    }




    bool boxbool1 = false;
    float time;
    int Counter;

    Texture Jeep_texture;
    Texture pause_text;
    public GameObject Canvas_gameobject;

    float Timer_game;
    bool once;
    int player_deaths;

    void Update (){
        // Counts play time only while the player is alive and not paused. OnGUI saves this total
        // to prefs the first time the level is left.
        if(PlayerPrefs.GetInt("PlayerHealth")>0 && !GamePaused)
        {
            Timer_game = Time.deltaTime + Timer_game;
        }


        if(PlayerPrefs.GetString("SoundBool")=="True" && PlayerPrefs.GetString("MusicOn")=="True")
        {
            GetComponent<AudioSource>().volume=1;
        }
        else
        {
            GetComponent<AudioSource>().volume=0;
        }

        // On each frame that health is at or below zero, this schedules CallGameOver three seconds
        // of scaled time later and applies full brakes.
        if(PlayerPrefs.GetInt("PlayerHealth")<=0)
        {
            Invoke("CallGameOver",3);
            Breakfunction();
        }

        // Button and navigator visibility follows the StartButton pref on every frame. Pausing and
        // game over set that pref to "False".
        if(PlayerPrefs.GetString("StartButton")=="False")
        {
            Buttons.SetActive(false);
            Navigator.SetActive(false);
        }
        else
        {
            Buttons.SetActive(true);
            Navigator.SetActive(true);
        }

        if(CanControlScript.GameOver || GamePaused || CanControlScript.LevelCompleted)
        {
            // The activeInHierarchy check makes the pause of FireScript and the muting of the
            // alarm happen only while the buttons are still visible.
            if(Buttons.activeInHierarchy)
            {
                Buttons.SetActive(false);
                FireScript.paused=true;
                alarm.GetComponent<AudioSource>().mute=true;
            }
        }

        if(CurrentSpeed<0)
        {
            CurrentSpeed *= -1;
        }

        // Pitch rises by 0.05 per unit of speed. At speed 40 it reaches 1 + 2 = 3, and the cap
        // makes every higher speed sound the same.
        GetComponent<AudioSource>().pitch=1f+(CurrentSpeed/20f);

        if(GetComponent<AudioSource>().pitch>3)
        {
            GetComponent<AudioSource>().pitch=3;
        }


        if(Input.GetKey (KeyCode.Escape))
        {
            // This only sets the flag. OnGUI then stops time, mutes audio and shows the pause
            // dialog.
            GamePaused = true;
        }

        // Speed comes from the front-left wheel's rpm alone. With radius 0.5 and 500 rpm this
        // gives 6 * 0.5 * 500 * 60 / 1000 = 90, rounded. Reverse rpm gives a negative value, which
        // the sign check above turns positive on the next frame, after the pitch is set from it.
        CurrentSpeed = 6 * FL.radius * FL.rpm * 60 / 1000;
        CurrentSpeed = Mathf.Round(CurrentSpeed);
        // For example, an on-screen wheel angle of 200 gives a steer angle of 10 degrees.
        steerAngle = SteerWheelAngle / 20;

        // The mouse path handles the buttons only while the StartButton pref is "True", meaning
        // the buttons are shown.
        if(PlayerPrefs.GetString("StartButton")=="True")
        {
            if (Input.GetMouseButton(0)&&PauseT.HitTest(Input.mousePosition))
            {
                // A mouse pause plays no click. OnGUI sets the "Pause" pref through the PauseBool
                // latch.
                GamePaused=true;
            }
            if(Input.GetMouseButton(0)&&ReverseT.HitTest(Input.mousePosition) && DisableButtons==false)
            {
                // Reverse is flipped on every frame the button is held, not once per press.
                Reverse = !Reverse;
                if(CurrentSpeed > ReverseTopSpeed)
                {
                    // Torque is scaled by the fixed physics step, while the touch path below
                    // uses the frame time. The same press can push with different force depending
                    // on frame rate.
                    FL.motorTorque  = -500*Time.fixedDeltaTime;
                    FR.motorTorque = -500*Time.fixedDeltaTime;
                    RL.motorTorque = -500*Time.fixedDeltaTime;
                    RR.motorTorque = -500*Time.fixedDeltaTime;
                    FL.brakeTorque = 0;
                    FR.brakeTorque = 0;
                    RL.brakeTorque = 0;
                    RR.brakeTorque = 0;
                }
                else
                {
                    FL.motorTorque  = 0;
                    FR.motorTorque = 0;
                    RL.motorTorque = 0;
                    RR.motorTorque = 0;
                }
                // Whenever the vehicle is moving, this raises brake torque to 100 and overrides
                // the zero brake set just above.
                if(CurrentSpeed > 0)
                {
                    FL.brakeTorque = 100f;
                    FR.brakeTorque = 100f;
                    RL.brakeTorque = 100f;
                    RR.brakeTorque = 100f;
                }
            }
            else if(Input.GetMouseButtonUp(0)&&ReverseT.HitTest(Input.mousePosition))
            {
                FL.motorTorque  = 0;
                FR.motorTorque = 0;
                RL.motorTorque = 0;
                RR.motorTorque = 0;
                FL.brakeTorque = 10;
                FR.brakeTorque = 10;
                RL.brakeTorque = 10;
                RR.brakeTorque = 10;
            }

            // The accelerate check runs after the reverse check and can overwrite its torque in
            // the same frame. CurrentSpeed is never negative here, so the brake branch below does
            // not fire.
            if(Input.GetMouseButton(0)&&AccTexture.HitTest(Input.mousePosition) && DisableButtons==false)
            {

                if(CurrentSpeed <= TopSpeed){
                    FL.motorTorque  = 700*Time.fixedDeltaTime;
                    FR.motorTorque = 700*Time.fixedDeltaTime;
                    RL.motorTorque = 700*Time.fixedDeltaTime;
                    RR.motorTorque = 700*Time.fixedDeltaTime;
                    FL.brakeTorque = 0;
                    FR.brakeTorque = 0;
                    RL.brakeTorque = 0;
                    RR.brakeTorque = 0;
                }
                else
                {
                    FL.motorTorque  = 0;
                    FR.motorTorque = 0;
                    RL.motorTorque = 0;
                    RR.motorTorque = 0;
                }
                if(CurrentSpeed < 0)
                {
                    FL.brakeTorque = 100f;
                    FR.brakeTorque = 100f;
                    RL.brakeTorque = 100f;
                    RR.brakeTorque = 100f;
                }
            }
            else if(Input.GetMouseButtonUp(0)&&AccTexture.HitTest(Input.mousePosition))
            {
                FL.motorTorque  = 0;
                FR.motorTorque = 0;
                RL.motorTorque = 0;
                RR.motorTorque = 0;
                FL.brakeTorque = 10;
                FR.brakeTorque = 10;
                RL.brakeTorque = 10;
                RR.brakeTorque = 10;
            }



            // The brake check runs after the reverse and accelerator checks, so while it is held
            // its brake torque of 100 replaces theirs. Releasing it clears all brake torque.
            if(Input.GetMouseButton(0)&&BrakeTexture.HitTest(Input.mousePosition))
            {
                FL.brakeTorque = 100f;
                FR.brakeTorque = 100f;
                RL.brakeTorque = 100f;
                RR.brakeTorque = 100f;
            }
            else if(Input.GetMouseButtonUp(0)&&BrakeTexture.HitTest(Input.mousePosition))
            {
                FL.brakeTorque = 0f;
                FR.brakeTorque = 0f;
                RL.brakeTorque = 0f;
                RR.brakeTorque = 0f;
            }

        }

        // Only the front wheels steer. The rear colliders keep whatever steer angle they already
        // had.
        FL.steerAngle = steerAngle;
        FR.steerAngle = steerAngle;
        // The meshes turn by rpm / 60 * 360 * deltaTime degrees. For example, 120 rpm over a 0.02
        // s frame gives 14.4 degrees.
        FR_Transform.Rotate(FR.rpm/60*360*Time.deltaTime,0,0);
        FL_Transform.Rotate(FR.rpm/60*360*Time.deltaTime,0,0);
        RL_Transform.Rotate(RR.rpm/60*360*Time.deltaTime,0,0);
        RR_Transform.Rotate(RL.rpm/60*360*Time.deltaTime,0,0);

        // Touch driving is off while the game is over, the level is completed or the game is
        // paused, or while the buttons are hidden.
        if(!GameOver && !LevelCompleted && !GamePaused && PlayerPrefs.GetString("StartButton")=="True")
        {
            foreach(Touch t in Input.touches)
            {
                //PauseT
                if(t.phase == TouchPhase.Began && PauseT.HitTest(t.position) && !GameOver && !LevelCompleted)
                {
                    GamePaused=true;
                    GetComponent<AudioSource>().PlayOneShot(click);
                    PlayerPrefs.SetInt("Pause",1);
                }
                //ReverseT
                if(t.phase == TouchPhase.Stationary && ReverseT.HitTest(t.position) && DisableButtons==false)
                {
                    if(CurrentSpeed > ReverseTopSpeed)
                    {
                        FL.motorTorque  = -500*Time.deltaTime;
                        FR.motorTorque = -500*Time.deltaTime;
                        RL.motorTorque = -500*Time.deltaTime;
                        RR.motorTorque = -500*Time.deltaTime;
                        FL.brakeTorque = 0;
                        FR.brakeTorque = 0;
                        RL.brakeTorque = 0;
                        RR.brakeTorque = 0;
                    }
                    else
                    {
                        FL.motorTorque  = 0;
                        FR.motorTorque = 0;
                        RL.motorTorque = 0;
                        RR.motorTorque = 0;
                    }
                    if(CurrentSpeed > 0)
                    {
                        FL.brakeTorque = 100f;
                        FR.brakeTorque = 100f;
                        RL.brakeTorque = 100f;
                        RR.brakeTorque = 100f;
                    }
                }
                else if(t.phase == TouchPhase.Ended && ReverseT.HitTest(t.position))
                {
                    FL.motorTorque  = 0;
                    FR.motorTorque = 0;
                    RL.motorTorque = 0;
                    RR.motorTorque = 0;
                    FL.brakeTorque = 10;
                    FR.brakeTorque = 10;
                    RL.brakeTorque = 10;
                    RR.brakeTorque = 10;
                }
                //ACC

                if(t.phase == TouchPhase.Stationary && AccTexture.HitTest(t.position) && DisableButtons==false)
                {

                    if(CurrentSpeed <= TopSpeed){
                        FL.motorTorque  = 700*Time.deltaTime;
                        FR.motorTorque = 700*Time.deltaTime;
                        RL.motorTorque = 700*Time.deltaTime;
                        RR.motorTorque = 700*Time.deltaTime;
                        FL.brakeTorque = 0;
                        FR.brakeTorque = 0;
                        RL.brakeTorque = 0;
                        RR.brakeTorque = 0;
                    }
                    else
                    {
                        FL.motorTorque  = 0;
                        FR.motorTorque = 0;
                        RL.motorTorque = 0;
                        RR.motorTorque = 0;
                    }

                    if(CurrentSpeed < 0)
                    {
                        FL.brakeTorque = 100f;
                        FR.brakeTorque = 100f;
                        RL.brakeTorque = 100f;
                        RR.brakeTorque = 100f;
                    }
                }
                else if(t.phase == TouchPhase.Ended && AccTexture.HitTest(t.position))
                {
                    FL.motorTorque  = 0;
                    FR.motorTorque = 0;
                    RL.motorTorque = 0;
                    RR.motorTorque = 0;
                    FL.brakeTorque = 10;
                    FR.brakeTorque = 10;
                    RL.brakeTorque = 10;
                    RR.brakeTorque = 10;
                }

                //BRAKE
                if(t.phase == TouchPhase.Stationary && BrakeTexture.HitTest(t.position))
                {
                    FL.brakeTorque = 20f;
                    FR.brakeTorque = 20f;
                    RL.brakeTorque = 20f;
                    RR.brakeTorque = 20f;
                }
                else if(t.phase == TouchPhase.Ended && BrakeTexture.HitTest(t.position))
                {
                    FL.brakeTorque = 0f;
                    FR.brakeTorque = 0f;
                    RL.brakeTorque = 0f;
                    RR.brakeTorque = 0f;
                }
            }
        }

        // While the wheel is held, touchPos follows the grabbing finger, or the mouse while the
        // pointer stays inside the wheel's rect.
        if (WheelTouched)//tick or push
        {
            foreach (Touch t in Input.touches)
            {
                if (t.fingerId == touchId)
                {
                    touchPos = t.position;
                    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                    {
                        WheelTouched = false;
                    }

                }
            }
            if (Input.GetMouseButton(0))
            {
                // The mouse y is flipped only for the hit test against the GUI-space rect.
                // touchPos keeps screen coordinates so that it matches SteerWheelCenter.
                if (SteerWheelRect.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0)))
                {
                    touchPos = Input.mousePosition;
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                WheelTouched = false;
            }
            // Vector2.Angle has no sign and runs from 0 to 180, so the side of the centre decides
            // the direction. For example, on the right half, moving from 30 to 50 degrees adds 20.
            // On the left half, the same change subtracts 20.
            float NewAngle = Vector2.Angle(Vector2.up, touchPos - SteerWheelCenter);//increased with clockwise
            // Within 20 pixels of the centre the angle jumps sharply for small movements, so no
            // rotation is applied there. The reference angle is still updated below.
            if (Vector2.Distance(touchPos, SteerWheelCenter) > 20)
            {
                if (touchPos.x > SteerWheelCenter.x)
                {
                    SteerWheelAngle += NewAngle - SteerWheelTempAngle;
                }
                else
                {
                    SteerWheelAngle -= NewAngle - SteerWheelTempAngle;
                }
            }

            if (SteerWheelAngle > SteerMaxAngle)
            {
                SteerWheelAngle = SteerMaxAngle;
            }
            else if (SteerWheelAngle < -SteerMaxAngle)
            {
                SteerWheelAngle = -SteerMaxAngle;
            }
            // Storing the angle after every frame makes each frame add only the change since the
            // last one.
            SteerWheelTempAngle = NewAngle;
        }
        else
        {
            // A new touch that begins inside the rect grabs the wheel and records its starting
            // angle, so the first drag frame adds no turn.
            foreach (Touch t in Input.touches)
            {
                if (t.phase == TouchPhase.Began)
                {
                    if (SteerWheelRect.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
                    {
                        WheelTouched = true;
                        SteerWheelTempAngle = Vector2.Angle(Vector2.up, t.position - SteerWheelCenter);
                        touchId = t.fingerId;
                    }
                }
            }
            // A mouse grab sets the starting angle in the same way. It relies on the
            // GetMouseButtonUp check above to release the wheel.
            if (Input.GetMouseButtonDown(0))
            {
                if (SteerWheelRect.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0)))
                {
                    WheelTouched = true;
                    Vector2 TouchPos = Input.mousePosition;
                    SteerWheelTempAngle = Vector2.Angle(Vector2.up, TouchPos - SteerWheelCenter);

                }
            }

            // Auto-centring example: with WheelBackSpeed at 400 and a 0.02 s frame, the step is 8
            // degrees. An angle of 100 becomes 92, and an angle of 5 snaps straight to 0 instead
            // of overshooting.
            if (!Mathf.Approximately(0, SteerWheelAngle))
            {
                //if the vehicle is still turning
                float DeltaAngle = WheelBackSpeed * Time.deltaTime;
                if (Mathf.Abs(DeltaAngle) > Mathf.Abs(SteerWheelAngle))
                {
                    SteerWheelAngle = 0;
                }
                else if (SteerWheelAngle > 0)
                {
                    SteerWheelAngle -= DeltaAngle;
                }
                else
                {
                    SteerWheelAngle += DeltaAngle;
                }
            }
        }
    }

    //GUI on off boolean
    public static bool LevelCompleted=false;

    /// <summary>
    /// Called by name through Invoke. It sets StartButton to "False", so the next Update hides the
    /// buttons and navigator, and OnGUI shows the game-over dialog.
    /// </summary>
    public void CallGameOver(){
        GameOver=true;
        AudioListener.volume=0;
        PlayerPrefs.SetString("StartButton","False");
    }

    /// <summary>
    /// Hits against anything not tagged Terrain, Road or Bullet1 cost 25 health, play the crash
    /// clip and leave a smoke effect that is destroyed after 2 seconds. Health keeps falling past
    /// zero on later hits.
    /// </summary>
    void OnCollisionEnter (Collision other)
    {

        if(other.gameObject.tag!="Terrain" && other.gameObject.tag!="Road" && other.gameObject.tag!="Bullet1")
        {
            GetComponent<AudioSource>().PlayOneShot(CarCrash);
            PlayerPrefs.SetInt("PlayerHealth",PlayerPrefs.GetInt("PlayerHealth")-25);
            SmokeClone = Instantiate (Smoke, SmokePoint.transform.position, Quaternion.identity) as GameObject;
            Destroy (SmokeClone, 2.0f);
        }
    }

    /// <summary>
    /// This can run several times per frame, so every state it sets here is written again on each
    /// call.
    /// </summary>
    void OnGUI ()
    {
        if(!GameOver && !GamePaused && PlayerPrefs.GetString("StartButton")=="True")
        {
            // The health bar's width scales with health. For example, with 50 health on a
            // 1920-wide screen it is 0.175 * 1920 * 50 / 100 = 168 pixels. The background bar is
            // drawn after it, so it is layered on top.
            GUI.DrawTexture(new Rect(Screen.width * 0.09f, Screen.height * 0.045f, Screen.width * 0.175f*(PlayerPrefs.GetInt("PlayerHealth"))/100, Screen.height * 0.035f), Collision_Bar);
            GUI.DrawTexture(new Rect(Screen.width * 0.03f, Screen.height * 0.02f, Screen.width * 0.25f, Screen.height * 0.12f), Background_Bar);
            GUI.DrawTexture(new Rect(Screen.width * 0.04f, Screen.height * 0.055f, Screen.width * 0.04f, Screen.height * 0.05f), Jeep_texture);
        }
        GUI.skin = skin;
        // The retry buttons set this just before reloading the scene, so a full-screen loading
        // image covers the switch.
        if(Loading_Bool)
        {
            GUI.DrawTexture (new Rect (0, 0, (Screen.width *1), (Screen.height  *1)), Background_Loading);
            GUI.Label(new Rect(Screen.width * 0.41f, Screen.height * 0.92f, Screen.width * 0.45f, Screen.height * 0.13f), "Loading...", skin.customStyles[29]);
        }

        // While paused, each GUI call stops time, mutes the listener and hides the controls by
        // setting StartButton to "False". Resume undoes all of this and takes the volume from
        // MusicOn again.
        if(GamePaused){

            if(PauseBool)
            {
                PlayerPrefs.SetInt("Pause",1);
                PauseBool=false;
            }
            AudioListener.volume=0;
            PlayerPrefs.SetString("StartButton","False");
            Time.timeScale=0;
            GUI.DrawTexture (new Rect(SW * 0f, SH * 0f, SW * 1f, SH * 1f), GPBG);
            GUI.DrawTexture(new Rect(SW*0.467f, SH*0.258f, SW*0.125f, SH*0.0665f),pause_text);
            if (GUI.Button(new Rect(SW * 0.71f, SH * 0.465f, SW * 0.11f, SH * 0.13f), "",skin.customStyles[17]))
            {
                Time.timeScale=1;
                PlayerPrefs.SetString("StartButton","True");
                GamePaused=false;
                PauseBool=true;
                Buttons.SetActive(true);
                AudioListener.volume=PlayerPrefs.GetString("MusicOn")=="True" ? 1 : 0;
                alarm.GetComponent<AudioSource>().mute=false;
                FireScript.paused=false;
                GetComponent<AudioSource>().mute=false;
                GetComponent<AudioSource>().PlayOneShot(back);
            }

            if (GUI.Button(new Rect(SW * 0.23f, SH * 0.455f, SW * 0.092f, SH * 0.13f), "",skin.customStyles[18]))
            {
                // The once latch is shared with the game-over and level-complete blocks, so only
                // the first exit from a run adds its time to Total_Timer.
                if(once)
                {
                    PlayerPrefs.SetFloat("Timer_Game",Timer_game);
                    // Total_Timer builds up across runs. For example, a stored 120 plus this run's
                    // 45 gives 165.
                    PlayerPrefs.SetFloat("Total_Timer",PlayerPrefs.GetFloat("Total_Timer")+PlayerPrefs.GetFloat("Timer_Game"));
                    PlayerPrefs.Save ();
                    once=false;
                }
                Time.timeScale=1;
                GamePaused=false;
                GetComponent<AudioSource>().mute=false;
                GetComponent<AudioSource>().PlayOneShot(click);
                Application.LoadLevel("menu");
            }

            // Reloading the current scene runs Start again, which resets health, the latches and
            // the timers.
            if (GUI.Button(new Rect(SW * 0.465f, SH * 0.455f, SW * 0.12f, SH * 0.15f), "",skin.customStyles[19]))
            {
                Loading_Bool=true;
                Time.timeScale=1;
                GamePaused=false;
                GetComponent<AudioSource>().PlayOneShot(click);
                Application.LoadLevel(Application.loadedLevel);
            }

        }


        // Start resets player_deaths to 0, so Player_Deaths is 1 here, and each game over adds 1
        // to Total_Player_Deaths.
        if(GameOver){
            if(once)
            {
                player_deaths= player_deaths +1;
                PlayerPrefs.SetInt("Player_Deaths",player_deaths);
                PlayerPrefs.SetInt("Total_Player_Deaths",PlayerPrefs.GetInt("Total_Player_Deaths")+PlayerPrefs.GetInt("Player_Deaths"));
                PlayerPrefs.SetFloat("Timer_Game",Timer_game);
                PlayerPrefs.SetFloat("Total_Timer",PlayerPrefs.GetFloat("Total_Timer")+PlayerPrefs.GetFloat("Timer_Game"));
                PlayerPrefs.Save ();
                once=false;
            }

            if(GameOverBool)
            {
                PlayerPrefs.SetInt("GameOver",1);
                GameOverBool=false;
            }
            if(!FireScript.paused)
                FireScript.paused=true;
            GetComponent<AudioSource>().mute=true;
            // A timeScale of 0 also freezes physics and any pending Invoke calls until a button
            // sets it back to 1.
            Time.timeScale=0;
            GUI.DrawTexture(new Rect(SW*0f, SH*0f, SW*1f, SH*1f),GOBG);
            GUI.DrawTexture(new Rect(SW*0.467f, SH*0.258f, SW*0.125f, SH*0.0665f),game_over_text);
            Buttons.SetActive(false);
            AudioListener.volume=0;

            if (GUI.Button(new Rect(SW * 0.25f, SH * 0.465f, SW * 0.11f, SH * 0.13f), "",skin.customStyles[19]))
            {
                Loading_Bool=true;
                Time.timeScale=1;
                GameOver=false;
                GetComponent<AudioSource>().mute=false;
                GetComponent<AudioSource>().PlayOneShot(click);
                Application.LoadLevel(Application.loadedLevel);
            }






            // This button loads build index 1, while the pause dialog's matching button loads the
            // scene named "menu".
            if (GUI.Button(new Rect(SW * 0.5f, SH * 0.465f, SW * 0.11f, SH * 0.13f), "",skin.customStyles[18]))
            {
                Time.timeScale=1;
                GameOver=false;
                GetComponent<AudioSource>().mute=false;
                GetComponent<AudioSource>().PlayOneShot(click);
                Application.LoadLevel(1);
            }

        }

        // Reads the "LevelComplete" pref rather than the static LevelCompleted. This block runs
        // every OnGUI call, and OnGUI can run more than once per frame, so the 25-second counter
        // counts in the repaint pass alone.
        if(PlayerPrefs.GetString("LevelComplete")=="True")
        {
            if(once)
            {
                PlayerPrefs.SetFloat("Timer_Game",Timer_game);
                PlayerPrefs.SetFloat("Total_Timer",PlayerPrefs.GetFloat("Total_Timer")+PlayerPrefs.GetFloat("Timer_Game"));
                PlayerPrefs.Save ();
                once=false;
            }
            // LevelStatus keeps the highest build index that has been completed. Replaying an
            // earlier level does not lower it.
            PlayerPrefs.SetInt("LevelStatus", Mathf.Max(PlayerPrefs.GetInt("LevelStatus"), Application.loadedLevel));
            // Finishing the scene named Level3 unlocks the Level4 key. Finishing any other scene
            // sets the Level5 key.
            if(Application.loadedLevelName=="Level3")
            {
                PlayerPrefs.SetString("Level4","True");
            }
            else
            {
                PlayerPrefs.SetString("Level5","True");
            }
            boxbool1=true;
            if(Event.current.type==EventType.Repaint)
                time = time + Time.deltaTime;
            Canvas_gameobject.SetActive (true);
            // After 25 seconds of time counted in repaint passes, the next scene in build order is
            // loaded.
            if(time>=25)
            {
                Application.LoadLevel(Application.loadedLevel + 1);
            }
        }

        // RotateAroundPivot changes GUI.matrix. Restoring the backup afterwards keeps later GUI
        // drawing from being rotated with the wheel.
        Matrix4x4 matrixBackup = GUI.matrix;
        GUIUtility.RotateAroundPivot(SteerWheelAngle, SteerWheelRect.center + steeringWheelPivotPos);
        if(!GameOver && !GamePaused && PlayerPrefs.GetString("StartButton")=="True")
        {
            GUI.DrawTexture(SteerWheelRect, steeringWheelTexture);
        }
        GUI.matrix = matrixBackup;
    }
    /// <summary>
    /// Records the flag and schedules completeLevel 7 seconds of scaled time later. That call is
    /// delayed while timeScale is 0.
    /// </summary>
    public void level_complete()
    {
        levelClear = true;
        Invoke("completeLevel", 7f);
    }

    void completeLevel()
    {
    }

    /// <summary>
    /// Sets brake torque to 100 on all four wheels. Motor torque is left as it was.
    /// </summary>
    public void Breakfunction(){
        FL.brakeTorque = 100f;
        FR.brakeTorque = 100f;
        RL.brakeTorque = 100f;
        RR.brakeTorque = 100f;
    }
}
