/*
 * Puts single jeep-level scripts on bare objects and lets JeepScene.Fill give every unset field an
 * object of its own, placed far away. Each script is then checked by frames: arrow turning and the
 * saved Counter1 or Counter, shown distances, camera shake offsets, a helicopter's sound and
 * flight, wing spin, and bullets against PlayerHealth. JeepScene's Dispose fails any of these
 * tests in which a script threw.
 */
using System;
using UnityEngine;
using Xunit;

// The guide arrows, the camera shake, the helicopters and the bullets of the jeep levels.
public class JeepPartsTests : JeepScene
{
    [Theory]
    [InlineData(typeof(ArrowDirection), 1, new float[] { 50, 50, 150, 150, 200 })]
    [InlineData(typeof(ArrowDirection2), 0, new float[] { 120, 120, 120, 150, 200 })]
    public void TheArrowStepsThroughTheCubesAndTurnsTowardTheCurrentOne(Type type, int first, float[] radii)
    {
        // Fields are reached by name through reflection, so one test serves both arrow types.
        var arrow = (MonoBehaviour)Make("Arrow").AddComponent(type);
        Fill(arrow);
        type.GetField("rotationSpeed").SetValue(arrow, 100f);
        Step();
        PlayerPrefs.SetInt("Counter1", first);
        // Cube i lies at yaw 30i + 20. One unit outside its radius the counter stays and the arrow
        // aims at it with a 10-degree pitch; one unit inside, the counter moves on. For example,
        // ArrowDirection's fourth cube goes to 151, then 149, along yaw 110.
        for (int i = 0; i < 5; i++)
        {
            var cube = (Transform)type.GetField("Cube" + (i + 1)).GetValue(arrow);
            Vector3 way = Quaternion.Euler(0, 30 * i + 20, 0) * Vector3.forward;
            cube.position = way * (radii[i] + 1);
            Step();
            Assert.Equal(first + i, PlayerPrefs.GetInt("Counter1"));
            Assert.Equal(10, arrow.transform.eulerAngles.x, 0.01);
            Assert.Equal(30 * i + 20, arrow.transform.eulerAngles.y, 0.01);
            cube.position = way * (radii[i] - 1);
            Step();
            Assert.Equal(first + i + 1, PlayerPrefs.GetInt("Counter1"));
        }
    }

    [Fact]
    public void TheArrowShowsTheDistanceToTheCounterTargetInTensOfUnits()
    {
        // The car at the origin is 347 units from target and 1234 from target1. Shown in tens,
        // 34.7 rounds to 35 and 123.4 to 123; Counter 0 reads target and Counter 1 reads target1.
        var arrow = Make("Arrow").AddComponent<ArrowDirection>();
        Fill(arrow);
        arrow.ArmyCar.transform.position = Vector3.zero;
        arrow.target.position = new Vector3(347, 0, 0);
        arrow.target1.position = new Vector3(0, 0, 1234);
        PlayerPrefs.SetString("StartButton", "True");
        Step();
        Assert.Equal("35", Drawn(arrow.ArrowSkin.customStyles[21]).text);
        PlayerPrefs.SetInt("Counter", 1);
        Step();
        Assert.Equal("123", Drawn(arrow.ArrowSkin.customStyles[21]).text);
    }

    [Fact]
    public void ArrowDirection1TurnsTowardTheTargetCounterPicks()
    {
        var arrow = Make("Arrow").AddComponent<ArrowDirection1>();
        Fill(arrow);
        arrow.rotationSpeed = 100;
        Step();
        // Counter 0 aims at target and Counter c aims at target(c+1), that is target2 to target16,
        // each placed by Fill at its own spot. The expected yaw is atan2(x, z) in degrees.
        for (int c = 0; c < 16; c++)
        {
            PlayerPrefs.SetInt("Counter", c);
            Step();
            Vector3 to = ((Transform)typeof(ArrowDirection1).GetField(c == 0 ? "target" : "target" + (c + 1)).GetValue(arrow)).position;
            Assert.Equal(Math.Atan2(to.x, to.z) * 180 / Math.PI, arrow.transform.eulerAngles.y, 0.01);
            Assert.Equal(10, arrow.transform.eulerAngles.x, 0.01);
        }
    }

    [Fact]
    public void CameraShakeShakesWhileEnabledAndComesBackWhenDisabled()
    {
        var shake = Make("Camera").AddComponent<CameraShake>();
        Vector3 at = shake.transform.position = new Vector3(1, 2, 3);
        Step(2);
        // After two frames the camera is off its spot by at most 0.1 on each axis, and disabling
        // the script puts it back at once.
        Vector3 off = shake.transform.position - at;
        Assert.NotEqual(Vector3.zero, off);
        Assert.True(Mathf.Abs(off.x) <= 0.1f && Mathf.Abs(off.y) <= 0.1f && Mathf.Abs(off.z) <= 0.1f);
        shake.enabled = false;
        Assert.Equal(at, shake.transform.position);
    }

    [Fact]
    public void Helitranslate1StartsMutedTurnsUpASecondLaterAndFliesForward()
    {
        GameObject heli = Make("Heli", typeof(AudioSource), typeof(Helitranslate1));
        Step();
        // Silent on the first frame and at full volume a second later, having flown 61 frames at
        // 10 a second along z.
        Assert.Equal(0f, heli.audio.volume);
        Seconds(1);
        Assert.Equal(1f, heli.audio.volume);
        Assert.Equal(10 * 61 / 60f, heli.transform.position.z, 0.001);
    }

    [Fact]
    public void HeliWingsRotateTurns400DegreesASecond()
    {
        GameObject wings = Make("Wings", typeof(HeliWingsRotate));
        // Six frames at 400 degrees a second make 40 degrees.
        Step(6);
        Assert.Equal(40, wings.transform.eulerAngles.z, 0.01);
    }

    [Fact]
    public void BulletHealthTakesOneFromThePlayerAtEachHitButNotBelowZero()
    {
        GameObject bullet = Make("Bullet", typeof(Rigidbody), typeof(SphereCollider), typeof(Bullet_Health));
        // The bullet at the origin overlaps one untagged body and three Player bodies, so 5 falls
        // by three to 2.
        foreach (string tag in new[] { "Untagged", "Player", "Player", "Player" }) Make("Body", typeof(BoxCollider)).tag = tag;
        PlayerPrefs.SetInt("PlayerHealth", 5);
        Step();
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerHealth"));
        // Starting from 1, the three touches stop at 0 rather than reaching -2; the bullet leaves
        // for a frame first so the touches are new.
        PlayerPrefs.SetInt("PlayerHealth", 1);
        bullet.transform.position = Vector3.one * 100;
        Step();
        bullet.transform.position = Vector3.zero;
        Step();
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerHealth"));
    }

    [Fact]
    public void BulletHitPlayerDetectionFlagsItsFirstPlayerContact()
    {
        var bullet = Make("Bullet", typeof(Rigidbody), typeof(SphereCollider), typeof(BulletHitPlayerDetection)).GetComponent<BulletHitPlayerDetection>();
        Make("Wall", typeof(BoxCollider));
        GameObject player = Make("Player", typeof(BoxCollider));
        player.tag = "Player";
        player.transform.position = Vector3.one * 100;
        Step();
        // The wall is touched first and sets nothing, and the flag stays set after the player has
        // left.
        Assert.False(bullet.hittedPlayer);
        player.transform.position = Vector3.zero;
        Step();
        Assert.True(bullet.hittedPlayer);
        player.transform.position = Vector3.one * 100;
        Step();
        Assert.True(bullet.hittedPlayer);
    }
}
