/*
 * Builds each helicopter from bare objects, sets its script's fields directly and runs frames,
 * where one step at 15 a second moves 0.25. The tests check position and rotation, the statics of
 * GamePlay, StatisticsAll and HeliDestroy, and PlayerPrefs. Attacker and Target first reset the
 * shared static and saved state they rely on, since it outlives a test. For the attack that is
 * PHealth, PauseClicked and GamePlay.isPause; for the fall it is money, score, enemy count and
 * apachi. Hit gives a rocket one frame on the helicopter and one frame away from it, so each call
 * is a fresh contact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Helicopters of the FPS levels: the attack, the fall after a rocket, and the three flight scripts.
public class HeliTests : Scene
{
    /// <summary>
    /// The test's one player, a two-unit box tagged Player, set by Player.
    /// </summary>
    GameObject player;

    GameObject Player(Vector3 at)
    {
        player = Make("Player", typeof(BoxCollider));
        player.tag = "Player";
        player.transform.position = at;
        ((BoxCollider)player.collider).size = new Vector3(2, 2, 2);
        return player;
    }

    // A helicopter at (0, 0, -distance) looking at the player at the origin; bullets and the muzzle
    // flash are prefabs out of the way.
    HeliActivationAttack Attacker(float distance, float moveSpeed)
    {
        PlayerPrefs.SetFloat("PHealth", 1000);
        PlayerPrefs.SetString("PauseClicked", "False");
        GamePlay.isPause = false;
        Player(Vector3.zero);
        var heli = Make("Heli", typeof(HeliActivationAttack)).GetComponent<HeliActivationAttack>();
        heli.transform.position = new Vector3(0, 0, -distance);
        // gunEnd and MuzzlePos share one child two units in front of the helicopter, on the
        // player's side.
        heli.gunEnd = heli.MuzzlePos = Child(heli.gameObject, "gunEnd").transform;
        heli.gunEnd.localPosition = new Vector3(0, 0, 2);
        GameObject bullet = Make("bullet", typeof(Rigidbody));
        bullet.transform.position = new Vector3(0, -500, 0);
        bullet.rigidbody.useGravity = false;
        heli.bullet = bullet.rigidbody;
        heli.Muzzle = Make("flash");
        // Attack starts within 50 units, and apartDistance 40 sits below that.
        heli.attackDistance = 50;
        heli.apartDistance = 40;
        heli.moveSpeed = moveSpeed;
        heli.runningSpeedFactor = heli.rotationSpeed = 1;
        return heli;
    }

    [Fact]
    public void AttackerFliesAtThePlayerThenShootsEveryThirtyFrames()
    {
        HeliActivationAttack heli = Attacker(100, 27);
        // At moveSpeed 27 with speed factor 1, one second covers 27 units straight along z, from
        // -100 to -73, while x stays 0.
        Seconds(1);
        Assert.Equal(-73f, heli.transform.position.z, 1);
        Assert.Equal(0f, heli.transform.position.x, 3);
        while (heli.transform.position.magnitude >= 50) Step();
        Step(30);
        Assert.Null(GameObject.Find("bullet(Clone)"));
        Step();
        GameObject bullet = GameObject.Find("bullet(Clone)");
        // The bullet is fired from negative z toward the player at the origin, so its z velocity
        // is positive. The player loses one PHealth, 1000 to 999, and the blood flag is set.
        Assert.True(bullet.rigidbody.velocity.z > 0);
        Assert.NotNull(GameObject.Find("flash(Clone)"));
        Assert.Equal(999f, PlayerPrefs.GetFloat("PHealth"));
        Assert.True(HeliActivationAttack.isDrawBloodTexture1);
        // The muzzle flash clone is gone within 0.1 s.
        Seconds(0.1f);
        Assert.Null(GameObject.Find("flash(Clone)"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AttackerHealthLossWaitsForPauseAndSight()
    {
        HeliActivationAttack heli = Attacker(30, 0);
        // A wall at z -10 stands between the helicopter at -30 and the player. No bullet appears
        // in the 45 frames with it or in one frame after it goes.
        GameObject wall = Make("wall", typeof(BoxCollider));
        wall.transform.position = new Vector3(0, 0, -10);
        Step(45);
        wall.SetActive(false);
        Step();
        Assert.Null(GameObject.Find("bullet(Clone)"));
        // With GamePlay.isPause set, a bullet still appears within 30 frames.
        GamePlay.isPause = true;
        Step(30);
        Assert.NotNull(GameObject.Find("bullet(Clone)"));
        GamePlay.isPause = false;
        // While PauseClicked is True, 31 frames (one more than the 30-frame shot cycle) leave
        // PHealth at 1000; once it is False, the next 31 frames take one.
        PlayerPrefs.SetString("PauseClicked", "True");
        Step(31);
        Assert.Equal(1000f, PlayerPrefs.GetFloat("PHealth"));
        PlayerPrefs.SetString("PauseClicked", "False");
        Step(31);
        Assert.Equal(999f, PlayerPrefs.GetFloat("PHealth"));
    }

    [Fact]
    public void AttackerStrafesAsRandforSaysAndRechoosesEveryFourSeconds()
    {
        // Seed 3 fixes the random picks. randfor 0 drifts the helicopter past x 0.5 within 10
        // frames, and randfor 1 brings it back below 0 in 20.
        UnityEngine.Random.seed = 3;
        HeliActivationAttack heli = Attacker(30, 6);
        heli.randfor = 0;
        Step(10);
        Assert.True(heli.transform.position.x > 0.5f);
        heli.randfor = 1;
        Step(20);
        Assert.True(heli.transform.position.x < 0);
        // 7 lies outside the picks 0 to 3, so any change shows a re-choice. It still stands at 0.5
        // + 3.4 = 3.9 s, is replaced by 4.4 s, and is replaced again 4 s after being set back.
        heli.randfor = 7;
        Seconds(3.4f);
        Assert.Equal(7, heli.randfor);
        Seconds(0.5f);
        Assert.InRange(heli.randfor, 0, 3);
        heli.randfor = 7;
        Seconds(4f);
        Assert.InRange(heli.randfor, 0, 3);
    }

    // A helicopter held in the air (attack on, gravity off, body frozen) that a rocket can hit.
    GameObject Target(Type destroy, out GameObject rocket)
    {
        // These statics and apachi outlive a test, so both Target tests start them from 0 and 2.
        StatisticsAll.moneyAll = GamePlay.score = GamePlay.Enemies_Counter = 0;
        PlayerPrefs.SetInt("apachi", 2);
        // The player sits 1000 units away, far beyond attackDistance 10.
        Player(new Vector3(0, 0, 1000));
        GameObject heli = Make("Heli", typeof(Rigidbody), typeof(BoxCollider), typeof(Renderer), typeof(HeliActivationAttack), destroy);
        heli.transform.position = new Vector3(0, 100, 0);
        // Gravity off and every constraint frozen keep the helicopter at height 100 until it is
        // hit.
        heli.rigidbody.useGravity = false;
        heli.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        heli.GetComponent<HeliActivationAttack>().gunEnd = heli.transform;
        heli.GetComponent<HeliActivationAttack>().attackDistance = 10;
        // dynamic lets one helper fill the same-named fields of both destroy scripts.
        dynamic d = heli.GetComponent(destroy);
        d.heliattack = heli.GetComponent<HeliActivationAttack>();
        d.fire = Child(heli, "fire");
        d.smoke = Hidden(Child(heli, "smoke"));
        d.forMaterial = heli;
        d.newone = new Material { name = "burnt" };
        rocket = Make("rocket", typeof(BoxCollider));
        rocket.tag = "Rocket";
        Step(2);
        return heli;
    }

    /// <summary>
    /// The rocket gets one frame on the helicopter, then one frame 500 below it, so the next call
    /// is a new touch.
    /// </summary>
    static void Hit(GameObject heli, GameObject rocket)
    {
        rocket.transform.position = heli.transform.position;
        Step();
        rocket.transform.position = new Vector3(0, -500, 0);
        Step();
    }

    [Fact]
    public void RocketDownsTheHelicopterOnce()
    {
        GameObject heli = Target(typeof(HeliDestroy), out GameObject rocket);
        Assert.False(heli.transform.FindChild("fire").gameObject.activeSelf);
        Hit(heli, rocket);
        // The second hit changes nothing: money 500, score 10, one enemy and apachi going from 2
        // to 3 are each counted once.
        Hit(heli, rocket);
        Assert.Equal(500, StatisticsAll.moneyAll);
        Assert.Equal(10, GamePlay.score);
        Assert.Equal(1, GamePlay.Enemies_Counter);
        Assert.Equal(3, PlayerPrefs.GetInt("apachi"));
        Assert.True(HeliDestroy.heliHitted);
        // The hit disables the attack script and shows the fire and smoke children.
        Assert.False(heli.GetComponent<HeliActivationAttack>().enabled);
        Assert.True(heli.transform.FindChild("fire").gameObject.activeSelf && heli.transform.FindChild("smoke").gameObject.activeSelf);
        // About 2.8 s after the hit the helicopter has dropped from 100 to below 60 and has no
        // material; by 3 s it wears the burnt material and the fire is off.
        Seconds(2.8f);
        Assert.True(heli.transform.position.y < 60);
        Assert.Null(heli.renderer.material);
        Seconds(0.2f);
        Assert.Equal("burnt", heli.renderer.material.name);
        Assert.False(heli.transform.FindChild("fire").gameObject.activeSelf);
        // The helicopter still spins between 3 and 3.8 s and has stopped by 4 s; the object is
        // destroyed between 6 and 6.1 s.
        Quaternion spin = heli.transform.rotation;
        Seconds(0.8f);
        Assert.NotEqual(spin, heli.transform.rotation);
        Seconds(0.2f);
        spin = heli.transform.rotation;
        Seconds(2f);
        Assert.Equal(spin, heli.transform.rotation);
        // Unity's bool conversion of an object is false once the object is destroyed.
        Assert.True(heli);
        Seconds(0.1f);
        Assert.False(heli);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TowerHelicopterScoresNothingAndIsRetagged()
    {
        // HeliDestroy1 pays the same 500 and counts the enemy and apachi but adds no score. It
        // retags the helicopter tower1 and destroys it within 6.2 s.
        GameObject heli = Target(typeof(HeliDestroy1), out GameObject rocket);
        Hit(heli, rocket);
        Assert.Equal(500, StatisticsAll.moneyAll);
        Assert.Equal(0, GamePlay.score);
        Assert.Equal(1, GamePlay.Enemies_Counter);
        Assert.Equal(3, PlayerPrefs.GetInt("apachi"));
        Assert.Equal("tower1", heli.tag);
        Assert.True(heli.transform.FindChild("smoke").gameObject.activeSelf);
        Seconds(6.2f);
        Assert.False(heli);
    }

    [Fact]
    public void HomingHelicopterFliesAtFifteenTowardThePlayer()
    {
        // The player stands 60 units along x; HeliMovement gets no fields set.
        Player(new Vector3(60, 0, 0));
        Transform heli = Make("Heli", typeof(HeliMovement)).transform;
        Step();
        Vector3 last = heli.position;
        Step();
        // 0.25 units a frame is 15 a second at 60 frames.
        Assert.Equal(0.25f, Vector3.Distance(last, heli.position), 4);
        Seconds(3);
        // A dot product above 0.99 means facing the player within about 8 degrees. Three seconds
        // at 15 a second have closed more than 30 of the 60 units.
        Assert.True(Vector3.Dot(heli.forward, (player.transform.position - heli.position).normalized) > 0.99f);
        Assert.True(Vector3.Distance(heli.position, player.transform.position) < 30);
    }

    [Fact]
    public void PatrolPicksAnotherPointOnEachTouch()
    {
        // Seed 5 fixes the picks; the three points lie 100 units out at 0, 120 and 240 degrees.
        UnityEngine.Random.seed = 5;
        var patrol = Make("Heli", typeof(Rigidbody), typeof(BoxCollider), typeof(HeliMovements)).GetComponent<HeliMovements>();
        patrol.rigidbody.useGravity = false;
        patrol.target = Enumerable.Range(0, 3).Select(i => Make("point" + i).transform).ToArray();
        for (int i = 0; i < 3; i++) patrol.target[i].position = Quaternion.Euler(0, 120 * i, 0) * new Vector3(0, 0, 100);
        patrol.moveSpeed = 30;
        patrol.runningSpeedFactor = 1;
        patrol.rotationSpeed = 10;
        Step();
        // With this seed the first pick is not point 0, and at 30 a second one second closes more
        // than 15 units on it.
        Assert.NotEqual(0, patrol.routeDecision);
        float before = Vector3.Distance(patrol.transform.position, patrol.target[patrol.routeDecision].position);
        Seconds(1);
        Assert.True(Vector3.Distance(patrol.transform.position, patrol.target[patrol.routeDecision].position) < before - 15);
        // Speed 0 holds the helicopter in place while the PatrolPoint-tagged box touches it 12
        // times.
        patrol.moveSpeed = 0;
        GameObject point = Make("touch", typeof(BoxCollider));
        point.tag = "PatrolPoint";
        var routes = new List<int> { patrol.routeDecision };
        for (int i = 0; i < 12; i++)
        {
            Hit(patrol.gameObject, point);
            routes.Add(patrol.routeDecision);
        }
        // Zipping Skip(1) with the full list pairs each pick with the one before it. The asserts
        // show no pick repeats the last one and all three points come up.
        Assert.All(routes.Skip(1).Zip(routes), p => Assert.NotEqual(p.First, p.Second));
        Assert.Equal(3, routes.Distinct().Count());
    }

    [Fact]
    public void CirclingHelicopterClosesACircleIn24Seconds()
    {
        // HeliAIScript gets no fields. The expected 12 s distance is twice 20 over 15 degrees in
        // radians, a circle's diameter for those two rates, and 360 / 15 gives 24 s to return to
        // the start.
        Transform heli = Make("Heli", typeof(HeliAIScript)).transform;
        Seconds(12);
        Assert.Equal(2 * 20 / (15 * Mathf.Deg2Rad), heli.position.magnitude, 0);
        Seconds(12);
        Assert.True(heli.position.magnitude < 0.5f);
    }
}
