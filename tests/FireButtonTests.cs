/*
 * Tests of the FireButton script in the ShooterLevel scene. Each test builds the level with
 * BuildFireButton and advances frames with Step or Seconds. It feeds keys, touches, taps and GUI
 * clicks through EngineHost, then checks FireButton's and Gun's static counters, animations,
 * spawned and destroyed objects, PlayerPrefs and the recorded sound events. Because those counters
 * are static, a test that needs a known start writes them itself before the first Step. Frame
 * counts and Seconds waits agree at 60 frames a second: the 90-frame reload below is the same
 * reload that Seconds(1.5f) waits for.
 */
using UnityEngine;
using Xunit;

public class FireButtonTests : ShooterLevel
{
    [Fact]
    public void StartLoadsSixtyRoundsPlacesTheButtonAndStopsTheVehicles()
    {
        BuildFireButton();
        // Both counters are zeroed first, so the 60 asserted below can only come from Start
        // loading them, not from what an earlier test left behind.
        Gun.currentRounds = FireButton.bulletCount = 0;
        Step();
        Assert.Equal(60, FireButton.bulletCount);
        Assert.Equal(60, Gun.currentRounds);
        Assert.Equal(new Rect(1024, 80, 128, 128), fire.guiTexture.pixelInset);
        Assert.Equal(20, soldier.animation["ShootFront"].layer);
        // After Start, the jeep's three rotation scripts and the helicopter's three must all be
        // disabled, so the vehicles stand still.
        Assert.False(fire.Jeeprotate.enabled || fire.JeepLeftTyre.enabled || fire.JeepRightTyre.enabled);
        Assert.False(fire.apacherotate.enabled || fire.backwingrotate.enabled || fire.wingrotate.enabled);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HoldingXSpendsARoundAFrameAndKillsTheEnemy2InSight()
    {
        BuildFireButton();
        GameObject enemy = Enemy("Enemy2");
        Step();
        EngineHost.SetKey("x", true);
        // With x held, each of the three frames fires once: 60 - 3 = 57 rounds, three bullets
        // counted and three fire sounds.
        Step(3);
        Assert.Equal(57, Gun.currentRounds);
        Assert.Equal(3, FireButton.Bullets_Counter);
        Assert.Equal(3, Count("PlayOneShot fire"));
        Assert.True(gunFire.activeSelf);
        Assert.True(enemy.animation.IsPlaying("Daying_on_back"));
        // Three shots reach the enemy yet killed is 1, so an Enemy2 that is already dying is not
        // counted again.
        Assert.Equal(1, FireButton.killed);
        EngineHost.SetKey("x", false);
        // Frames 1 to 3 had the key down, Step(69) runs frames 4 to 72 and the next Step is frame
        // 73. The muzzle flash is already off, and the dead enemy survives frame 72 but not 73,
        // about the Seconds(1.2f) that the single-shot tests wait for removal.
        Step(69);
        Assert.False(gunFire.activeSelf);
        Assert.True(enemy);
        Step();
        Assert.False(enemy);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ATouchOnTheButtonFiresAndKillsTheEnemy1InSightWithoutCountingIt()
    {
        // The platform is set before BuildFireButton so the level starts as Android, where this
        // test fires by touch.
        Application.platform = RuntimePlatform.Android;
        BuildFireButton();
        GameObject enemy = Enemy("Enemy1");
        Step();
        // On the fire button, 1090..1263 from the left and 80..253 from the bottom.
        EngineHost.SetTouches(new Touch { position = new Vector2(1170, 160), phase = TouchPhase.Stationary });
        Step(2);
        Assert.Equal(58, Gun.currentRounds);
        Assert.Equal(2, FireButton.Bullets_Counter);
        Assert.Equal(2, Count("PlayOneShot fire"));
        Assert.True(gunFire.activeSelf);
        Assert.True(enemy.animation.IsPlaying("Daying_on_back"));
        // The death animation plays but killed stays 0: direct fire on Enemy1 is not counted,
        // while a drum blast does count Enemy1 in the tests below.
        Assert.Equal(0, FireButton.killed);
        // Moving the touch to x 900, left of the button's 1090 edge, stops fire, so rounds stay at
        // 58. The enemy is gone after 2 + 71 = 73 frames, as in the key test.
        EngineHost.SetTouches(new Touch { position = new Vector2(900, 160), phase = TouchPhase.Stationary });
        Step(71);
        Assert.Equal(58, Gun.currentRounds);
        Assert.False(gunFire.activeSelf);
        Assert.False(enemy);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData("dirt")]
    [InlineData("metal")]
    [InlineData("wood")]
    [InlineData("snow")]
    [InlineData("concrete")]
    [InlineData("water")]
    public void AShotSurfaceShowsItsEffectForAQuarterSecond(string surface)
    {
        BuildFireButton();
        Target(surface);
        Step();
        // One press fires one shot at the target, which spawns that surface's effect as a clone at
        // the hit point asserted next.
        EngineHost.Press("x");
        GameObject effect = GameObject.Find(surface + "(Clone)");
        Assert.Equal(new Vector3(0, 0, 9.5f), effect.transform.position);
        // The effect outlives 13 more frames and is gone after the 14th, so a change to the
        // effect's lifetime breaks these counts.
        Step(13);
        Assert.True(effect);
        Step();
        Assert.False(effect);
        // Only the metal surface also plays the metal clip at the hit point; the other five play
        // none.
        Assert.Equal(surface == "metal" ? 1 : 0, Count("PlayClipAtPoint metal"));
    }

    [Theory]
    [InlineData(80, 1)]
    [InlineData(101, 0)]
    public void AShotDrumBlastsOnceAndKillsTheEnemy1Within100(float x, int kills)
    {
        BuildFireButton();
        Target("drum");
        // The cases 80 and 101 sit on either side of the 100 named in the test: the nearer Enemy1
        // is killed and counted, the farther one is untouched.
        GameObject enemy = Enemy("Enemy1", x);
        Step();
        EngineHost.Press("x");
        // The first blast clone is renamed, so the Find below can only see a blast spawned by the
        // second shot; none appears, so a drum blasts once.
        GameObject.Find("blast(Clone)").name = "blast";
        Assert.Equal(kills, FireButton.killed);
        Assert.Equal(kills == 1, enemy.animation.IsPlaying("Daying_on_back"));
        EngineHost.Press("x");
        Assert.False(GameObject.Find("blast(Clone)"));
        // After 1.2 s the killed enemy has been destroyed while the untouched one still exists.
        Seconds(1.2f);
        Assert.Equal(kills == 0, (bool)enemy);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ADrumShotAfterItsBlastHasKilledEnemy1LeavesTheGunFiring()
    {
        BuildFireButton();
        Target("drum");
        GameObject enemy = Enemy("Enemy1", 80);
        Step();
        EngineHost.Press("x");
        Assert.Equal(1, FireButton.killed);
        // Waiting 1.3 s gives the blast-killed enemy time to be destroyed before the drum is shot
        // again.
        Seconds(1.3f);
        Assert.False(enemy);
        // A second shot at the spent drum, with its enemy gone, must leave the gun working: six
        // held frames still spend six rounds, killed stays 1 and no error is logged.
        EngineHost.Press("x");
        int rounds = Gun.currentRounds;
        EngineHost.SetKey("x", true);
        Step(6);
        Assert.Equal(rounds - 6, Gun.currentRounds);
        Assert.Equal(1, FireButton.killed);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AnEmptyGunReloadsInOneAndAHalfSecondsAndFreesMovementAtTwoAndAHalf()
    {
        BuildFireButton();
        Step();
        EngineHost.SetKey("x", true);
        // Sixty held frames empty the 60-round gun. The 61st finds it empty, starts the reload
        // animation and disables movement control.
        Step(61);
        EngineHost.SetKey("x", false);
        Assert.True(soldier.animation.IsPlaying("StandingReloadM4"));
        Assert.False(control.enabled);
        // The reload takes 90 frames from frame 61: after 89 more the gun is still empty, and on
        // the 90th it holds 60 again, which is 1.5 s.
        Step(89);
        Assert.Equal(0, Gun.currentRounds);
        Step();
        Assert.Equal(60, Gun.currentRounds);
        Assert.Equal(60, FireButton.bulletCount);
        // There are 60 fire sounds, one per round; the empty 61st frame played none.
        Assert.Equal(60, Count("PlayOneShot fire"));
        // Control returns 150 frames (2.5 s) after the reload began: 90 + 59 frames still leave it
        // off, and the next frame turns it on.
        Step(59);
        Assert.False(control.enabled);
        Step();
        Assert.True(control.enabled);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HoldingIReloadsAFullGunToo()
    {
        BuildFireButton();
        Step();
        // One shot leaves 59 rounds. Pressing i reloads anyway and disables control, and after 1.5
        // s the gun is full again.
        EngineHost.Press("x");
        EngineHost.Press("i");
        Assert.False(control.enabled);
        Assert.Equal(59, Gun.currentRounds);
        Seconds(1.5f);
        Assert.Equal(60, Gun.currentRounds);
    }

    [Fact]
    public void ZoomNarrowsTheViewAndTheCameraButtonWidensIt()
    {
        BuildFireButton();
        Step();
        // The z key toggles the field of view between 10 and 60 and stores the state in the Zoomed
        // pref as the strings True and False.
        EngineHost.Press("z");
        Assert.Equal(10, Camera.main.fieldOfView);
        Assert.Equal("True", PlayerPrefs.GetString("Zoomed"));
        EngineHost.Press("z");
        Assert.Equal(60, Camera.main.fieldOfView);
        Assert.Equal("False", PlayerPrefs.GetString("Zoomed"));
        // The Style(62) button sets a middle view of 40. The tap at (960, 700) changes nothing
        // until the Availabel_Zoom pref is the string True, after which it zooms to 10.
        ClickOn(Style(62));
        Assert.Equal(40, Camera.main.fieldOfView);
        Tap(960, 700);
        Assert.Equal(40, Camera.main.fieldOfView);
        PlayerPrefs.SetString("Availabel_Zoom", "True");
        Tap(960, 700);
        Assert.Equal(10, Camera.main.fieldOfView);
    }

    [Fact]
    public void TheCrouchButtonCrouchesAndTheRunButtonStands()
    {
        BuildFireButton();
        Step();
        // The button is drawn with Style(57) while standing and Style(58) while crouched, and the
        // same tap point toggles both ways.
        Assert.NotNull(Drawn(Style(57)));
        Tap(100, 740);
        Assert.True(PlayerRelativeControl.Crouch_Bool);
        Assert.True(soldier.animation.IsPlaying("Crouch"));
        Assert.NotNull(Drawn(Style(58)));
        Tap(100, 740);
        Assert.False(PlayerRelativeControl.Crouch_Bool);
        Assert.True(soldier.animation.IsPlaying("StandingAim"));
    }

    [Fact]
    public void ThePauseButtonOrATapOnItPauses()
    {
        BuildFireButton();
        Step();
        ClickOn(Style(31));
        Assert.True(FireButton.Pause);
        Assert.False(FireButton.pausebool);
        // Both flags are set back by hand so that the tap at (1180, 50) alone has to set Pause
        // again.
        FireButton.Pause = false;
        FireButton.pausebool = true;
        Tap(1180, 50);
        Assert.True(FireButton.Pause);
    }

    [Fact]
    public void TheObjectiveScreenTicksTheEnemiesOnceNoneIsLeft()
    {
        BuildFireButton();
        Enemy("Enemy2");
        Step();
        // Style(44) opens the objective screen with its text, no tick is drawn while the Enemy2
        // lives, and Style(59) closes it.
        ClickOn(Style(44));
        Assert.Contains(EngineHost.Drawn, d => d.text == "Eliminate all the enemies.");
        Assert.False(DrawnTexture("tick"));
        ClickOn(Style(59));
        Assert.False(FireButton.Objective_Bool);
        // One shot kills the enemy and 1.2 s lets it be destroyed, so reopening with o shows the
        // tick. The taps at (500, 740) and (1080, 40) then close and reopen the screen.
        EngineHost.Press("x");
        Seconds(1.2f);
        EngineHost.Press("o");
        Assert.True(FireButton.Objective_Bool);
        Assert.True(DrawnTexture("tick"));
        Tap(500, 740);
        Assert.False(FireButton.Objective_Bool);
        Tap(1080, 40);
        Assert.True(FireButton.Objective_Bool);
    }

    [Fact]
    public void ReachingTheWeaponInLevel1WithTheEnemiesGoneTakesIt()
    {
        EngineHost.SetLoadedLevel("Level1");
        BuildFireButton(2);
        // In Level1 with no enemies, two frames are enough to take the weapon: levelbool is set,
        // the weapon object is hidden and its pickup sound plays once.
        Step(2);
        Assert.True(FireButton.levelbool);
        Assert.False(weapon.activeSelf);
        Assert.Equal(1, Count("PlayOneShot weapon"));
    }

    [Theory]
    [InlineData("Level2", false, true)]
    [InlineData("Level1", true, false)]
    public void TheWeaponIsTakenOnlyWithoutEnemiesAndHiddenOnlyInLevel1(string level, bool enemy, bool taken)
    {
        // Level2 without enemies still takes the weapon but leaves it visible and silent; a living
        // Enemy1 in Level1 keeps it from being taken.
        EngineHost.SetLoadedLevel(level);
        BuildFireButton(2);
        if (enemy) Enemy("Enemy1");
        Step(2);
        Assert.Equal(taken, FireButton.levelbool);
        Assert.True(weapon.activeSelf);
        Assert.Equal(0, Count("PlayOneShot weapon"));
    }

    [Fact]
    public void DeathCountsOnceFreezesTimeAndTheRewardBringsHealthBack()
    {
        // Seeding 3 total deaths shows that death adds exactly one, even though three frames pass
        // at zero health.
        PlayerPrefs.SetInt("Total_Player_Deaths", 3);
        BuildFireButton();
        Step();
        FireButton.MAX_HEALTH = 0;
        Step(3);
        Assert.Equal("TRUE", PlayerPrefs.GetString("GAMEOVER"));
        Assert.Equal(1, PlayerPrefs.GetInt("Player_Deaths"));
        Assert.Equal(4, PlayerPrefs.GetInt("Total_Player_Deaths"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(FireButton.gameover);
        // With in_health set, clicking Style(39) then Style(40) brings MAX_HEALTH back to 1000,
        // and the total deaths stay at 4.
        FireButton.in_health = true;
        Step();
        ClickOn(Style(39));
        ClickOn(Style(40));
        Assert.Equal(1000, FireButton.MAX_HEALTH);
        Assert.Equal(4, PlayerPrefs.GetInt("Total_Player_Deaths"));
        Assert.Empty(EngineHost.Errors);
    }
}
