/*
 * Drives the menu scripts through their immediate-mode GUI. Each test builds a menu object with a
 * skin of numbered custom styles, steps frames, and clicks the centre of whatever was last drawn
 * with a given style. Results are read from PlayerPrefs, static flags on the menu classes, audio
 * state and the host's event list, where scene loads, quits and URL openings appear as strings.
 * MenuManager tests wait 120 frames after each click, while MainMenu tests wait a single frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuManagerTests : Scene
{
    MenuManager menu;
    GUIStyle[] styles;

    /// <summary>
    /// Wires every field MenuManager reads before the first Step, because objects made by Make only
    /// wake at that Step. The trailing 120 frames let the GUI reach its resting layout before any
    /// click.
    /// </summary>
    void Build()
    {
        // Index 0 is the menu scene and indices 1 to 5 are the levels, so a load shows up as
        // "LoadLevel LevelN".
        EngineHost.SetLevels("menu", "Level1", "Level2", "Level3", "Level4", "Level5");
        // isQuit is static and outlives each test, so it is cleared to keep an earlier quit prompt
        // from carrying over.
        MenuManager.isQuit = false;
        GameObject go = Make("Menu", typeof(MenuManager), typeof(AudioSource));
        menu = go.GetComponent<MenuManager>();
        menu.music = go.GetComponent<AudioSource>();
        menu.guiSkin = Skin(40);
        menu.Button_Clicked = Clip("Click");
        menu.locked = Tex("locked");
        menu.background_menus = Make("background_menus");
        menu.Apache_Sol_Smoke = Make("Apache_Sol_Smoke");
        styles = menu.guiSkin.customStyles;
        Step(120);
    }

    /// <summary>
    /// Clicks a style, then waits 120 frames so the screen it opens has been drawn and settled
    /// before the next style is looked up.
    /// </summary>
    void Open(int style)
    {
        ClickOn(styles[style]);
        Step(120);
    }

    [Theory]
    [InlineData(null, true)]
    [InlineData("False", false)]
    public void StartWritesMissingSoundPrefsAsOn(string stored, bool on)
    {
        // The null case leaves both keys unset, so Start must write them as True. A stored False
        // must be kept, and it must switch the music off and set the listener volume to 0.
        if (stored != null)
        {
            PlayerPrefs.SetString("MusicOn", stored);
            PlayerPrefs.SetString("SoundOn", stored);
        }
        Build();
        Assert.Equal(on ? "True" : "False", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal(on ? "True" : "False", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal(on, menu.music.enabled);
        Assert.Equal(on ? 1f : 0f, AudioListener.volume);
    }

    [Fact]
    public void SettingsToggleMusicAndSoundAndClose()
    {
        Build();
        // Clicking settings and then the music toggle's final spot straight away changes nothing,
        // because the toggle has not slid there yet. Only after the wait does style 11 turn music
        // off.
        ClickOn(styles[4]);
        EngineHost.Click(180, 280);  // where the music toggle ends up, before it has slid in
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Step(120);
        // Styles 11 and 12 switch music off and on. Styles 13 and 14 do the same for sound, which
        // also moves AudioListener.volume between 0 and 1. Style 21 closes settings and brings
        // back the main screen's style 1.
        Open(11);
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.False(menu.music.enabled);
        Open(12);
        Assert.True(menu.music.enabled);
        Open(13);
        Assert.Equal(("False", 0f), (PlayerPrefs.GetString("SoundOn"), AudioListener.volume));
        Open(14);
        Assert.Equal(("True", 1f), (PlayerPrefs.GetString("SoundOn"), AudioListener.volume));
        Open(21);
        Assert.False(menu.issetting);
        Assert.NotNull(Drawn(styles[1]));
    }

    [Fact]
    public void EscapeClosesSettingsBeforeOpeningTheQuitPrompt()
    {
        Build();
        Open(4);
        // The first escape only closes the open settings panel; the quit prompt needs a second
        // press.
        EngineHost.Press("escape");
        Assert.False(menu.issetting);
        Assert.False(MenuManager.isQuit);
        EngineHost.Press("escape");
        Assert.True(MenuManager.isQuit);
    }

    [Fact]
    public void LevelOneLoadsFromTheLevelScreen()
    {
        Build();
        Open(1);
        Assert.True(MenuManager.levelScreen);
        Open(22);
        Assert.Contains("LoadLevel Level1", EngineHost.Events);
    }

    [Theory]
    [InlineData(23, 2)]
    [InlineData(24, 3)]
    [InlineData(34, 4)]
    [InlineData(35, 5)]
    public void LevelNOpensOnlyOnceTheLevelBeforeIsCleared(int style, int level)
    {
        // LevelStatus counts cleared levels. For level 3 the test stores 1, sees the lock and no
        // load, then stores 2 and expects "LoadLevel Level3".
        PlayerPrefs.SetInt("LevelStatus", level - 2);
        Build();
        Open(1);
        Rect button = Drawn(styles[style]).rect;
        // A lock belongs to the button when the locked texture is drawn inside the button's
        // vertical span.
        Assert.Contains(EngineHost.Drawn, d => d.texture == "locked" && d.rect.y > button.y && d.rect.y < button.y + button.height);
        Open(style);
        Assert.DoesNotContain(EngineHost.Events, e => e.StartsWith("LoadLevel"));

        // The menu must re-read the pref while drawing, because 120 frames without a rebuild are
        // enough for the lock to disappear.
        PlayerPrefs.SetInt("LevelStatus", level - 1);
        Step(120);
        Assert.DoesNotContain(EngineHost.Drawn, d => d.texture == "locked" && d.rect.y > button.y && d.rect.y < button.y + button.height);
        Open(style);
        Assert.Contains("LoadLevel Level" + level, EngineHost.Events);
    }

    [Fact]
    public void BackLeavesTheLevelScreen()
    {
        Build();
        Open(1);
        Open(21);
        Assert.False(MenuManager.levelScreen);
        Assert.NotNull(Drawn(styles[4]));
    }

    [Fact]
    public void QuitPromptQuitsOrReturns()
    {
        Build();
        // Escape on the main screen raises the quit prompt. Style 10 dismisses it without a Quit
        // event, and style 9 quits.
        EngineHost.Press("escape");
        Step(120);
        Open(10);
        Assert.False(MenuManager.isQuit);
        Assert.DoesNotContain("Quit", EngineHost.Events);
        EngineHost.Press("escape");
        Step(120);
        Open(9);
        Assert.Contains("Quit", EngineHost.Events);
    }

    [Fact]
    public void DeveloperPageOpensItsUrl()
    {
        Build();
        Open(8);
        // Only the prefix of the opened URL is checked.
        Assert.Contains(EngineHost.Events, e => e.StartsWith("OpenURL https://play.google.com/store/apps/developer"));
    }
}

public class MainMenuTests : Scene
{
    MainMenu menu;
    GUIStyle[] styles;

    /// <summary>
    /// MainMenu needs only its skin, and a single frame per step is enough for it to redraw.
    /// </summary>
    void Build()
    {
        EngineHost.SetLevels("menu", "Level1");
        menu = Make("MainMenu", typeof(MainMenu)).GetComponent<MainMenu>();
        menu.skin = Skin(20);
        styles = menu.skin.customStyles;
        Step();
    }

    void Open(int style)
    {
        ClickOn(styles[style]);
        Step();
    }

    [Fact]
    public void PlayLoadsLevelOneAndShareAndMoreGamesOpenUrls()
    {
        Build();
        // The clicks run in the order share, more games, play, and the event list keeps that
        // order, so the scene load comes last.
        Open(2);
        Open(3);
        Open(0);
        Assert.Equal(3, EngineHost.Events.Count);
        Assert.StartsWith("OpenURL http://www.facebook.com/sharer", EngineHost.Events[0]);
        Assert.StartsWith("OpenURL https://play.google.com/store/apps/developer", EngineHost.Events[1]);
        Assert.Equal("LoadLevel Level1", EngineHost.Events[2]);
    }

    [Fact]
    public void HelpStaysUntilEscapeIsHeld()
    {
        Build();
        Open(4);
        Assert.True(menu.helpScreen);
        Assert.Null(Drawn(styles[0]));
        // SetKey holds escape down rather than pressing it once. After two frames the help screen
        // is gone and the play style 0 is drawn again.
        EngineHost.SetKey("escape", true);
        Step(2);
        Assert.False(menu.helpScreen);
        Assert.NotNull(Drawn(styles[0]));
    }

    [Fact]
    public void ExitScreenQuitsOnYesAndReturnsOnBackAndNo()
    {
        Build();
        // Both style 6 and style 8 must leave the exit screen without quitting. Only style 7,
        // after reopening the screen with style 5, gives the single Quit event.
        foreach (int back in new[] { 6, 8 })
        {
            Open(5);
            Open(back);
            Assert.False(menu.exit);
        }
        Open(5);
        Open(7);
        Assert.Equal(new[] { "Quit" }, EngineHost.Events);
    }

    [Fact]
    public void SettingsTogglesFlipOncePerClick()
    {
        // Sound starts at 1 and Music is unset, so one click on each gives (0, 1). A second sound
        // click gives 1 again, which shows that each click flips the value exactly once.
        PlayerPrefs.SetInt("Sound", 1);
        Build();
        Open(1);
        Rect sound = EngineHost.Drawn.First(d => d.style == styles[19]).rect;
        Rect music = EngineHost.Drawn.First(d => d.style == styles[18]).rect;
        EngineHost.Click(sound.center.x, sound.center.y);
        EngineHost.Click(music.center.x, music.center.y);
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music")));
        EngineHost.Click(sound.center.x, sound.center.y);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Open(6);
        Assert.False(menu.Settings);
    }
}

public class MenuPracticeTests : Scene
{
    [Fact]
    public void ItsButtonSitsAtTheCentreAndChangesNothing()
    {
        var practice = Make("Practice", typeof(Menu_Practice)).GetComponent<Menu_Practice>();
        practice.skin = Skin(34);
        Step();
        GUIDrawn button = Drawn(practice.skin.customStyles[33]);
        // The button's top-left is expected at (640, 400), and clicking it must raise neither
        // events nor errors.
        Assert.Equal((640f, 400f), (button.rect.x, button.rect.y));
        ClickOn(practice.skin.customStyles[33]);
        Assert.Empty(EngineHost.Events);
        Assert.Empty(EngineHost.Errors);
    }
}
