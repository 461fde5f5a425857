/*
 * Drives whole shooter levels built by BuildLevel, one frame at a time. Step is one frame and
 * Seconds runs many; the frame counts below work out at 60 frames a second. The tests press keys,
 * click GUI styles and tap, then check the objects the gui holder switches, the PlayerPrefs flags
 * and totals, and the host's recorded events such as "LoadLevel menu". Totals seeds the saved
 * totals before a level is built. TotalsAdded then checks that leaving or clearing the level added
 * its one kill, one bullet and its time. Where a test ends on an empty EngineHost.Errors, no
 * script threw in any of its frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayGuiTests : ShooterLevel
{
    /// <summary>
    /// The last event the host recorded, or null when it has recorded none yet.
    /// </summary>
    static string LastEvent { get { return EngineHost.Events.LastOrDefault(); } }

    // Totals from earlier levels: 5 kills, 100 bullets, 50 s.
    static void Totals()
    {
        PlayerPrefs.SetInt("Total_Killed", 5);
        PlayerPrefs.SetInt("Total_Bullets_Counter", 100);
        PlayerPrefs.SetFloat("Total_Timer", 50);
    }

    // One kill and one bullet of this level added to them.
    static void TotalsAdded(float time)
    {
        Assert.Equal(6, PlayerPrefs.GetInt("Total_Killed"));
        Assert.Equal(101, PlayerPrefs.GetInt("Total_Bullets_Counter"));
        // The floats are compared exactly, so the caller must pass the very time the level added:
        // the timer read just before leaving, or the saved Timer_Game.
        Assert.Equal(50 + time, PlayerPrefs.GetFloat("Total_Timer"));
    }

    [Fact]
    public void TheLevel1IntroRunsTenSecondsThenThePlayerAndTheHudComeOn()
    {
        BuildLevel("Level1");
        // The gun is emptied here, so the 60 rounds checked at the end can only come from the
        // intro ending.
        Gun.currentRounds = 0;
        Step();
        // On the first intro frame the player, fire button, radar and soldier HUD are off, and the
        // style-37 control is drawn.
        Assert.False(player.activeSelf || fireGo.activeSelf || gui.Radar.activeSelf || gui.soldiertargethud.activeSelf);
        Assert.NotNull(Drawn(Style(37)));
        // At frame 90, 1.5 s in, the bazooka camera is on; one frame later the bullet camera
        // replaces it.
        Step(89);
        Assert.True(gui.Bazoka_Camera.activeSelf);
        Step();
        Assert.True(gui.Bullet_Camera.activeSelf);
        Assert.False(gui.Bazoka_Camera.activeSelf);
        // 91 frames are about 1.517 s, so 8.4 s more leaves the total just under 10 s with the
        // player still off; 0.1 s more crosses 10 s.
        Seconds(8.4f);
        Assert.False(player.activeSelf);
        Seconds(0.1f);
        Assert.True(player.activeSelf && fireGo.activeSelf && gui.Radar.activeSelf && gui.soldiertargethud.activeSelf);
        Assert.Equal("True", PlayerPrefs.GetString("Availabel_Zoom"));
        Assert.Null(Drawn(Style(37)));
        Step();
        // One frame after the player comes on, the gun holds 60 rounds.
        Assert.Equal(60, Gun.currentRounds);
        Assert.Equal(20, soldier.animation["ShootFront"].layer);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData("Level1", true)]
    [InlineData("Level1", false)]
    [InlineData("Level2", false)]
    public void TheSkipButtonOrATapEndsTheIntroAndOtherLevelsHaveNone(string level, bool button)
    {
        // Level2 gets neither a click nor a tap, yet its player still comes on within the same two
        // frames.
        BuildLevel(level);
        Step();
        if (button) ClickOn(Style(37));
        else if (level == "Level1") Tap(120, 700);
        Step(2); // the radar waits for the fire button's Start, a frame after it is on
        Assert.True(player.activeSelf && fireGo.activeSelf && gui.Radar.activeSelf);
        Assert.Equal("True", PlayerPrefs.GetString("Availabel_Zoom"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheHomingBulletsHitDropsTheSoldierOpensTheParachuteAndBringsTheApacheCamera()
    {
        BuildLevel("Level1");
        // The bullet has its own collider and a gravity-free body, so only its homing script moves
        // it toward heli.
        GameObject heli = Target("Apache1", 30), flame = Make("Flame");
        GameObject bullet = Make("Bullet", typeof(Bullet_Towards_Heli), typeof(BoxCollider), typeof(Rigidbody));
        bullet.rigidbody.useGravity = false;
        bullet.GetComponent<Bullet_Towards_Heli>().Helicopter = heli;
        bullet.GetComponent<Bullet_Towards_Heli>().Flame = flame;
        Step();
        // The count starts at 1 to include the Step above; the loop stops on the first frame the
        // gui's soldier is on.
        int frames = 1;
        for (; frames < 200 && !gui.Soldier.activeSelf; frames++) Step();
        Assert.InRange(frames, 116, 118); // 29 units to touch at 15 a second
        Assert.Equal("True", PlayerPrefs.GetString("Destruction_Heli"));
        Assert.True(flame.activeSelf && gui.Bullet_Hit_Sound.activeSelf);
        Assert.False(gui.Bullet_Mov_Sound.activeSelf);
        Assert.Equal(6, gui.Soldier.rigidbody.drag);
        // Once the hit is made the bullet stays put: its z is unchanged 59 frames later.
        float z = bullet.transform.position.z;
        Step(59);
        Assert.Equal(z, bullet.transform.position.z);
        Assert.False(gui.Apache_Camera.activeSelf);
        // The Apache camera comes on 60 frames after the hit, exactly one second.
        Step();
        Assert.True(gui.Apache_Camera.activeSelf);
        Step(29);
        Assert.False(gui.Parachute.activeSelf);
        // The parachute opens 90 frames after the hit. It raises the soldier's drag from 6 to 10
        // and plays RunJump at speed 1.4.
        Step();
        Assert.True(gui.Parachute.activeSelf);
        Assert.Equal(10, gui.Soldier.rigidbody.drag);
        Assert.True(gui.Soldier.animation.IsPlaying("RunJump"));
        Assert.Equal(1.4f, gui.Soldier.animation["RunJump"].speed);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheRadarShowsAndTheClockRunsOnlyWhileAliveUnzoomedAndUnpaused()
    {
        BuildLevel("Level2");
        Step(2);
        Assert.True(gui.Radar.activeSelf);
        // Pressing z hides the radar and pressing it again brings it back; the timer has advanced
        // past t across these presses.
        float t = gameplayGUI.timer_game;
        EngineHost.Press("z");
        Assert.False(gui.Radar.activeSelf);
        Assert.True(gameplayGUI.timer_game > t);
        EngineHost.Press("z");
        Assert.True(gui.Radar.activeSelf);
        // Escape pauses and hides the radar. The style-17 button resumes, and one frame later the
        // radar is back and the clock has moved on.
        EngineHost.Press("escape");
        Assert.False(gui.Radar.activeSelf);
        t = gameplayGUI.timer_game;
        ClickOn(Style(17));
        Step();
        Assert.True(gui.Radar.activeSelf);
        Assert.True(gameplayGUI.timer_game > t);
        // A MAX_HEALTH of zero ends the run: the next frame hides the radar and leaves the timer
        // exactly where it was.
        FireButton.MAX_HEALTH = 0;
        t = gameplayGUI.timer_game;
        Step();
        Assert.False(gui.Radar.activeSelf);
        Assert.Equal(t, gameplayGUI.timer_game);
    }

    [Fact]
    public void EscapePausesAndThePauseMenuResumesOrLeavesWithTheStatsAdded()
    {
        Totals();
        BuildLevel("Level2");
        Enemy("Enemy2");
        Step(2);
        // The x press supplies the one bullet and the one kill that TotalsAdded expects on top of
        // the seeded totals.
        EngineHost.Press("x");
        EngineHost.Press("escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(DrawnTexture("pause_text"));
        // Style 17 resumes, setting the time scale back to 1 and FireButton.pausebool; the next
        // escape pauses again before style 18 leaves.
        ClickOn(Style(17));
        Assert.Equal(1, Time.timeScale);
        Assert.True(FireButton.pausebool);
        EngineHost.Press("escape");
        // Read while paused, so it equals the time the leave adds to Total_Timer.
        float time = gameplayGUI.timer_game;
        ClickOn(Style(18));
        Assert.Equal("LoadLevel menu", LastEvent);
        TotalsAdded(time);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RestartReloadsTheLevelFromThePauseMenuAndFromGameOver(bool dead)
    {
        BuildLevel("Level2");
        Step(2);
        // Either a zero MAX_HEALTH (game over) or escape (pause) puts up a screen whose style-19
        // button is drawn within the next two frames.
        if (dead) FireButton.MAX_HEALTH = 0;
        else EngineHost.Press("escape");
        Step(2);
        ClickOn(Style(19));
        Assert.Equal("LoadLevel Level2", LastEvent);
    }

    [Fact]
    public void ClearingLevel1SavesTheStatsOnceAndLoadsLevel2After25Seconds()
    {
        Totals();
        BuildLevel("Level1", 2);
        GameObject enemy = Enemy("Enemy2");
        Step();
        ClickOn(Style(37));
        Step(2);
        EngineHost.Press("x");
        Step(72); // the GUI, before the fire button, sees its levelbool a frame later
        // After 72 frames nothing is saved yet. The 73rd frame destroys the enemy, turns the
        // weapon and fire button off, shows the loading canvas, and stores Level2 and LevelClear.
        Assert.False(PlayerPrefs.GetString("Level2") == "True" || gui.Loading_canvas.activeSelf);
        Step();
        Assert.False(enemy || weapon.activeSelf || fireGo.activeSelf);
        Assert.True(gui.Loading_canvas.activeSelf);
        Assert.Equal("True", PlayerPrefs.GetString("Level2"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelClear"));
        // Ten frames later the totals still hold one addition only, timed with this level's saved
        // Timer_Game.
        Step(10);
        TotalsAdded(PlayerPrefs.GetFloat("Timer_Game"));
        Assert.True(PlayerPrefs.GetFloat("Timer_Game") > 1);
        // Counting the ten frames, 24.87 s after the clear nothing has loaded; 25.07 s after it,
        // Level2 loads.
        Seconds(24.7f);
        Assert.DoesNotContain("LoadLevel Level2", EngineHost.Events);
        Seconds(0.2f);
        Assert.Equal("LoadLevel Level2", LastEvent);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ClearingLevel2LeadsToLevel3()
    {
        BuildLevel("Level2", 2);
        Step(3); // the fire button is on from the first frame and starts in the second
        // Unlike Level1, clearing Level2 leaves the weapon on.
        Assert.Equal("True", PlayerPrefs.GetString("Level3"));
        Assert.True(weapon.activeSelf);
        // Counted from frame 3, another 25.1 s passes the 25 s wait.
        Seconds(25.1f);
        Assert.Equal("LoadLevel Level3", LastEvent);
    }

    [Fact]
    public void GameOverShowsItsScreenSavesTheStatsOnceAndStopsThePlayer()
    {
        // Only the time total is seeded, since the kill and bullet totals are not checked here.
        PlayerPrefs.SetFloat("Total_Timer", 50);
        BuildLevel("Level2");
        // 30 frames are 0.5 s of play, which is why the saved Timer_Game is above 0.4.
        Step(30);
        FireButton.MAX_HEALTH = 0;
        Step(5);
        Assert.True(DrawnTexture("game_over_text"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
        // Game over disables the player's control and hides the radar. Total_Timer still holds 50
        // plus this level's time only once, even after five game-over frames.
        Assert.False(control.enabled);
        Assert.False(gui.Radar.activeSelf);
        Assert.True(PlayerPrefs.GetFloat("Timer_Game") > 0.4f);
        Assert.Equal(50 + PlayerPrefs.GetFloat("Timer_Game"), PlayerPrefs.GetFloat("Total_Timer"));
        ClickOn(Style(18));
        Assert.Equal("LoadLevel menu", LastEvent);
        Assert.Empty(EngineHost.Errors);
    }
}
