/*
 * Tests for the FPS levels' smaller scripts. Each test makes its own objects with Make and Child,
 * wires their fields by hand and steps frames. It then checks positions, animations, drawn GUI
 * textures, PlayerPrefs, written files and the EngineHost event log. DrawnTex and ClickTex find a
 * button by the texture it was drawn with rather than by its screen position. The wolf tests share
 * the wolf and enemy fields that Wolf() fills, and EnemyAt moves that enemy before stepping one
 * frame. Tests that change the current directory or Console.Out put them back in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Pickups, the grenade, the player switch and the rest of the FPS levels' scripts.
public class FpsLevelTests : FpsScene
{
    /// <summary>
    /// Takes the last draw of the texture, or the default when it was not drawn, which the tests
    /// read as not shown.
    /// </summary>
    static GUIDrawn DrawnTex(string texture) { return EngineHost.Drawn.LastOrDefault(d => d.texture == texture); }

    /// <summary>
    /// Clicks the centre of that draw's rect: a rect of (100, 50, 40, 20) is clicked at (120, 60).
    /// The texture must have been drawn.
    /// </summary>
    static void ClickTex(string texture)
    {
        Rect r = DrawnTex(texture).rect;
        EngineHost.Click(r.x + r.width / 2, r.y + r.height / 2);
    }

    [Fact]
    public void AmmoPickupFillsTheGunsOnceAndGivesBackThePlayersGun()
    {
        // Five guns make slots 3 and 4 exist for the refill asserted below.
        Level(gunCount: 5);
        GameObject pickup = Make("ammo", typeof(BoxCollider), typeof(PickGuns));
        pickup.GetComponent<PickGuns>().dis = Tex("dis");
        ((BoxCollider)pickup.collider).isTrigger = true;
        pickup.transform.position = new Vector3(0, 0, 10);
        Step(2);
        // Two presses of a select gun 2, and gotAmmo is cleared so the pickup setting it can be
        // seen.
        EngineHost.Press("a");
        EngineHost.Press("a");
        GamePlay.gotAmmo = false;
        // The dis texture is drawn only while the player stands in the trigger: the player goes on
        // it, off it and on again before clicking.
        player.transform.position = pickup.transform.position;
        Step(2);
        Assert.NotNull(DrawnTex("dis"));
        player.transform.position = Vector3.zero;
        Step(2);
        Assert.Null(DrawnTex("dis"));
        player.transform.position = pickup.transform.position;
        Step(2);
        ClickTex("dis");
        // The click refills the guns by slot. Guns 1 and 2 get 12 and 30 in their packs, guns 3
        // and 4 get 5 in the clip, and gun 0 gets nothing. Gun 2 stays selected and is the only
        // one active, and the pickup hides itself.
        Assert.Equal(new[] { 0, 0, 0, 5, 5 }, guns.Select(g => g.Clip));
        Assert.Equal(new[] { 0, 12, 30, 0, 0 }, guns.Select(g => g.AmmoPack));
        Assert.Equal(2, GunHanddle.GunIndex);
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 5).Where(g => guns[g].gameObject.activeSelf));
        Assert.True(GamePlay.gotAmmo);
        Assert.False(pickup.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void GrenadeThrowRunsItsStepsAndTheBlastPlaysOnce()
    {
        Gun gun = Make("Player", typeof(Gun)).GetComponent<Gun>();
        // The grenade draws on the Gun of the Player object: a throw drops its Clip from 1 to 0.
        gun.Clip = 1;
        var g = Make("Hand", typeof(GrenadeAttack), typeof(Animation), typeof(AudioSource)).GetComponent<GrenadeAttack>();
        g.gunEnd = Child(g.gameObject, "gEnd");
        g.gunEnd.transform.position = new Vector3(1, 2, 3);
        g.nade = Make("nade", typeof(Rigidbody)).rigidbody;
        g.nade.useGravity = false;
        g.pinPull = new AnimationClip { name = "pin" };
        g.GrenadeThrow = new AnimationClip { name = "throw" };
        g.Drawgrenade = new AnimationClip { name = "draw" };
        g.grenadeAmount = 3;
        g.explosionSoundBlast = Clip("blast");
        Step();
        GrenadeAttack.throwGrenade = true;
        Step();
        // Timeline from the throw frame: the pin animation starts at once and the throw between
        // 0.45 and 0.55 s. The nade is cloned at gunEnd's (1, 2, 3) between 0.55 and 0.75 s, and
        // the draw starts between 0.75 and 0.95 s.
        Assert.True(g.animation.IsPlaying("pin"));
        Assert.Equal(0, gun.Clip);
        Assert.Equal(2, g.grenadeAmount);
        Seconds(0.45f);
        Assert.False(g.animation.IsPlaying("throw"));
        Seconds(0.1f);
        Assert.True(g.animation.IsPlaying("throw"));
        Assert.Null(GameObject.Find("nade(Clone)"));
        Seconds(0.2f);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("nade(Clone)").transform.position);
        Assert.False(g.animation.IsPlaying("draw"));
        Seconds(0.2f);
        Assert.True(g.animation.IsPlaying("draw"));
        // A second throw request during the draw is ignored and grenadeAmount stays 2. Meanwhile
        // explosionDone plays the blast exactly once over three frames and is then cleared.
        GrenadeAttack.throwGrenade = true;
        explosionGrenade.explosionDone = true;
        Step(3);
        Assert.True(g.animation.IsPlaying("draw"));
        Assert.Equal(2, g.grenadeAmount);
        Assert.Equal(1, EngineHost.Events.Count(e => e == "PlayOneShot blast"));
        Assert.False(explosionGrenade.explosionDone);
        gun.Clip = 1;
        g.grenadeAmount = 0;
        Step();
        Assert.Equal(1, gun.Clip); // no grenade left to throw
        Assert.False(g.animation.IsPlaying("pin"));
    }

    [Fact]
    public void PlayerButtonSwitchesPlayersAndTheCameraTheyFollow()
    {
        Level();
        GameObject fps1 = Make("fps1"), fps2 = Make("fps2");
        fps1.tag = "fps1";
        fps2.tag = "fps2";
        fps1.transform.position = new Vector3(1, 0, 0);
        fps2.transform.position = new Vector3(2, 0, 0);
        var show = Make("Players", typeof(Player1ActiveShow2)).GetComponent<Player1ActiveShow2>();
        show.player1 = Make("player1");
        show.player2 = Make("player2");
        // With player1 active, the Players object sits at fps2's x of 2. After the Style(9) switch
        // it follows fps1, even when fps1 moves to 5, and switching back returns it to fps2.
        Step(2);
        Assert.True(show.player1.activeSelf && !show.player2.activeSelf);
        Assert.Equal(2f, show.transform.position.x);
        Tap(9);
        Assert.True(show.player2.activeSelf && !show.player1.activeSelf);
        fps1.transform.position = new Vector3(5, 0, 0);
        Step();
        Assert.Equal(5f, show.transform.position.x);
        Tap(9);
        Assert.True(show.player1.activeSelf && !show.player2.activeSelf);
        Assert.Equal(2f, show.transform.position.x);
    }

    [Fact]
    public void ExplosionPushesNearBodiesThenFadesAndExpires()
    {
        GameObject blast = Make("blast", typeof(Explosion1), typeof(FlashLight), typeof(DeadTime));
        var e = blast.GetComponent<Explosion1>();
        // With a force of 1000 in a radius of 10, the crate at x 3 is pushed away and upward and
        // the one at x 30 stays still.
        e.Force = 1000;
        e.Radius = 10;
        e.Sounds = new[] { Clip("boom") };
        blast.light.intensity = 8;
        blast.GetComponent<DeadTime>().LifeTime = 2;
        Rigidbody[] bodies = new[] { 3, 30 }.Select(x => Make("crate" + x, typeof(Rigidbody), typeof(BoxCollider)).rigidbody).ToArray();
        foreach (Rigidbody b in bodies)
        {
            b.transform.position = new Vector3(b.name == "crate3" ? 3 : 30, 0, 0);
            b.useGravity = false;
        }
        Step();
        Assert.True(bodies[0].velocity.x > 0 && bodies[0].velocity.y > 0);
        Assert.Equal(Vector3.zero, bodies[1].velocity);
        Assert.Contains("PlayClipAtPoint boom", EngineHost.Events);
        // The light fades as 8 - 2 × time, so at about 1.9 s it is near 4.2. A LifeTime of 2 keeps
        // the blast alive past 1.9 s but not past 2.05 s.
        Seconds(1.9f);
        Assert.Equal(8 - 2 * Time.time, blast.light.intensity, 3);
        Assert.True(blast);
        Seconds(0.15f);
        Assert.False(blast);
    }

    /// <summary>
    /// Set by Wolf(): the NavMesh script's enemy and the wolf object, both used by EnemyAt and the
    /// wolf tests.
    /// </summary>
    Transform enemy;
    GameObject wolf;

    void Wolf()
    {
        // Wolf2 follows Wolf1 in the level list, and that is where the win screen's next button
        // leads.
        EngineHost.SetLevels("menu", "Wolf1", "Wolf2");
        EngineHost.SetLoadedLevel("Wolf1");
        wolf = Make("Wolf", typeof(NavMeshAgent), typeof(Animation), typeof(NavMesh));
        var n = wolf.GetComponent<NavMesh>();
        enemy = n.enemy = Make("Hunter").transform;
        n.gaurd = Make("Guard").transform;
        n.gaurd.position = new Vector3(0, 0, 100);
        n.damage = Make("damage");
        n.skin = new GUISkin();
        n.level = Tex("lose");
        n.level_c = Tex("win");
        n.replay = Tex("replay");
        n.menu = Tex("menu");
        n.next = Tex("next");
    }

    void EnemyAt(float distance)
    {
        // Places the enemy the given distance along x from the wolf, then steps once so the wolf
        // reacts to the new distance.
        enemy.position = wolf.transform.position + new Vector3(distance, 0, 0);
        Step();
    }

    [Fact]
    public void WolfActsByDistanceToItsEnemy()
    {
        Wolf();
        var agent = wolf.GetComponent<NavMeshAgent>();
        // Distance bands: at 80 the wolf is idle, at 50 it walks at speed 2 and at 20 it runs at
        // 4.5. At 4 it is hit and stops, and at 1.5 it dies and the lose screen shows.
        EnemyAt(80);
        Assert.False(wolf.animation.IsPlaying("walk"));
        EnemyAt(50);
        Assert.True(wolf.animation.IsPlaying("walk"));
        Assert.Equal(2f, agent.speed);
        EnemyAt(20);
        Assert.True(wolf.animation.IsPlaying("run"));
        Assert.Equal(4.5f, agent.speed);
        float z = wolf.transform.position.z;
        EnemyAt(20);
        // One running frame moves the wolf 4.5 / 60 = 0.075 along z, its speed times a 1/60 s
        // frame.
        Assert.Equal(z + 4.5f / 60, wolf.transform.position.z, 4);
        EnemyAt(4);
        Assert.True(wolf.animation.IsPlaying("getHit"));
        z = wolf.transform.position.z;
        EnemyAt(4);
        Assert.Equal(z, wolf.transform.position.z);
        Assert.Null(DrawnTex("lose"));
        EnemyAt(1.5f);
        Assert.True(wolf.animation.IsPlaying("death"));
        Assert.NotNull(DrawnTex("lose"));
        Assert.Null(DrawnTex("win"));
    }

    [Theory]
    [InlineData(false, "replay", "Wolf1")]
    [InlineData(false, "menu", "menu")]
    [InlineData(true, "replay", "Wolf1")]
    [InlineData(true, "next", "Wolf2")]
    public void WolfEndScreensReplayOrMoveOn(bool won, string button, string level)
    {
        Wolf();
        // Destroying the enemy wins, and putting it 1.5 away, the death distance, loses. Only a
        // win plays Take 001 and pauses audio. Either end button then loads its level with audio
        // unpaused.
        if (won) UnityEngine.Object.Destroy(enemy.gameObject);
        else enemy.position = new Vector3(1.5f, 0, 0);
        Step(2);
        Assert.Equal(won, wolf.animation.IsPlaying("Take 001"));
        Assert.NotNull(DrawnTex(won ? "win" : "lose"));
        Assert.Equal(won, AudioListener.pause);
        ClickTex(button);
        Assert.Equal("LoadLevel " + level, EngineHost.Events.Last());
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void ScreenshotKeysPauseAndWriteNumberedFiles()
    {
        // Screenshots are written to the current directory, so it is pointed at a temporary folder
        // and afterwards put back and the folder deleted.
        string dir = Directory.CreateTempSubdirectory().FullName, was = Environment.CurrentDirectory;
        Environment.CurrentDirectory = dir;
        try
        {
            Make("Camera", typeof(takeScreenshot));
            Step();
            EngineHost.Press("p");
            Assert.Equal(0f, Time.timeScale);
            EngineHost.Press("p");
            Assert.Equal(1f, Time.timeScale);
            // Holding f for two frames takes one shot and the later press takes a second. That
            // leaves two numbered files, and the Screen pref holds the next number, 3.
            EngineHost.SetKey("f", true);
            Step(2);
            EngineHost.SetKey("f", false);
            Step();
            EngineHost.Press("f");
            Assert.Equal(new[] { "Screenshot1.png", "Screenshot2.png" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal(3, PlayerPrefs.GetInt("Screen"));
        }
        finally
        {
            Environment.CurrentDirectory = was;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void KnifeMarineAndParticleHitsAreLogged()
    {
        // These scripts report hits by writing to the console, which is captured here.
        var log = new StringWriter();
        TextWriter was = Console.Out;
        Console.SetOut(log);
        try
        {
            GameObject knife = Make("knife", typeof(BoxCollider), typeof(KnifehitEnemy));
            ((BoxCollider)knife.collider).isTrigger = true;
            knife.transform.position = new Vector3(0, 0, -10);
            GameObject marine = Make("marine", typeof(BoxCollider), typeof(MarineDestroy), typeof(ParticlesCollision));
            marine.tag = "Enemy";
            marine.transform.position = new Vector3(0, 0, 10);
            GameObject rock = Make("rock", typeof(Rigidbody), typeof(BoxCollider)), bullet = Make("bullet", typeof(Rigidbody), typeof(BoxCollider));
            bullet.tag = "Bullet";
            rock.rigidbody.useGravity = bullet.rigidbody.useGravity = false;
            rock.transform.position = knife.transform.position;
            // The rock passes the knife trigger and then reaches the marine; by then only rock is
            // logged.
            Step();
            rock.transform.position = marine.transform.position;
            Step();
            Assert.Equal("rock", log.ToString().Trim());
            // The bullet reaching the marine and a direct OnParticleCollision message add the
            // remaining lines in this order. Splitting on \n and trimming copes with \r\n line
            // endings.
            bullet.transform.position = marine.transform.position;
            Step();
            marine.SendMessage("OnParticleCollision", bullet);
            Assert.Equal(new[] { "rock", "The Enemy has gone", "Enemy", "Bullet" }, log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l != ""));
        }
        finally
        {
            Console.SetOut(was);
        }
    }
}
