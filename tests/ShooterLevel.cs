/*
 * Assembles a shooter level for the test classes. The constructor resets the static flags shared
 * by the level scripts. BuildFireButton makes the player, joystick soldier, camera, enemies
 * parent, weapon and every object the fire button is wired to, and BuildLevel adds the gameplay
 * GUI ahead of them and fills its fields. Everything stays inactive until the first Step, so tests
 * can still move objects or add enemies and targets after building.
 */
using System.Linq;
using UnityEngine;

// The shooter level as its scene holds it: the player with its soldier and joystick, the fire
// button, the main camera, the enemies under Enemies, the weapon; then the level GUI's objects.
public abstract class ShooterLevel : Scene
{
    /// <summary>
    /// One skin of 63 custom styles is shared by the fire button and the GUI, so Style(i) finds the
    /// buttons of either.
    /// </summary>
    protected readonly GUISkin skin = Skin(63);
    protected GameObject player, soldier, fireGo, gunFire, enemies, weapon;
    protected FireButton fire;
    protected PlayerRelativeControl control;
    protected gameplayGUI gui;

    protected ShooterLevel()
    {
        // Statics as a fresh start of the game leaves them.
        FireButton.levelbool = FireButton.zoom_bool = FireButton.Pause = FireButton.pausebool = false;
        FireButton.Objective_Bool = FireButton.gameover = FireButton.in_health = FireButton.show_resume = false;
        FireButton.dontPlayIdleAnimation = PlayerRelativeControl.Crouch_Bool = false;
        FireButton.MAX_HEALTH = 1000;
        FireButton.Dist_player_target = 100; // the player starts far from the weapon
        EngineHost.SetLevels("menu", "Level1", "Level2", "Level3");
        Application.platform = RuntimePlatform.WindowsEditor; // fired with X unless a test touches
    }

    protected static T Part<T>(string name) where T : Component { return Make(name, typeof(T)).GetComponent<T>(); }

    /// <summary>
    /// Each enemy is a child of the Enemies object that both the fire button and the GUI hold. It
    /// is named and tagged by kind and placed at ground level.
    /// </summary>
    protected GameObject Enemy(string tag, float x = 0, float z = 10)
    {
        GameObject e = Child(enemies, tag, typeof(CapsuleCollider), typeof(Animation));
        e.tag = tag;
        e.transform.position = new Vector3(x, 0, z);
        return e;
    }

    // A thing to shoot at, straight ahead of the camera.
    protected static GameObject Target(string tag, float z = 10)
    {
        GameObject t = Make(tag, typeof(BoxCollider));
        t.tag = tag;
        t.transform.position = new Vector3(0, 0, z);
        return t;
    }

    /// <summary>
    /// The player stands at x 20, and the weapon sits at the same x but playerToWeapon further
    /// along z, so their distance equals playerToWeapon.
    /// </summary>
    protected void BuildFireButton(float playerToWeapon = 10)
    {
        fireGo = Make("FireButton", typeof(FireButton), typeof(AudioSource));
        fire = fireGo.GetComponent<FireButton>();
        player = Make("Player", typeof(CharacterController), typeof(PlayerRelativeControl));
        player.transform.position = new Vector3(20, 0, 0);
        control = player.GetComponent<PlayerRelativeControl>();
        soldier = Child(player, "PlayerSolider", typeof(Animation), typeof(JoystickTouchJS));
        control.joystick = soldier;
        Make("Main Camera", typeof(Camera)).tag = "MainCamera";
        Make("ShooterOrigin");
        enemies = Make("Enemies");
        weapon = Make("Weapon");
        weapon.transform.position = new Vector3(20, 0, playerToWeapon);
        fire.myskin = skin;
        fire.GunFire = gunFire = Make("GunFire");
        fire.shootFrontPlayerAnim = new AnimationClip { name = "ShootFront" };
        fire.Player_Fire_Sound = Clip("fire");
        fire.weapon_taking_sound = Clip("weapon");
        fire.metalSound = Clip("metal");
        // Impact prefabs stay inactive through the first Step and are registered for the scripts
        // to copy.
        fire.prefebDirt = Prefab("dirt");
        fire.prefabmetal = Prefab("metal");
        fire.prefabwood = Prefab("wood");
        fire.prefabsnow = Prefab("snow");
        fire.prefabconcrete = Prefab("concrete");
        fire.prefabwater = Prefab("water");
        fire.drum_prefab = Prefab("blast");
        fire.Jeeprotate = Part<JeepRotate>("Jeep");
        fire.JeepLeftTyre = Part<TyreRotate>("LeftTyre");
        fire.JeepRightTyre = Part<TyreRotate>("RightTyre");
        fire.apacherotate = Part<ApacheRotate>("Apache");
        fire.backwingrotate = Part<BackWingRotate>("BackWing");
        fire.wingrotate = Part<WingRotate>("Wing");
        fire.weaponSystem = Part<GunManager>("Guns");
        fire.playerrelative = control;
        fire.Enemies = enemies;
        fire.Target_Weapon = weapon;
        fire.Player = player;
    }

    // The whole level: the level GUI first (so its Start switches the player and the fire button
    // off before theirs), then the fire button's part, then what the GUI switches.
    protected void BuildLevel(string level, float playerToWeapon = 10)
    {
        EngineHost.SetLoadedLevel(level);
        gui = Part<gameplayGUI>("GUI");
        BuildFireButton(playerToWeapon);
        gui.myskin = skin;
        gui.Player = player;
        gui.Player_relative = control;
        gui.Enemies = enemies;
        gui.FireButtongameobject = fireGo;
        gui.Soldier = Make("Soldier", typeof(Rigidbody), typeof(Animation));
        // Each named GUI field is set through reflection to a fresh object of the same name.
        foreach (string f in new[] { "Radar", "soldiertargethud", "startapache", "Parachute", "helisound", "Bullet_Camera",
            "Bazoka_Camera", "Apache_Camera", "Bullet_Hit_Sound", "Bullet_Mov_Sound", "Damage_Heli", "Loading_canvas" })
            typeof(gameplayGUI).GetField(f).SetValue(gui, Make(f));
    }

    /// <summary>
    /// guiY is measured from the top, as in OnGUI, while touches count from the bottom, so a tap at
    /// guiY 100 on a 480-high screen lands at y 380. The finger begins on one frame, ends on the
    /// next, and is then cleared so later frames see no touch.
    /// </summary>
    protected static void Tap(float x, float guiY)
    {
        var t = new Touch { position = new Vector2(x, Screen.height - guiY), phase = TouchPhase.Began };
        EngineHost.SetTouches(t);
        Step();
        t.phase = TouchPhase.Ended;
        EngineHost.SetTouches(t);
        Step();
        EngineHost.SetTouches();
    }

    protected GUIStyle Style(int i) { return skin.customStyles[i]; }

    protected static bool DrawnTexture(string name) { return EngineHost.Drawn.Any(d => d.texture == name); }

    /// <summary>
    /// Counts exact matches only, so events that merely start with e are left out.
    /// </summary>
    protected static int Count(string e) { return EngineHost.Events.Count(x => x == e); }
}
