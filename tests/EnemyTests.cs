/*
 * Checks the enemy scripts one at a time. Each test builds only the objects a script reads, wires
 * them into its fields, steps frames and asserts on position, animation, spawned clones, drawn GUI
 * text and recorded sound events. Fire intervals of 150 and 100 frames and the lifetimes of
 * spawned objects are read from the first Step that shows each change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : ShooterLevel
{
    /// <summary>
    /// A bare object named Player at (x, 0, z) for the scripts to chase or aim at.
    /// </summary>
    static Transform PlayerAt(float x, float z)
    {
        GameObject p = Make("Player");
        p.transform.position = new Vector3(x, 0, z);
        return p.transform;
    }

    /// <summary>
    /// Gravity is off, so the velocity read after a launch comes from the script's push alone.
    /// </summary>
    static GameObject Shell(string name)
    {
        GameObject s = Prefab(name, typeof(Rigidbody));
        s.rigidbody.useGravity = false;
        return s;
    }

    [Fact]
    public void TheSoldierRunsFrozenAfterItsTargetAndIdlesFreeWithin5()
    {
        Transform target = PlayerAt(0, 10);
        GameObject e = Make("Soldier", typeof(Rigidbody), typeof(Animation), typeof(NavMeshAgent), typeof(NavMeshJava));
        e.rigidbody.useGravity = false;
        e.GetComponent<NavMeshJava>().target = target;
        // The soldier starts at the origin with its target 10 away. After 80 frames z equals
        // 3.5·79/60 ≈ 4.61, still more than 5 from the target, so it runs frozen. Ten frames later
        // z ≈ 5.19, within 5, so it idles with its constraints cleared.
        Step(80);
        Assert.Equal(3.5f * 79 / 60, e.transform.position.z, 3);
        Assert.Equal(RigidbodyConstraints.FreezeAll, e.rigidbody.constraints);
        Assert.True(e.animation.IsPlaying("run"));
        Step(10);
        Assert.Equal(RigidbodyConstraints.None, e.rigidbody.constraints);
        Assert.True(e.animation.IsPlaying("idle"));
    }

    /// <summary>
    /// Builds a launcher at the origin with its muzzle at (0, 1, 0), the player at (playerX, 0, 0)
    /// and an attack range of 20; a non-null dying name starts that clip on the model before the
    /// first frame.
    /// </summary>
    RocketLauncherAI Launcher(float playerX, string dying = null)
    {
        var ai = Make("RocketLauncher", typeof(RocketLauncherAI), typeof(AudioSource)).GetComponent<RocketLauncherAI>();
        GameObject model = Child(ai.gameObject, "Model", typeof(Animation));
        if (dying != null) model.animation.Play(dying);
        ai.flamePos = Child(ai.gameObject, "Muzzle").transform;
        ai.flamePos.position = new Vector3(0, 1, 0);
        ai.Enemy_Model = model.transform;
        ai.Player_Model = PlayerAt(playerX, 0);
        ai.attackAnim = new AnimationClip { name = "Fire" };
        ai.sphere = Shell("Rocket");
        ai.attackdistance = 20;
        ai.EnemyGunSound = Clip("gun");
        return ai;
    }

    [Fact]
    public void TheRocketLauncherInRangeFacesThePlayerAndLaunchesEvery150thFrame()
    {
        RocketLauncherAI ai = Launcher(10);
        Step(149);
        // By frame 149 it faces +x toward the player and plays Fire at speed 0.3, but it launches
        // only on frame 150.
        Assert.Equal(1, ai.transform.forward.x, 3);
        Assert.True(ai.Enemy_Model.animation.IsPlaying("Fire"));
        Assert.Equal(0.3f, ai.Enemy_Model.animation["Fire"].speed);
        Assert.Null(GameObject.Find("Rocket(Clone)"));
        Step();
        GameObject rocket = GameObject.Find("Rocket(Clone)");
        Assert.Equal(new Vector3(0, 1, 0), rocket.transform.position);
        Assert.Equal(1, Count("PlayOneShot gun"));
        Step();
        // The velocity is the muzzle-to-player offset (10, −1, 0) times 250 times 0.02, giving x
        // 50 and y −5.
        Assert.Equal(10 * 250 * 0.02f, rocket.rigidbody.velocity.x, 3);
        Assert.Equal(-250 * 0.02f, rocket.rigidbody.velocity.y, 3);
        // The rocket survives 179 frames after its launch frame and is gone on the 180th.
        Step(178);
        Assert.True(rocket);
        Step();
        Assert.False(rocket);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData(30, null)]
    [InlineData(10, "soldierDieFront")]
    public void TheRocketLauncherHoldsFireOutOfRangeOrWhileDying(float playerX, string dying)
    {
        // A player at x 30 is beyond range 20; at x 10 it is the playing death clip that holds
        // fire. Either way, 150 frames pass with no Fire, rocket or gun sound.
        RocketLauncherAI ai = Launcher(playerX, dying);
        Step(150);
        Assert.False(ai.Enemy_Model.animation.IsPlaying("Fire"));
        Assert.Null(GameObject.Find("Rocket(Clone)"));
        Assert.Equal(0, Count("PlayOneShot gun"));
    }

    TankAI Tank(Transform player)
    {
        // The tank script runs on an object named Helicopter whose own transform serves as both
        // model and muzzle, so shots start at the origin.
        GameObject go = Make("Helicopter", typeof(TankAI), typeof(AudioSource));
        TankAI t = go.GetComponent<TankAI>();
        t.Player_Model = player;
        t.Enemy_Model = t.flamePos = go.transform;
        t.attackdistance = 20;
        t.flame = Make("Flame");
        t.SparkPrefab = Prefab("Spark");
        t.SparkPositionPoint = Make("SparkPoint");
        t.sphere = Shell("Shell");
        t.GunSound = Clip("gun");
        t.MetalHitSound = Clip("metal");
        t.ArmySkin = Skin(27);
        t.Sound_Object = Make("Voice0");
        t.Sound_Object1 = Make("Voice1");
        t.Sound_Object2 = Make("Voice2");
        return t;
    }

    static GameObject[] Voices(TankAI t) { return new[] { t.Sound_Object, t.Sound_Object1, t.Sound_Object2 }; }

    [Fact]
    public void TheTankInRangeFiresEvery100thFrameWithSparkSoundsAndFlame()
    {
        TankAI t = Tank(PlayerAt(0, 10));
        Step(99);
        Assert.Equal(0.8f, t.audio.volume);
        Assert.False(t.flame.activeSelf);
        Assert.Null(GameObject.Find("Shell(Clone)"));
        // Before the first shot, exactly one of the three voices has been switched on.
        Assert.Single(Voices(t), v => v.activeSelf);
        Step();
        Assert.True(t.flame.activeSelf);
        GameObject spark = GameObject.Find("Spark(Clone)"), shell = GameObject.Find("Shell(Clone)");
        // The metal sound plays before the gun sound, and nothing else is recorded.
        Assert.Equal(new[] { "PlayOneShot metal", "PlayOneShot gun" }, EngineHost.Events);
        Step();
        Assert.False(t.flame.activeSelf);
        // The shell's z velocity is the offset 10 times 100 times 0.02, which is 20.
        Assert.Equal(10 * 100 * 0.02f, shell.rigidbody.velocity.z, 3);
        // The spark lasts 11 frames after its spawn frame and is gone on the 12th; the shell is
        // gone within 1.8 s.
        Step(10);
        Assert.True(spark);
        Step();
        Assert.False(spark);
        Seconds(1.8f);
        Assert.False(shell);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheTankWarnsUntil2SecondsAfterTheAttackAndPicksAVoiceOncePerEntry()
    {
        // The warning is drawn only while StartButton is "True".
        PlayerPrefs.SetString("StartButton", "True");
        Transform player = PlayerAt(0, 10);
        TankAI t = Tank(player);
        Step();
        Assert.Equal(new[] { "HeliCopter is attaking.", "Go quickly" }, EngineHost.Drawn.Select(d => d.text));
        // With the voices switched off, 240 frames in range show that no voice is picked again
        // while the player stays inside.
        foreach (GameObject v in Voices(t)) v.SetActive(false);
        for (int i = 0; i < 240; i++)
        {
            Step();
            Assert.Equal(2, EngineHost.Drawn.Count);
        }
        Assert.DoesNotContain(Voices(t), v => v.activeSelf);
        // At z 50 the player is outside range 20: the volume drops to 0.2, and the warning lasts
        // 119 more frames and clears on the 120th.
        player.position = new Vector3(0, 0, 50);
        Step(119);
        Assert.Equal(0.2f, t.audio.volume);
        Assert.Equal(2, EngineHost.Drawn.Count);
        Step();
        Assert.Empty(EngineHost.Drawn);
        // Coming back into range picks one voice again.
        player.position = new Vector3(0, 0, 10);
        Step();
        Assert.Single(Voices(t), v => v.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheHelicopterFliesToItsEndAt15ASecondAndStopsWithin5()
    {
        GameObject end = Make("HeliEnd");
        end.transform.position = new Vector3(0, 0, 30);
        GameObject heli = Make("Heli", typeof(helitranslate));
        heli.GetComponent<helitranslate>().HeliEnd = end;
        // The heli starts at the origin with its end 30 away. After 60 frames z is 15; the next 60
        // frames leave it between 25 and 25.25, within 5 of the end, and after that it stays put.
        Step(60);
        Assert.Equal(15, heli.transform.position.z, 3);
        Step(60);
        float z = heli.transform.position.z;
        Assert.InRange(z, 25, 25.25f);
        Step(60);
        Assert.Equal(z, heli.transform.position.z);
    }

    [Fact]
    public void TheShipStartsWithHealth15()
    {
        // jahazHealth is static, so it is zeroed first to show that waking the ship sets it to 15.
        jahaz.jahazHealth = 0;
        Make("Ship", typeof(jahaz));
        Step();
        Assert.Equal(15, jahaz.jahazHealth);
    }
}
