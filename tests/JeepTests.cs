/*
 * Drives CanControlScript on a jeep built by JeepScene.Jeep, with no level script, through the
 * held mouse button, fingers and keys that the host fakes. It checks wheel torques and steering,
 * engine pitch, game over, pause, restart and level completion, using PlayerPrefs, the time scale
 * and the host's LoadLevel events. JeepScene sets the loaded level to Level2, so a restart loads
 * Level2 and completion loads Level3.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// CanControlScript on the jeep, with no level script beside it.
public class JeepTests : JeepScene
{
    [Fact]
    public void HoldingAccDrivesTheFourWheelsAndRaisesTheEnginePitch()
    {
        Jeep();
        // With StartButton False the Buttons group stays hidden; setting it True shows the group.
        PlayerPrefs.SetString("StartButton", "False");
        Step();
        Assert.False(car.Buttons.activeSelf);
        PlayerPrefs.SetString("StartButton", "True");
        Hold(1);
        Step();
        Assert.True(car.Buttons.activeSelf);
        // Holding Reverse at rest sets Reverse and gives no torque.
        Assert.True(car.Reverse);
        Assert.All(wheels, w => Assert.Equal(0f, w.motorTorque)); // at rest: not above ReverseTopSpeed
        Hold(0);
        Step(60);
        // After 60 frames of Acc each wheel has 700 × 0.02 = 14 torque and no brake.
        Assert.All(wheels, w => { Assert.Equal(700 * 0.02f, w.motorTorque); Assert.Equal(0f, w.brakeTorque); });
        float speed = car.CurrentSpeed;
        Step();
        Assert.True(speed > 0);
        // Pitch is 1 + speed / 20, and five seconds of Acc hold it at 3.
        Assert.Equal(1 + speed / 20, jeep.audio.pitch);
        Seconds(5);
        Assert.Equal(3f, jeep.audio.pitch);
        Hold(2);
        Step();
        // Brake puts 100 on each wheel. Reverse while moving clears Reverse and drives -500 × 0.02
        // = -10.
        Assert.All(wheels, w => Assert.Equal(100f, w.brakeTorque));
        Hold(1);
        Step();
        Assert.False(car.Reverse);
        Assert.All(wheels, w => Assert.Equal(-500 * 0.02f, w.motorTorque));
        Hold(1, false);
        // Fingers at x 750 and 1030 are the middles of Acc and Brake (700 + 140 × button + 50).
        // Together they give 700 / 60 torque and 20 brake at once.
        EngineHost.SetTouches(Finger(750, 100, TouchPhase.Stationary), Finger(1030, 100, TouchPhase.Stationary));
        Step();
        Assert.All(wheels, w => { Assert.Equal(700 / 60f, w.motorTorque, 0.001); Assert.Equal(20f, w.brakeTorque); });
    }

    [Fact]
    public void AClockwiseTouchOnTheWheelSteersTheFrontWheelsAndLettingGoCentresIt()
    {
        Jeep();
        car.SteerMaxAngle = 60;
        Step();
        // The touch begins straight above the centre. The move to (285.6, 300) is 45 degrees
        // clockwise from there, so the front wheels steer 45 / 20 = 2.25.
        EngineHost.SetTouches(Finger(185.6f, 350, TouchPhase.Began)); // the wheel's centre is (185.6, 200)
        Step();
        EngineHost.SetTouches(Finger(285.6f, 300, TouchPhase.Moved));
        Step(2);
        Assert.Equal(45 / 20f, wheels[0].steerAngle, 0.001);
        Assert.Equal(45 / 20f, wheels[1].steerAngle, 0.001);
        // (335.6, 200) is 90 degrees, clamped to SteerMaxAngle 60, so the wheels steer 60 / 20 =
        // 3.
        EngineHost.SetTouches(Finger(335.6f, 200, TouchPhase.Moved));
        Step(2);
        Assert.Equal(3f, wheels[0].steerAngle); // 90 degrees, held at SteerMaxAngle 60
        EngineHost.SetTouches(Finger(335.6f, 200, TouchPhase.Ended));
        Step();
        // After release the angle returns at 400 degrees a second. One frame takes 60 to 60 -
        // 6.67, which is 2.667 on the wheel, and 0.2 s more brings it to 0.
        EngineHost.SetTouches();
        Step(2);
        Assert.Equal((60 - 400 / 60f) / 20, wheels[0].steerAngle, 0.001);
        Seconds(0.2f);
        Assert.Equal(0f, wheels[0].steerAngle);
    }

    [Fact]
    public void FourCrashesEndTheGameThreeSecondsLaterAndRestartReloads()
    {
        Jeep();
        // The Terrain, Road and Bullet1 rocks don't count. The four untagged rocks make four
        // crashes on the first frame, taking PlayerHealth to 0 with four crash sounds, smoke and
        // full brakes.
        foreach (string tag in new[] { "Terrain", "Road", "Bullet1", "Untagged", "Untagged", "Untagged", "Untagged" })
            Make("Rock", typeof(BoxCollider)).tag = tag;
        Step();
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerHealth"));
        Assert.Equal(4, EngineHost.Events.Count(e => e == "PlayOneShot CarCrash"));
        Assert.NotNull(GameObject.Find("Smoke(Clone)"));
        Assert.All(wheels, w => Assert.Equal(100f, w.brakeTorque));
        // Game over comes 3 s later: not at 2.9 s, but by 3.1 s. It stops time and draws
        // game_over_text, and five more frames record only one death.
        Seconds(2.9f);
        Assert.False(CanControlScript.GameOver);
        Seconds(0.2f);
        Assert.True(CanControlScript.GameOver);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains(EngineHost.Drawn, d => d.texture == "game_over_text");
        Step(5);
        Assert.Equal(1, PlayerPrefs.GetInt("Total_Player_Deaths"));
        // Style 19 on the game-over screen reloads Level2.
        ClickOn(car.skin.customStyles[19]);
        Assert.Contains("LoadLevel Level2", EngineHost.Events);
    }

    [Fact]
    public void TheGameOverMenuButtonLoadsLevelOne()
    {
        Jeep();
        Step();
        PlayerPrefs.SetInt("PlayerHealth", 0);
        Seconds(3.1f);
        // On the game-over screen, style 18 loads Level1, while the pause menu's style 18 loads
        // menu.
        ClickOn(car.skin.customStyles[18]);
        Assert.Contains("LoadLevel Level1", EngineHost.Events);
    }

    [Fact]
    public void EscapePausesAndThePauseButtonsResumeRestartOrLeaveForTheMenu()
    {
        // The builder makes the jeep again when Level2 is reloaded.
        EngineHost.SceneBuilder = name => Jeep();
        Jeep();
        PlayerPrefs.SetString("StartButton", "True");
        PlayerPrefs.SetFloat("Total_Timer", 5);
        Step();
        EngineHost.Press("escape");
        Assert.Equal(0f, Time.timeScale);
        // Escape pauses and sets Pause to 1; style 17 resumes and keeps StartButton True.
        Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
        ClickOn(car.skin.customStyles[17]);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("True", PlayerPrefs.GetString("StartButton"));
        EngineHost.Press("escape");
        ClickOn(car.skin.customStyles[19]);
        // TakeEvents empties the event list, so the later check sees only the menu load.
        Assert.Contains("LoadLevel Level2", EngineHost.TakeEvents());
        Seconds(2);
        EngineHost.Press("escape");
        ClickOn(car.skin.customStyles[18]);
        Assert.Equal(7f, PlayerPrefs.GetFloat("Total_Timer"), 0.05); // 2 s played since the restart
        Assert.Contains("LoadLevel menu", EngineHost.Events);
    }

    [Fact]
    public void LevelCompleteShowsTheLoadingCanvasRecordsTheLevelAndLoadsTheNextAfter25Seconds()
    {
        Jeep();
        // From LevelStatus 1, completion stores 2 and shows the canvas; Level3 loads 25 s later.
        PlayerPrefs.SetInt("LevelStatus", 1);
        Step();
        Assert.False(car.Canvas_gameobject.activeSelf);
        PlayerPrefs.SetString("LevelComplete", "True");
        Step();
        Assert.True(car.Canvas_gameobject.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelStatus"));
        Seconds(24.9f);
        Assert.DoesNotContain("LoadLevel Level3", EngineHost.Events);
        Seconds(0.2f);
        Assert.Contains("LoadLevel Level3", EngineHost.Events);
    }

    [Fact]
    public void ReplayingAnEarlierLevelKeepsTheFurthestLevelStatus()
    {
        Jeep();
        PlayerPrefs.SetInt("LevelStatus", 3);
        PlayerPrefs.SetString("LevelComplete", "True");
        // Completing with a higher LevelStatus already saved leaves it at 3.
        Step();
        Assert.Equal(3, PlayerPrefs.GetInt("LevelStatus"));
    }
}
