/*
 * Feeds scripted touches, axes and accelerometer readings to the joystick, player, orbit camera
 * and water camera scripts, then checks the resulting inputs, clips, positions and projection. T
 * builds each touch and Fingers sets the whole touch list for one frame, so a finger stays down
 * only while every call repeats it. The expectations tie together: a 61-pixel upward drag reads as
 * 0.5, and the player, facing yaw 90, then covers 3 units of x in 60 frames.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerCameraTests : Scene
{
    JoystickTouchJS stick;

    GameObject Stick()
    {
        // Clears the static idle-animation flag first, since another test sets it and statics
        // outlive each test.
        FireButton.dontPlayIdleAnimation = false;
        GameObject s = Make("PlayerSolider", typeof(Animation), typeof(JoystickTouchJS));
        stick = s.GetComponent<JoystickTouchJS>();
        return s;
    }

    static void Fingers(params Touch[] touches)
    {
        EngineHost.SetTouches(touches);
        Step();
    }

    /// <summary>
    /// Finger 1 is the left stick by default. dx fills deltaPosition.x, which the turning test uses
    /// to rotate the player.
    /// </summary>
    static Touch T(float x, float y, TouchPhase phase, int id = 1, float dx = 0)
    {
        return new Touch { fingerId = id, position = new Vector2(x, y), deltaPosition = new Vector2(dx, 0), phase = phase };
    }

    [Fact]
    public void ALeftFingerRunsThePlayerAndLiftingItStops()
    {
        PlayerRelativeControl.Crouch_Bool = false;
        Animation clips = Stick().animation;
        Fingers(T(200, 300, TouchPhase.Began));
        Assert.True(clips.IsPlaying("StandingAim"));
        // A 61-pixel drag to the right reads as 0.2 horizontal, while the same drag upward reads
        // as 0.5 vertical, so the two axes are scaled differently.
        Fingers(T(261, 300, TouchPhase.Moved));
        Assert.Equal(0.2f, stick.leftHorizontalInput);
        Assert.True(clips.IsPlaying("StrafeRunRightAim"));
        Fingers(T(200, 361, TouchPhase.Moved));
        Assert.Equal(0.5f, stick.leftVerticalInput);
        Assert.True(clips.IsPlaying("RunAim"));
        Fingers(T(200, 361, TouchPhase.Ended));
        Assert.Equal(0, stick.leftHorizontalInput);
        Assert.Equal(0, stick.leftVerticalInput);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void CrouchedTheStickPlaysTheCrouchClipsAndTheReloadLockKeepsTheIdleClipOff()
    {
        // Crouch_Bool is static; with it set, each stick direction plays its Crouch clip.
        PlayerRelativeControl.Crouch_Bool = true;
        Animation clips = Stick().animation;
        Fingers(T(200, 300, TouchPhase.Began));
        Assert.True(clips.IsPlaying("Crouch"));
        Fingers(T(261, 300, TouchPhase.Stationary));
        Assert.True(clips.IsPlaying("CrouchStrafeRunRightAim"));
        Fingers(T(139, 300, TouchPhase.Moved), T(900, 300, TouchPhase.Began, 2));
        Assert.True(clips.IsPlaying("Crouch"));
        Fingers(T(200, 239, TouchPhase.Moved));
        Assert.Equal(-0.5f, stick.leftVerticalInput);
        Assert.True(clips.IsPlaying("CrouchRunAimBackwards"));
        // With dontPlayIdleAnimation set, the backwards crouch clip keeps playing after the drag
        // eases to 20 pixels below the start.
        FireButton.dontPlayIdleAnimation = true;
        Fingers(T(200, 280, TouchPhase.Moved), T(500, 100, TouchPhase.Began, 3));
        Assert.True(clips.IsPlaying("CrouchRunAimBackwards"));
        Assert.Equal(-0.2f, stick.leftHorizontalInput);
        Assert.Equal(-0.5f, stick.leftVerticalInput);
    }

    GameObject Player(Type type, float y = 0)
    {
        GameObject p = Make("Player", typeof(CharacterController), type);
        p.transform.position = new Vector3(0, y, 0);
        p.transform.eulerAngles = new Vector3(0, 90, 0);
        ((PlayerJS)p.GetComponent(type)).joystick = Stick();
        return p;
    }

    [Theory]
    [InlineData(typeof(PlayerJS))]
    [InlineData(typeof(PlayerRelativeControl))]
    public void OnTheGroundThePlayerRunsAtSixInItsFacingAndARightFingerTurnsIt(Type type)
    {
        Transform p = Player(type).transform;
        Fingers(T(200, 300, TouchPhase.Began));
        Fingers(T(200, 361, TouchPhase.Moved));
        // Two extra frames pass before measuring so that movement has begun. Then 60 frames at 0.5
        // vertical input give 3 units along +x, with no drift in z or y.
        Step(2);
        float x = p.position.x;
        Step(60);
        Assert.Equal(3, p.position.x - x, 3);
        Assert.Equal(0, p.position.z, 3);
        Assert.Equal(0, p.position.y);
        Fingers(T(200, 361, TouchPhase.Moved), T(900, 300, TouchPhase.Began, 2));
        // The right finger's deltaPosition.x of 10 turns the player by 5 degrees of yaw in the
        // following frame.
        Fingers(T(200, 361, TouchPhase.Moved), T(900, 300, TouchPhase.Moved, 2, 10));
        float yaw = p.eulerAngles.y;
        Step();
        Assert.Equal(5, p.eulerAngles.y - yaw, 3);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OffTheGroundGravityPullsThePlayerDownAndTheStickIsIgnored()
    {
        Transform p = Player(typeof(PlayerJS), 10).transform;
        Fingers(T(200, 300, TouchPhase.Began));
        Fingers(T(200, 361, TouchPhase.Moved));
        Step(28);
        // Gravity is the only motion. Thirty frames (two from Fingers, then 28) at 1/60 s, each
        // adding 20/60 to the fall speed, drop the player 20/3600 × (1+…+30) = 20/3600 × 465. x
        // stays 0 because the stick is ignored in the air.
        Assert.Equal(10 - 20f / 3600 * 465, p.position.y, 3);
        Assert.Equal(0, p.position.x, 3);
    }

    [Fact]
    public void TheCameraOrbitsItsTargetAt15DriftingWithItsPitchClamped()
    {
        GameObject target = Make("Player");
        target.transform.position = new Vector3(5, 0, 5);
        GameObject cam = Make("Main Camera", typeof(CameraRotation));
        cam.GetComponent<CameraRotation>().target = target.transform;
        cam.transform.eulerAngles = new Vector3(85, 30, 0);
        // After 11 frames the camera sits 15 from the target, its pitch of 85 is clamped to 80,
        // and its yaw has drifted down by 0.08 per frame.
        Step(11);
        Assert.Equal(15, Vector3.Distance(cam.transform.position, target.transform.position), 3);
        Assert.Equal(80, cam.transform.eulerAngles.x, 2);
        Assert.Equal(30 - 11 * 0.08f, cam.transform.eulerAngles.y, 2);
        // A scroll axis of 2 brings the distance to 13 in one frame and to 10 after two more.
        EngineHost.SetAxis("Mouse ScrollWheel", 2);
        Step();
        Assert.Equal(13, Vector3.Distance(cam.transform.position, target.transform.position), 3);
        Step(2);
        Assert.Equal(10, Vector3.Distance(cam.transform.position, target.transform.position), 3);
    }

    [Fact]
    public void TheAccelerometerReadsRelativeToTheTiltAtStart()
    {
        // The reading at start, (0, -1, 0), becomes the reference. The same reading later maps to
        // unit length along -z, and (0, 0, -1) maps to +y.
        EngineHost.SetAcceleration(new Vector3(0, -1, 0));
        var orbit = Make("Main Camera", typeof(CameraRotation)).GetComponent<CameraRotation>();
        Step();
        Vector3 v = orbit.getAccelerometer(new Vector3(0, -1, 0));
        Assert.Equal(-1, v.z, 4);
        Assert.Equal(0, v.magnitude - 1, 4);
        Assert.Equal(1, orbit.getAccelerometer(new Vector3(0, 0, -1)).y, 4);
    }

    [Fact]
    public void TheWaterCameraClipsNearAtTheWaterPlane()
    {
        GameObject water = Make("Water");
        water.transform.position = new Vector3(0, 2, 0);
        GameObject cam = Make("Water Camera", typeof(Camera), typeof(ObliqueNear));
        cam.transform.position = new Vector3(0, 7, -10);
        cam.transform.eulerAngles = new Vector3(20, 10, 0);
        cam.GetComponent<ObliqueNear>().plane = water.transform;
        Step(2);
        cam.camera.fieldOfView = 30; // each frame starts from the camera's own projection
        Step();
        // With a 30-degree field of view, element [1,1] must be 1/tan(15°), so the oblique clip
        // leaves the vertical scale untouched.
        Assert.Equal(1 / MathF.Tan(15 * Mathf.Deg2Rad), cam.camera.projectionMatrix[1, 1], 4);
        foreach (Vector3 p in new[] { new Vector3(0, 2, 5), new Vector3(-3, 2, 20), new Vector3(1, 0, 15) })
        {
            Vector3 c = cam.camera.worldToCameraMatrix.MultiplyPoint(p);
            Vector4 clip = cam.camera.projectionMatrix * new Vector4(c.x, c.y, c.z, 1);
            // Points on the water plane at y 2 land on the near plane, at a depth of -1 after
            // division by w. Points below it fall inside the -1 to 1 range.
            if (p.y == 2) Assert.Equal(-1, clip.z / clip.w, 3);
            else Assert.InRange(clip.z / clip.w, -1, 1);
        }
    }
}
