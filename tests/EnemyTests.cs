/*
 * Drives level 10's enemies frame by frame through the Game helpers and checks their movement,
 * rigidbody constraints, animations, damage, sounds and timing against the player. Each test
 * reloads the level so scene state starts afresh. Other enemies are then moved far off with Move,
 * so only the one under test reaches the player. Positions and times are worked out as counts of
 * frames, including the one frame Game.Load already runs. Sounds are read back from Host.Events,
 * drawn items from Host.Drawn, and spawned objects by name through Bodies.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class EnemyTests
{
    /// <summary>
    /// Times 10 gives the per-frame step the helicopter asserts expect, so 10 * K is one frame's
    /// move along a unit direction.
    /// </summary>
    const float K = 0.28f / 60;
    /// <summary>
    /// The rotor angle in degrees expected after a single frame; the top fan shows exactly this
    /// once Load's frame has run.
    /// </summary>
    const float Step = 1000f / 60;

    /// <summary>
    /// Matches by prefix, so a clip name also matches longer clip names that begin with it.
    /// </summary>
    static bool Sounded(string clip) => Host.Events.Any(e => e.StartsWith("Sound " + clip));

    /// <summary>
    /// Collects rigidbodies whose object name matches exactly, such as spawned copies carrying the
    /// "(Clone)" suffix.
    /// </summary>
    static Rigidbody[] Bodies(string name) =>
        UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Where(b => b.name == name).ToArray();

    [Fact]
    public void ZombieChasesThenAttacksWithBloodAndASoundLaterButHoldsOffWhileHit()
    {
        Load(10);
        // Zombie2 and the soldier are sent far off so only Zombie1 moves toward the player and
        // hurts it.
        Move("Zombie2", 0, 1, 500);
        Move("Soldier", 100, 1, 100);
        var zombie = GameObject.Find("Zombie1");
        Frames(30);
        // Load's frame plus these 30 make 31 steps of 5/60 each, so from z = -12 the zombie stands
        // at -12 + 31 * 5 / 60 ≈ -9.417.
        Assert.Equal(-12 + 31 * 5f / 60, zombie.transform.position.z, 3);
        Assert.True(zombie.animation.IsPlaying("run"));
        // While running, only X and Z rotation are locked, so the body can still turn about Y
        // toward the player.
        Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, zombie.rigidbody.constraints);
        Frames(60);
        // By frame 91 it has reached the player and is locked fully in place while attacking.
        Assert.Equal(RigidbodyConstraints.FreezeAll, zombie.rigidbody.constraints);
        Assert.True(zombie.animation.IsPlaying("attack"));
        float health = GameController.playerHealth;
        Frames(10);
        Assert.Equal(health - 5, GameController.playerHealth, 3);
        Assert.True(StaticEnemyAI.isDrawBloodTexture);
        Frames(50);
        // The attack sound must be missing after the first 60 of these frames and present after
        // 70.
        Assert.False(Sounded("zombieAttack"));
        Frames(10);
        Assert.True(Sounded("zombieAttack"));
        // A hit on the zombie holds off its attack: for the next 30 frames the player loses no
        // health.
        Get<Health>("Zombie1").Damage(10);
        health = GameController.playerHealth;
        Frames(30);
        Assert.Equal(health, GameController.playerHealth);
    }

    [Fact]
    public void ZombieFreezesOutOfReachOrPausedAndIdlesOnceThePlayerIsDead()
    {
        Load(10);
        var zombie = GameObject.Find("Zombie1");
        // With the player 200 away the zombie stays frozen; its only move is the single step made
        // on Load's frame, -12 + 5/60.
        Move("Player", 0, 1, 200);
        Frames(10);
        Assert.Equal(RigidbodyConstraints.FreezeAll, zombie.rigidbody.constraints);
        Assert.Equal(-12 + 5f / 60, zombie.transform.position.z, 3);
        Move("Player", 0, 1, 0);
        // One frame back beside the player, then Escape pauses, which must leave the zombie frozen
        // with its animation stopped.
        Host.Frame();
        Key(KeyCode.Escape);
        Assert.Equal(RigidbodyConstraints.FreezeAll, zombie.rigidbody.constraints);
        Assert.False(zombie.animation.isPlaying);
        // The second Escape resumes; with player health at 0 the next frame switches the zombie to
        // idle.
        Key(KeyCode.Escape);
        GameController.playerHealth = 0;
        Host.Frame();
        Assert.True(zombie.animation.IsPlaying("idle"));
        Assert.False(zombie.animation.IsPlaying("run"));
    }

    [Fact]
    public void ZombieSoundsAndBloodHelpers()
    {
        Load(10);
        var ai = Get<StaticEnemyAI>("Zombie1");
        ai.PlayerHit();
        Assert.Contains("Sound playerHit1", Host.Events);
        StaticEnemyAI.isDrawBloodTexture = true;
        ai.ForDrawingBloodTexture();
        Assert.False(StaticEnemyAI.isDrawBloodTexture);
        // The one-shot audio object is placed at the given point and is removed between 56 and 65
        // frames after it is made.
        var source = ai.PlayAudioClip(ai.zombieAttack1, new Vector3(1, 2, 3), 0.5f);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("One shot audio").transform.position);
        Assert.Equal(2, Host.Events.Count(e => e == "Sound zombieAttack1"));
        Frames(55);
        Assert.NotNull(GameObject.Find("One shot audio"));
        Frames(10);
        Assert.Null(GameObject.Find("One shot audio"));
    }

    [Fact]
    public void SecondZombieFindsThePlayerByNameAndDrawsBloodButHoldsOffWhileHit()
    {
        Load(10);
        Move("Zombie1", 0, 1, -500);
        Move("Soldier", 100, 1, 100);
        // Zombie2 finds the player by object name on load, so its field holds Player's own
        // transform.
        Assert.Same(GameObject.Find("Player").transform, Get<StaticEnemyAI2>("Zombie2").player);
        // After 90 frames Zombie2 is attacking; the next ten cost 5 health and draw blood, and a
        // hit then holds off damage for 30 frames, as with Zombie1.
        Frames(90);
        float health = GameController.playerHealth;
        Frames(10);
        Assert.Equal(health - 5, GameController.playerHealth, 3);
        Assert.True(Shows("Blood"));
        Get<Health>("Zombie2").Damage(10);
        health = GameController.playerHealth;
        Frames(30);
        Assert.Equal(health, GameController.playerHealth);
    }

    [Fact]
    public void SoldierChasesWithinThirtyAndHurtsOnlyThroughPlayerOrCameraColliders()
    {
        Load(10);
        Move("Zombie1", 0, 1, -500);
        Move("Zombie2", 0, 1, 500);
        var soldier = GameObject.Find("Soldier").transform;
        var start = soldier.position;
        // At z = -40 the player is beyond the soldier's reach, so ten frames leave the soldier
        // where it started.
        Move("Player", 0, 1, -40);
        Frames(10);
        Assert.Equal(start, soldier.position);
        Move("Player", 0, 1, 0);
        Frames(60);
        Assert.Equal(0, soldier.position.y);
        // Sixty frames of chase keep the soldier at y = 0 and reduce x by the share of 5 units
        // taken at 45 degrees, 5 * √0.5 ≈ 3.54.
        Assert.Equal(start.x - 5 * MathF.Sqrt(0.5f), soldier.position.x, 2);

        var output = new StringWriter();
        var console = Console.Out;
        // Debug.Log writes to the console, so redirecting Console.Out captures the "Spark" lines.
        Console.SetOut(output);
        Move("Soldier", 3, 0, 3);
        Frames(10);
        // From (3, 0, 3) the soldier does no damage in ten frames; the camera is then set midway
        // between it and the player at (0, 1, 0).
        Assert.Equal(1000, GameController.playerHealth);
        Move("Camera", 1.5f, 1, 1.5f);
        Frames(19);
        Assert.DoesNotContain("Spark", output.ToString());
        // The hit lands between 20 and 29 frames after the camera moves, costing 4 health and
        // logging exactly one Spark line.
        float health = GameController.playerHealth;
        Frames(10);
        // The console is restored before the asserts below so later output is no longer captured.
        Console.SetOut(console);
        Assert.Equal(health - 4, GameController.playerHealth, 2);
        Assert.Single(output.ToString().Split('\n'), l => l.Trim() == "Spark");
        Key(KeyCode.Escape);
        Assert.Equal(RigidbodyConstraints.FreezeAll, soldier.rigidbody.constraints);
        Assert.False(soldier.animation.isPlaying);
    }

    [Fact]
    public void PatrolGivesWayToTheAttackOnceThePlayerIsWithinActivation()
    {
        Load(10);
        var patrol = Get<PatrolBehavior>("PatrolZombie");
        var attack = Get<StaticEnemyAI>("PatrolZombie");
        // At x = -3.9 the player is outside the patrol zombie's activation range; 0.1 further, at
        // -4, one frame swaps patrol for attack.
        Move("Player", -3.9f, 1, -14);
        Frames(5);
        Assert.True(patrol.enabled);
        Assert.False(attack.enabled);
        Move("Player", -4, 1, -14);
        Host.Frame();
        Assert.False(patrol.enabled);
        Assert.True(attack.enabled);
    }

    [Fact]
    public void HelicopterHeadsAboveItsTargetAndTimesArrivalAndJumpOut()
    {
        // The flag is static, so it is cleared before loading to see it turn on during this run.
        HeliAI2.heliEnemiesJumpOut = false;
        Load(10);
        var heli = GameObject.Find("Helicopter").transform;
        heli.position = new Vector3(10, -40, 0);
        Host.Frame();
        // Toward (0, 21, 0) from here: both axes take the speed-capped step.
        Assert.Equal(10 - 10 / MathF.Sqrt(541) * 10 * K, heli.position.x, 4);
        Assert.Equal(-40 + 21 / MathF.Sqrt(541) * 10 * K, heli.position.y, 4);
        // Counting Load's and the single frame, arrival is flagged by frame 287, cleared within 20
        // more, and jump-out turns on between 350 and 365 frames after that.
        Frames(285);
        Assert.True(HeliAI2.heliArrival);
        Frames(20);
        Assert.False(HeliAI2.heliArrival);
        Frames(350);
        Assert.False(HeliAI2.heliEnemiesJumpOut);
        Frames(15);
        Assert.True(HeliAI2.heliEnemiesJumpOut);
    }

    [Fact]
    public void RotorsSpinAndTheMenuHelicopterFollowsItsTarget()
    {
        Load(10);
        Assert.Equal(Step, GameObject.Find("TopFan").transform.eulerAngles.z, 2);
        Host.Frame();
        // With the 180-degree turns, two frames leave the back fan turned back by two steps about X.
        var back = GameObject.Find("BackFan").transform.rotation;
        var expected = Quaternion.Euler(-2 * Step, 0, 0);
        // Rotations are compared through the up and forward vectors they produce, since different
        // Euler triples can describe the same rotation.
        Assert.True(Vector3.Distance(expected * Vector3.up, back * Vector3.up) < 1e-3f);
        Assert.True(Vector3.Distance(expected * new Vector3(0, 0, 1), back * new Vector3(0, 0, 1)) < 1e-3f);

        Load(9);
        // |(30, 32, 10)| = √2024 ≈ 44.99, so dividing by 45 almost normalizes it: after one frame
        // the menu helicopter has moved 10 * K from (30, 20, 30) along that direction.
        Assert.True(Vector3.Distance(new Vector3(30, 20, 30) - new Vector3(30, 32, 10) * (10 * K / 45), GameObject.Find("Helicopter").transform.position) < 1e-4f);
        Assert.Equal(Step, GameObject.Find("TopFan").transform.eulerAngles.z, 2);
        Assert.Equal(Step, GameObject.Find("BackFan").transform.eulerAngles.x, 2);
    }

    [Fact]
    public void SpawnerKeepsOneZombieAndReplacesItOnceItIsGone()
    {
        Load(10);
        Frames(5);
        // Five frames after load exactly one clone stands at (20, 1, -20), turned 90 degrees about
        // Y; once it is destroyed, five frames bring back a single different one.
        var body = Assert.Single(Bodies("ZombieBody(Clone)"));
        Assert.Equal(new Vector3(20, 1, -20), body.position);
        Assert.Equal(90, body.transform.eulerAngles.y, 3);
        UnityEngine.Object.Destroy(body.gameObject, 0);
        Frames(5);
        Assert.NotSame(body, Assert.Single(Bodies("ZombieBody(Clone)")));
    }

    [Fact]
    public void TankTurnsToThePlayerAndFiresBurstsOfFifteen()
    {
        Load(10);
        Move("Player", -30, 1, 30);
        var seen = new System.Collections.Generic.List<(Rigidbody bullet, float time)>();
        // Each frame records when a bullet is first seen, then requires every recorded bullet to
        // exist while under 2.5 seconds old and to be gone after; ages within 5 ms of the limit
        // are skipped so frame rounding cannot flip the check.
        for (int i = 0; i < 400; i++)
        {
            seen.AddRange(Bodies("Bullet(Clone)").Where(b => seen.All(s => s.bullet != b)).Select(b => (b, Time.time)));
            foreach (var s in seen.Where(s => MathF.Abs(Time.time - s.time - 2.5f) > 0.005f))
                Assert.Equal(Time.time - s.time < 2.5f, (bool)s.bullet);
            Host.Frame();
        }
        // Fifteen shots come 0.2 to 0.22 seconds apart, then a 2 to 3 second gap starts the next
        // burst, whose first bullet flies at 170 along +Z.
        for (int i = 1; i < 15; i++)
            Assert.InRange(seen[i].time - seen[i - 1].time, 0.2f, 0.22f);
        Assert.InRange(seen[15].time - seen[14].time, 2f, 3f);
        Assert.True(Vector3.Distance(new Vector3(0, 0, 170), seen[15].bullet.velocity) < 0.01f);
        // With the player at (-30, 1, 30) the tank ends at Euler angles (270, 180, 0), rounded to
        // two places.
        var euler = GameObject.Find("MiniTank").transform.eulerAngles;
        Assert.Equal((270, 180, 0), (MathF.Round(euler.x, 2), MathF.Round(euler.y, 2), MathF.Round(euler.z, 2)));
    }

    [Fact]
    public void TankHoldsFireWhilePausedOutOfRangeOrWithThePlayerDead()
    {
        Load(10);
        // Sixty frames paused, sixty with the player at x = 100 and sixty with health 0 must end
        // with only one bullet present.
        Key(KeyCode.Escape);
        Frames(60);
        Key(KeyCode.Escape);
        Move("Player", 100, 1, 0);
        Frames(60);
        Move("Player", 0, 1, 0);
        // The controller would stop time at death; kept still, only the tank's own rule holds fire.
        Get<GameController>("Camera").enabled = false;
        GameController.playerHealth = 0;
        Frames(60);
        Assert.Single(Bodies("Bullet(Clone)"));
    }
}
