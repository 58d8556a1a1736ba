/*
 * Drives the level through Command as the host would and checks positions, velocities, fuel, HUD
 * bars, shot counts and the sounds written to the console. A frame is 0.02 s, so frame counts map
 * to seconds; xUnit builds a new instance per test, and each Level resets the shared static scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job and the rules it rests on, on a fresh level that the start builds. One class, so the
/// tests share the one scene one at a time.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Speed gravity takes from a body each frame: 9.81 times 0.02, about 0.196.
    /// </summary>
    const float Fall = 9.81f * 0.02f;
    readonly Level level = new();
    readonly StringWriter console = new();

    public JobTests() => Console.SetOut(console);

    Vector3 Player => level.player.transform.position;

    float Rise => level.player.GetComponent<Rigidbody2D>().velocity.y;

    float Fuel => level.controller.jetpackTimer;

    static int Shots => UnityEngine.Object.FindObjectsOfType<ProjectileController>().Length;

    [Fact]
    public void RunTurnsThePlayerAndFirePointOnlyWhenTheWayChanges()
    {
        // Speed 5 at 0.02 s a frame moves the player 0.1 a frame, so ten frames take it from -6 to
        // -5 and twenty more to the left bring it to -7.
        level.Command("right 10");
        Assert.Equal(-5f, Player.x, 3);
        level.Command("left 20");
        Assert.Equal(-7f, Player.x, 3);
        Assert.True(level.controller.firePoint.position.x < Player.x);
    }

    [Fact]
    public void JumpLeavesTheGroundButNotTheAir()
    {
        level.Command("jump");
        Assert.Equal(8 - Fall, Rise, 3);
        level.Command("wait 5");
        var rise = Rise;
        level.Command("jump");
        Assert.Equal(rise - Fall, Rise, 3);
        Assert.Equal("sound: jump", console.ToString().Trim());
    }

    [Fact]
    public void JetpackThrustsAfterTheJumpDelayWhileFuelLasts()
    {
        level.Command("jump");
        level.Command("jump 10");
        // Eleven frames, 0.22 s, fall within the 0.3 s jump delay, so only gravity has acted and
        // fuel stays at 2.
        Assert.Equal(8 - 11 * Fall, Rise, 2);
        Assert.Equal(2f, Fuel);
        var rise = Rise;
        level.Command("jump 20");
        Assert.True(Rise > rise - 20 * Fall + 1);
        Assert.True(Fuel < 2);
        // 150 frames are 3 s, past the 2 s of fuel, so fuel ends within one step below zero.
        level.Command("jump 150");
        Assert.InRange(Fuel, -0.02f, 0f);
        rise = Rise;
        level.Command("jump");
        Assert.Equal(rise - Fall, Rise, 3);
    }

    [Fact]
    public void FuelRefillsAfterStandingForTheRechargeDelayUpToItsStart()
    {
        level.Command("jump");
        level.Command("wait 70");
        level.vitals.UpdateFuel(-1);
        level.Command("wait 25");
        // Fuel is still 1, so no refill has happened yet; 100 more frames refill it to its start
        // of 2, overshooting by at most one step.
        Assert.Equal(1f, Fuel, 3);
        level.Command("wait 100");
        Assert.InRange(Fuel, 2f, 2.02f);
    }

    [Fact]
    public void FireShootsTheProjectileTheWayThePlayerFaces()
    {
        level.Command("left");
        level.Command("fire");
        Assert.Equal("sound: laser", console.ToString().Trim());
        var shot = UnityEngine.Object.FindObjectOfType<ProjectileController>();
        Assert.Equal(level.controller.firePoint.position.x, shot.transform.position.x, 3);
        level.Command("wait");
        Assert.Equal(-15f, shot.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void ShotsThatHitTheSlimeTakeItsHealthUntilItIsGone()
    {
        for (var i = 0; i < 3; i++)
        {
            Assert.True(level.slime);
            level.Command("fire");
            // The slime has 3 health and each shot does 1 damage, so the third hit removes it.
            level.Command("wait 60");
            Assert.Equal(0, Shots);
        }
        Assert.False(level.slime);
    }

    [Fact]
    public void ShotsStopAtTheWallOrAfterThreeSeconds()
    {
        level.Command("left");
        level.Command("fire");
        level.Command("wait 30");
        Assert.Equal(0, Shots);
        level.Command("right");
        level.Command("jump");
        level.Command("wait 20");
        level.Command("fire");
        // After this wait the shot is about 2.9 s old, and it is 3.1 s old after ten more frames.
        level.Command("wait 145");
        Assert.Equal(1, Shots);
        level.Command("wait 10");
        Assert.Equal(0, Shots);
    }

    [Fact]
    public void EnemyDiesOnceHealthIsZeroOrLess()
    {
        var vitals = level.slime.GetComponent<EnemyVitals>();
        vitals.UpdateHealth(-2);
        // 3 minus 2 leaves 1 and the slime stays; 5 more make -4 and it is gone.
        level.Command("wait");
        Assert.True(level.slime);
        vitals.UpdateHealth(-5);
        level.Command("wait");
        Assert.False(level.slime);
    }

    [Fact]
    public void SlimeTurnsAtTheLedgeAndAtTheWall()
    {
        // Each element runs one frame and then reads x, covering 800 frames, 16 s at speed 2,
        // between the wall face at -10 and the floor's end at 10.
        var xs = Enumerable.Range(0, 800).Select(_ => level.Command("wait")).Select(_ => level.slime.transform.position.x).ToList();
        Assert.InRange(xs.Max(), 9f, 10f);
        Assert.InRange(xs.Min(), -10f, -9f);
        Assert.True(xs.Last() > xs.Min() + 1);
        Assert.Equal(0.5f, level.slime.transform.position.y, 3);
    }

    [Fact]
    public void HudBarsFollowHealthAndFuel()
    {
        var (health, fuel) = (level.vitals.healthBar, level.vitals.fuelBar);
        Assert.Equal((100f, 100f, 2f, 2f), (health.value, health.maxValue, fuel.value, fuel.maxValue));
        level.Command("health 30");
        level.Command("health -30");
        level.Command("maxhealth 20");
        // The +30 on a full bar counts for nothing, leaving 70 of a raised 120.
        Assert.Equal((70f, 120f), (health.value, health.maxValue));
        level.Command("health -200");
        level.Command("health 50");
        Assert.Equal(50f, health.value);
        level.Command("fuel -1");
        Assert.Equal(1f, fuel.value, 3);
        level.Command("maxfuel 1");
        level.Command("wait 100");
        Assert.Equal((Fuel, 3f), (fuel.value, fuel.maxValue));
        Assert.True(Fuel > 2.4f);
    }
}
