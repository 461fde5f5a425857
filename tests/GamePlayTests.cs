/*
 * A shared scene for the helicopter/FPS levels and the tests of the GamePlay script on it. The
 * tests cover start-up resets and caps, pause and resume, and weapon switching by keys and
 * buttons. They also cover hit sounds, level clear and game over, with what each saves to
 * PlayerPrefs before a level loads. GamePlay's GUI is read through Style(i), the skin's custom
 * styles, with Drawn telling whether a style was drawn. GamePlay's counters and the hit flags are
 * static, so Level() and the tests set them before stepping.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The helicopter/FPS levels (Level7, Level8): a "Player"-tagged player with its controllers and
// GunHanddle holding the gun objects (only the first active), and GamePlay beside the level's
// CheckDestinationPoints and RadarSystem.
public abstract class FpsScene : Scene
{
    protected GamePlay play;
    protected GunHanddle hand;
    /// <summary>
    /// The Gun component of each object in hand.guns, in the same order.
    /// </summary>
    protected Gun[] guns;
    protected GameObject player;

    protected GUIStyle Style(int i) { return play.guiSkin.customStyles[i]; }

    protected void Level(string level = "Level7", int gunCount = 4)
    {
        EngineHost.SetLevels("menu", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8");
        EngineHost.SetLoadedLevel(level);
        // These hit and reload flags are static and would otherwise carry over from another test.
        Gun.ReloadBool = HeliDestroy.heliHitted = CollisionDetectionFireActivation.tankhitted = jetDestroy.jethitted = false;
        GunHanddle.GunIndex = 0;
        player = Make("Player", typeof(BoxCollider), typeof(FPSController), typeof(FPSInputController), typeof(GunHanddle));
        player.tag = "Player";
        hand = player.GetComponent<GunHanddle>();
        // Only gun0 starts active; with the default gunCount of 4, gun1 to gun3 are hidden.
        hand.guns = Enumerable.Range(0, gunCount).Select(i => i == 0 ? Child(player, "gun0", typeof(Gun)) : Hidden(Child(player, "gun" + i, typeof(Gun)))).ToArray();
        guns = hand.guns.Select(g => g.GetComponent<Gun>()).ToArray();
        play = Make("GamePlay", typeof(GamePlay), typeof(AudioSource), typeof(CheckDestinationPoints), typeof(RadarSystem)).GetComponent<GamePlay>();
        play.guiSkin = Skin(55);
        play.Canvas_GameObject = Hidden(Make("Canvas"));
        play.fpsController = player.GetComponent<FPSController>();
        play.fpsInputController = player.GetComponent<FPSInputController>();
        play.gunHandle = hand;
        play.REnable = play.GetComponent<RadarSystem>();
        play.hitSounds = new[] { Clip("hit0"), Clip("hit1") };
    }

    // Clicks the button drawn with style i; the frame after shows what the click did.
    protected void Tap(int i)
    {
        ClickOn(Style(i));
        Step();
    }

    /// <summary>
    /// True only while both controllers are on; pause and game over turn both off.
    /// </summary>
    protected bool Controls { get { return play.fpsController.enabled && play.fpsInputController.enabled; } }
}

public class GamePlayTests : FpsScene
{
    [Fact]
    public void StartFillsHealthResetsCountersAndCapsStores()
    {
        // Stores seeded above 99 are capped to 99 and the counters are reset to 0.
        PlayerPrefs.SetInt("RocketAmount", 150);
        PlayerPrefs.SetInt("HealthPacks", 120);
        GamePlay.Enemies_Counter = 4;
        GamePlay.Counter_Weapon = 2;
        GamePlay.score = 7;
        Level();
        Step(2);
        Assert.Equal(1000f, PlayerPrefs.GetFloat("PHealth"));
        Assert.Equal(0, GamePlay.Enemies_Counter + GamePlay.Counter_Weapon + GamePlay.score);
        Assert.Equal(99, PlayerPrefs.GetInt("RocketAmount"));
        Assert.Equal(99, PlayerPrefs.GetInt("HealthPacks"));
        Assert.Equal(99, play.CheckE.healthCounter);
        // The label shows health divided by ten and truncated, so 1000 reads 100 and 655 reads 65.
        Assert.Equal("100", Drawn(Style(0)).text);
        PlayerPrefs.SetFloat("PHealth", 655);
        Step();
        Assert.Equal("65", Drawn(Style(0)).text);
        Assert.Empty(EngineHost.Errors);
    }

    void Pause(string how)
    {
        if (how == "tap")
        {
            // The Began touch at (1190, 740) lasts one frame before it is cleared. Every way of
            // pausing ends with one more frame for the result to show.
            EngineHost.SetTouches(new Touch { position = new Vector2(1190, 740), phase = TouchPhase.Began });
            Step();
            EngineHost.SetTouches();
        }
        else if (how == "button") Tap(31);
        else EngineHost.Press("escape");
        Step();
    }

    [Theory]
    [InlineData("tap")]
    [InlineData("button")]
    [InlineData("escape")]
    public void PauseStopsTheGameAndResumeUndoesIt(string how)
    {
        Level();
        Step(2);
        Pause(how);
        Assert.True(GamePlay.isPause);
        Assert.False(Controls);
        Assert.False(play.REnable.enabled);
        Assert.Equal(0f, Time.timeScale);
        // Pause is also saved as the string True in PauseClicked, and the Style(17) resume button
        // is drawn only while paused.
        Assert.Equal("True", PlayerPrefs.GetString("PauseClicked"));
        Assert.NotNull(Drawn(Style(17)));
        Tap(17);
        Assert.False(GamePlay.isPause);
        Assert.True(Controls && play.REnable.enabled);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("False", PlayerPrefs.GetString("PauseClicked"));
        Assert.Null(Drawn(Style(17)));
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData(19, "Level7", 10)]
    [InlineData(18, "menu", 15)]
    public void PauseRestartOrMenuSavesStoresAndLoads(int button, string level, int totalKilled)
    {
        // With Killed 5 and Total_Killed 10, restart via Style(19) leaves the total at 10, while
        // the menu button Style(18) adds the level's kills for 15. Both buttons save the rocket
        // clip and health packs and restore timeScale.
        PlayerPrefs.SetInt("Killed", 5);
        PlayerPrefs.SetInt("Total_Killed", 10);
        Level();
        Step(2);
        Pause("button");
        play.GEnable.Clip = 7;
        play.CheckE.healthCounter = 3;
        EngineHost.TakeEvents();
        ClickOn(Style(button));
        Assert.Contains("LoadLevel " + level, EngineHost.Events);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(7, PlayerPrefs.GetInt("RocketAmount"));
        Assert.Equal(3, PlayerPrefs.GetInt("HealthPacks"));
        Assert.Equal(totalKilled, PlayerPrefs.GetInt("Total_Killed"));
    }

    /// <summary>
    /// A gun counts as current when the counter, the index, GamePlay's GEnable and the single
    /// active gun all agree on i.
    /// </summary>
    void AssertGun(int i)
    {
        Assert.Equal(i, GamePlay.Counter_Weapon);
        Assert.Equal(i, GunHanddle.GunIndex);
        Assert.Same(guns[i], play.GEnable);
        Assert.Equal(new[] { i }, Enumerable.Range(0, guns.Length).Where(g => guns[g].gameObject.activeSelf));
    }

    [Fact]
    public void KeysAndButtonsSwitchWeapons()
    {
        Level();
        Step(2);
        // The a key and the Style(53) button go to the next gun, and b and Style(54) go to the
        // previous one. At gun 0 the back button is not drawn and b does nothing.
        EngineHost.Press("a");
        AssertGun(1);
        Tap(53);
        AssertGun(2);
        EngineHost.Press("b");
        AssertGun(1);
        Tap(54);
        AssertGun(0);
        Assert.Null(Drawn(Style(54)));
        EngineHost.Press("b");
        AssertGun(0);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData("Level7", 0, 0)]
    [InlineData("Level1", 4, 3)]
    public void WeaponsWrapPastThreeOnlyInTheHeliLevelsAndHoldDuringReload(string level, int fourth, int gun)
    {
        Level(level);
        Step(2);
        for (int i = 0; i < 3; i++) EngineHost.Press("a");
        AssertGun(3);
        // A fourth press of a in Level7 wraps the counter to 0 and selects gun 0. In Level1 the
        // counter reaches 4, but there is no fifth gun, so gun 3 stays enabled.
        EngineHost.Press("a");
        Assert.Equal(fourth, GamePlay.Counter_Weapon);
        Assert.Same(guns[gun], play.GEnable);
        // While Gun.ReloadBool is set, a and b are ignored and the next button is hidden.
        Gun.ReloadBool = true;
        EngineHost.Press("a");
        EngineHost.Press("b");
        Assert.Null(Drawn(Style(53)));
        Assert.Equal(fourth, GamePlay.Counter_Weapon);
    }

    [Fact]
    public void EachHitFlagPlaysOneHitSoundAndIsCleared()
    {
        Level();
        Step(2);
        // Three frames per flag show that each flag plays one of the two hit clips once and is
        // cleared rather than replayed.
        HeliDestroy.heliHitted = true;
        Step(3);
        CollisionDetectionFireActivation.tankhitted = true;
        Step(3);
        jetDestroy.jethitted = true;
        Step(3);
        Assert.Equal(3, EngineHost.Events.Count(e => e == "PlayOneShot hit0" || e == "PlayOneShot hit1"));
        Assert.False(HeliDestroy.heliHitted || CollisionDetectionFireActivation.tankhitted || jetDestroy.jethitted);
    }

    [Fact]
    public void TenHelicoptersDownClearLevel7AndOpenLevel8()
    {
        PlayerPrefs.SetFloat("gamebestscore", 5000);
        Level();
        Step(2);
        guns[0].Clip = 6;
        GamePlay.score = 12;
        StatisticsAll.moneyAll = 50;
        // Ten kills clear Level7 after between 3.9 and 4.1 s. At that point LevelClear is set, the
        // best score is raised above 5000, gun 0's Clip of 6 is saved as RocketAmount and controls
        // are disabled.
        GamePlay.Enemies_Counter = 10;
        Seconds(3.9f);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelClear"));
        Seconds(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelClear"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
        Assert.Equal(11700f, PlayerPrefs.GetFloat("gamebestscore"));
        Assert.Equal(6, PlayerPrefs.GetInt("RocketAmount"));
        Assert.False(Controls);
        // Level8 is loaded between 28.8 and 29.2 s after the kills, and its pref unlocks it.
        Seconds(24.7f);
        Assert.DoesNotContain("LoadLevel Level8", EngineHost.Events);
        Seconds(0.4f);
        Assert.Contains("LoadLevel Level8", EngineHost.Events);
        Assert.Equal("True", PlayerPrefs.GetString("Level8"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void Level8NeedsFifteenKeepsABetterBestAndReturnsToMenu()
    {
        PlayerPrefs.SetFloat("gamebestscore", 50000);
        Level("Level8");
        Step(2);
        // Level8 needs 15 kills, so 14 do not clear it within 5 s. A stored best of 50000 is kept,
        // and clearing returns to the menu instead of a next level.
        GamePlay.Enemies_Counter = 14;
        Seconds(5);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelClear"));
        GamePlay.Enemies_Counter = 15;
        Seconds(29.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelClear"));
        Assert.Equal(50000f, PlayerPrefs.GetFloat("gamebestscore"));
        Assert.Equal("LoadLevel menu", EngineHost.Events.Last());
    }

    [Theory]
    [InlineData(19, "Level7")]
    [InlineData(18, "menu")]
    public void NoHealthIsGameOverThenRestartOrMenu(int button, string level)
    {
        PlayerPrefs.SetInt("Killed", 5);
        PlayerPrefs.SetInt("Total_Killed", 10);
        Level();
        Step(2);
        // Zero health ends the game within five frames. The level's 5 kills join Total_Killed for
        // 15, one death is counted, time stops, and the controls and health label go away. Either
        // button restarts time as it loads its level.
        PlayerPrefs.SetFloat("PHealth", 0);
        Step(5);
        Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelClear"));
        Assert.Equal(15, PlayerPrefs.GetInt("Total_Killed"));
        Assert.Equal(1, PlayerPrefs.GetInt("Total_Player_Deaths"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Controls);
        Assert.Null(Drawn(Style(0)));
        ClickOn(Style(button));
        Assert.Equal("LoadLevel " + level, EngineHost.Events.Last());
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(EngineHost.Errors);
    }
}
