/*
 * Drives each jeep level script through a run and checks what it leaves behind. Level builds the
 * jeep and the level script; the helpers place trigger glows and named objects; Step and Seconds
 * then advance the engine host between asserts on active objects, drawn GUI styles, recorded
 * events and PlayerPrefs keys. Objects wake only at the first Step, so every test steps once
 * before clicking anything, and ClickOn can only hit a style drawn in the last OnGUI pass.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The jeep levels: ArmyPickingScriptN beside CanControlScript on the jeep.
public class ArmyPickingTests : JeepScene
{
    // GlowPoint1..n are the pickup triggers "Majic", "Majic1".., 50 apart along z.
    void Glows(int n)
    {
        // Glow i sits at z = 50·(i+1) and is tagged "Majic" for i = 0, then "Majic" + i, so n = 3
        // gives Majic, Majic1 and Majic2 at z 50, 100 and 150; the 10 by 10 trigger box holds the
        // jeep's origin once the jeep is moved onto that z.
        for (int i = 0; i < n; i++)
        {
            GameObject glow = G("GlowPoint" + (i + 1));
            glow.tag = i == 0 ? "Majic" : "Majic" + i;
            var box = glow.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(10, 1, 10);
            glow.transform.position = new Vector3(0, 0, 50 * (i + 1));
        }
    }

    // The pickup sound plays once as the jeep waits in a glow.
    void Visit(int glow, float seconds)
    {
        // Clearing the events first makes the count cover only this visit. Moving the jeep to z =
        // 50·glow puts it on the centre of GlowPoint{glow} as Glows placed it, and a count of
        // exactly one shows the sound does not repeat while the jeep waits.
        EngineHost.TakeEvents();
        jeep.transform.position = new Vector3(0, 0, 50 * glow);
        Seconds(seconds);
        Assert.Equal(1, EngineHost.Events.Count(e => e == "PlayOneShot GlowPickSound"));
    }

    // The skip button (style 25) ends the intro, the key (style 20) starts the engine.
    void SkipAndIgnite()
    {
        // The first Step wakes the scene and draws the intro; the second draws the key once the
        // skip has taken effect. ClickOn reads its rect from the last OnGUI pass, so each click
        // needs a Step after whatever change draws its target. The closing Seconds and Step cover
        // the one-second delay before the controls come on.
        Step();
        ClickOn(ui.customStyles[25]);
        Step();
        ClickOn(ui.customStyles[20]);
        Seconds(1);
        Step();
    }

    /// <summary>
    /// Moves only along x, off the z line that the glows and the jeep use.
    /// </summary>
    void Put(string field, float x) { G(field).transform.position = new Vector3(x, 0, 0); }

    /// <summary>
    /// Joins every text drawn with style 28 in the last pass, which is how the countdown is read,
    /// e.g. "2:59" just after ignition on level 1.
    /// </summary>
    string Clock() { return string.Concat(EngineHost.Drawn.Where(d => d.style == ui.customStyles[28]).Select(d => d.text)); }

    /// <summary>
    /// Level 4 passes null because it sets no cleared key; the canvas check needs one more Step
    /// after the flags are set.
    /// </summary>
    void Completed(string cleared)
    {
        if (cleared != null) Assert.Equal("True", PlayerPrefs.GetString(cleared));
        Assert.Equal("True", PlayerPrefs.GetString("LevelComplete"));
        Step();
        Assert.True(car.Canvas_gameobject.activeSelf);
    }

    [Fact]
    public void Level1RunsFromTheIntroToLevelComplete()
    {
        Level(typeof(ArmyPickingScript1));
        Glows(2);
        Put("BusEndPoint", 20); Put("ArmyMan1", 35); Put("BusEndPoint1", -20); Put("ArmyMan3", -35);
        // After the first wake the intro is showing. Escape skips it without the skip button, and
        // the key can be clicked at once because it was drawn in that same pass.
        Step();
        Assert.True(G("AutoTyping").activeSelf);
        EngineHost.Press("escape");
        Assert.False(G("AutoTyping").activeSelf);
        ClickOn(ui.customStyles[20]);
        Assert.True(G("Ignition_Sound").activeSelf);
        Assert.NotNull(GameObject.Find("SmokeEngine(Clone)"));
        // Ignition starts the sound and smoke at once, but driving stays off until a second has
        // passed.
        Assert.False(car.enabled);
        Seconds(1);
        Step();
        Assert.True(car.enabled && G("Apache1").activeSelf && G("Apache3").activeSelf);
        Assert.Equal("True", PlayerPrefs.GetString("StartButton"));
        Assert.Equal("2:59", Clock());
        Visit(1, 3.1f);
        // While the jeep waits in a glow, every wheel is braked at 100.
        Assert.All(wheels, w => Assert.Equal(100f, w.brakeTorque));
        Vector3 soldier = G("ArmyMan1").transform.position;
        // Over 30 frames the soldier moves 2.5 units; a second later he is hidden and the next
        // soldier is shown.
        Step(30);
        Assert.Equal(2.5f, Vector3.Distance(soldier, G("ArmyMan1").transform.position), 0.001);
        Seconds(1);
        Assert.False(G("ArmyMan1").activeSelf);
        Assert.True(G("ArmyMan2").activeSelf);
        Visit(2, 3.1f);
        Assert.True(G("ArmyMan3").activeSelf);
        Seconds(1.1f);
        Completed("Level2Cleared");
    }

    [Fact]
    public void Level2RunsFromTheIntroToLevelComplete()
    {
        Level(typeof(ArmyPickingScript2));
        Glows(4);
        Put("BusEndPoint", 20); Put("ArmyMan1", 35);
        SkipAndIgnite();
        Assert.True(car.enabled && G("Apache1").activeSelf);
        Assert.Equal("2:49", Clock());
        Visit(1, 4.5f);
        Assert.True(G("ArmyMan5").activeSelf && !G("ArmyMan1").activeSelf);
        Visit(2, 3.1f);
        Visit(3, 3.1f);
        Visit(4, 5.1f);
        // Completion lags the last pickup: it is not yet set after 5.1 s in the fourth glow, but
        // it is set 2 s later.
        Assert.NotEqual("True", PlayerPrefs.GetString("LevelComplete"));
        Seconds(2);
        Completed("Level3Cleared");
    }

    [Fact]
    public void Level3RunsFromTheIntroToLevelComplete()
    {
        Level(typeof(ArmyPickingScript3));
        Glows(4);
        Put("BusEndPoint", 20); Put("ArmyMan1", 45);
        SkipAndIgnite();
        Assert.True(car.enabled && G("Heli1").activeSelf && G("Heli2").activeSelf);
        Assert.Equal("1:59", Clock());
        Visit(1, 4.5f);
        Assert.True(G("ArmyMan6").activeSelf && !G("ArmyMan1").activeSelf);
        Visit(2, 3.1f);
        Visit(3, 3.1f);
        Visit(4, 3.1f);
        Seconds(2);
        Completed("Level5Cleared");
    }

    [Fact]
    public void Level4RunsFromTheIntroToLevelCompleteWithNoClock()
    {
        Level(typeof(ArmyPickingScript4));
        Glows(1);
        Step();
        EngineHost.SetTouches(Finger(250, 220, TouchPhase.Began)); // on the key, hidden in the intro
        Step();
        Assert.False(G("Ignition_Sound").activeSelf);
        EngineHost.SetTouches(Finger(140, 120, TouchPhase.Began)); // on the skip rect
        Step();
        // Clearing the touches keeps the same Began touch from counting again on the next frame.
        EngineHost.SetTouches();
        Assert.False(G("AutoTyping").activeSelf);
        Step();
        EngineHost.SetTouches(Finger(250, 220, TouchPhase.Began)); // the key
        Step();
        EngineHost.SetTouches();
        Seconds(1);
        Step();
        Assert.True(car.enabled && G("Heli1").activeSelf && G("Heli3").activeSelf);
        // Level 4 draws nothing in the clock style, which matches the theory row in which its
        // countdown never ends the game.
        Assert.Null(Drawn(ui.customStyles[28]));
        Visit(1, 3.1f);
        Assert.True(G("ArmyManGlow2").activeSelf);
        Seconds(3);
        Completed(null);
    }

    [Fact]
    public void Level5RunsFromTheIntroToLevelComplete()
    {
        Level(typeof(ArmyPickingScript5));
        Glows(2);
        Put("BusEndPoint", 20); Put("ArmyManGlow2", 45);
        SkipAndIgnite();
        Assert.True(car.enabled && G("EnemyHeli").activeSelf);
        Assert.Equal("2:29", Clock());
        Visit(1, 4.5f);
        Assert.True(G("ArmyMan1").activeSelf && !G("ArmyManGlow2").activeSelf);
        Visit(2, 3.1f);
        Assert.True(F<Helitranslate1>("HeliTranslateScript").enabled && G("HeliAnimationCamera").activeSelf);
        Seconds(2);
        Completed("Level4Cleared");
    }

    [Theory]
    [InlineData(typeof(ArmyPickingScript1), 179f, true)]
    [InlineData(typeof(ArmyPickingScript2), 169f, true)]
    [InlineData(typeof(ArmyPickingScript3), 116f, true)] // game over at 4 s left
    [InlineData(typeof(ArmyPickingScript5), 149f, true)]
    [InlineData(typeof(ArmyPickingScript4), 479f, false)]
    public void TheCountdownEndsTheGame(Type script, float over, bool ends)
    {
        Level(script);
        // Level 4's key is style 60 and the others use style 20. The game must still be on half a
        // second before over and, where ends is true, over half a second after it; for level 1
        // that means checks at 178.5 s and 179.5 s.
        Ignite(script == typeof(ArmyPickingScript4) ? 60 : 20);
        Seconds(over - 0.5f);
        Assert.False(CanControlScript.GameOver);
        Seconds(1);
        Assert.Equal(ends, CanControlScript.GameOver);
    }

    [Theory]
    [InlineData(typeof(ArmyPickingScript1), 100f, "HitPoint", "HitPoint1", "Mine1")]
    [InlineData(typeof(ArmyPickingScript1), 100f, "HitPoint1", "HitPoint", "Mine1")]
    [InlineData(typeof(ArmyPickingScript2), 70f, "HitPoint", "HitPoint1", "Mine1")]
    [InlineData(typeof(ArmyPickingScript2), 70f, "HitPoint1", "HitPoint", "Mine1")]
    [InlineData(typeof(ArmyPickingScript3), 70f, "HitPoint3", "HitPoint4", "Mine2")]
    [InlineData(typeof(ArmyPickingScript5), 70f, "HitPoint", "HitPoint1", "Mine1")]
    public void AMineBlowsUpTheJeepAndDisarmsTheOthers(Type script, float warning, string mine, string other, string blast)
    {
        Level(script);
        Ignite();
        CameraShake shake = script == typeof(ArmyPickingScript3) ? null : F<CameraShake>("CameraShakeScript");
        // The jeep sits at the origin, so a mine at warning + 1 ahead draws no warning and one at
        // warning − 1 draws "Avoid Land Mines"; for level 1 that is z 101 against z 99.
        G(mine).transform.position = new Vector3(0, 0, warning + 1);
        Step();
        Assert.Null(Drawn(ui.customStyles[27]));
        G(mine).transform.position = new Vector3(0, 0, warning - 1);
        Step();
        Assert.Equal("Avoid Land Mines", Drawn(ui.customStyles[27]).text);
        G(mine).transform.position = new Vector3(0, 0, 8);
        Step(3);
        // At z 4 the mine goes off. The brakes come on at once, but the jeep is hidden only after
        // a further second and two frames, when one explosion, its blast clone and the wreck
        // appear.
        G(mine).transform.position = new Vector3(0, 0, 4);
        Step();
        Assert.All(wheels, w => Assert.Equal(100f, w.brakeTorque));
        Seconds(1);
        Assert.True(G("ArmyJeepGameObject").activeSelf);
        Step(2);
        Assert.False(G("ArmyJeepGameObject").activeSelf);
        Assert.NotNull(GameObject.Find(blast + "(Clone)"));
        Assert.NotNull(GameObject.Find("ArmyJeepDestructionPrefab(Clone)"));
        Assert.Equal(1, EngineHost.Events.Count(e => e == "PlayOneShot BombExplosionSound"));
        // TakeEvents returns and clears the events, so the later checks see only new ones:
        // vibration stops within a second, health drops by 100 only once and the shake turns off.
        Assert.Contains("Vibrate", EngineHost.TakeEvents());
        Assert.True(shake == null || shake.enabled);
        Seconds(1);
        Assert.DoesNotContain("Vibrate", EngineHost.Events);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerHealth")); // 100 less, once
        Assert.True(shake == null || !shake.enabled);
        // Putting the other mine on the jeep and waiting 1.5 s without any vibration shows that
        // the blast disarmed it.
        G(other).transform.position = jeep.transform.position;
        EngineHost.TakeEvents();
        Seconds(1.5f);
        Assert.DoesNotContain("Vibrate", EngineHost.Events);
    }

    [Fact]
    public void Level3BlowsUpItsHousesOnItsTimer()
    {
        Level(typeof(ArmyPickingScript3));
        Ignite();
        // Timed from ignition: both houses still stand at 93 s, House1 is gone by 101 s with the
        // destruction camera on, and House2 is gone by 111 s.
        Seconds(93);
        Assert.True(G("House1").activeSelf && G("House2").activeSelf);
        Seconds(8);
        Assert.False(G("House1").activeSelf);
        Assert.True(G("House2").activeSelf && G("DestructionAnimationCamera").activeSelf);
        Seconds(10);
        Assert.False(G("House2").activeSelf);
    }
}
