/*
 * Moves the player with held keys and reads the results back from the screen text. It checks the
 * movement states, the jump rules, and the pushes from the obstacle, bench, railing, lamp post and
 * wall. On the player line, index 1 is the y position, index 2 the horizontal velocity and index 3
 * the vertical velocity.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void SkatingAcceleratesTurnsBrakesSlowsAndJumps()
    {
        Start(ToLevel);
        string screen = Run("hold right 1.5");
        // Holding right for 1.5 s brings the horizontal speed to about 7.5.
        Assert.InRange(Number(screen, "player", 2), 7.4f, 7.6f);
        Assert.Contains("facing right, state Accelerating", screen);
        Assert.Contains("animationState 1", screen);

        screen = Run("hold left 0.5");
        // Holding the opposite key brakes without turning: facing stays right while the speed
        // drops to about 4.
        Assert.InRange(Number(screen, "player", 2), 3.9f, 4.1f);
        Assert.Contains("facing right, state Braking", screen);

        // With no key held, the player slows to a full stop within 4 s.
        screen = Run("wait 4");
        Assert.Contains("velocity (0.00, 0.00), facing right, state Still", screen);

        screen = Run("hold left 1");
        Assert.Contains("facing left, state Accelerating", screen);
        Assert.True(Number(screen, "player", 2) < 0);

        screen = Run("wait 5", "hold space 0.1");
        Assert.Contains("state Jumping", screen);
        Assert.Contains("animationState 7", screen);
    }

    [Fact]
    public void JumpsOnlyFromTheGroundAndNotRightAfterAResume()
    {
        Start(ToLevel);
        Assert.Contains("state Falling", Run("hold space 0.5"));

        // Space pressed right after a pause and resume leaves y at the resting 0.5, so no jump
        // starts. After 0.2 s a jump works again.
        string screen = Run("wait 1", "press esc", "press esc", "hold space 0.1");
        Assert.Equal(0.5f, Number(screen, "player", 1));
        Assert.Contains("state Jumping", Run("wait 0.2", "hold space 0.1"));
    }

    [Fact]
    public void ObstacleBenchRailingAndLampPostPushThePlayer()
    {
        Start(ToLevel);
        string screen = Run("hold right 2.2");
        Assert.Contains("sound ObstacleHit", screen);
        // Running into the obstacle throws the player back at a horizontal velocity of -4.
        Assert.Equal(-4f, Number(screen, "player", 2));

        Start(ToLevel.Concat(OverObstacleAndBench).ToArray());
        screen = Run("hold right 0.6");
        Assert.Contains("state OnRailing", screen);
        // On the railing the player moves faster than 20 units per second.
        Assert.True(Number(screen, "player", 2) > 20f);

        screen = Run("wait 1.5");
        // The lamp post holds the player still at (70.5, 1.1), then releases them at 40 to the
        // right and moving upward.
        Assert.Contains("position (70.50, 1.10), velocity (0.00, 0.00), facing right, state OnLampPost", screen);
        screen = Run("wait 1.5");
        Assert.Equal(40f, Number(screen, "player", 2));
        Assert.True(Number(screen, "player", 3) > 0);
    }

    [Fact]
    public void BenchBouncesThePlayerHigherThanAJump()
    {
        // The first five steps of the route stop at the bench bounce, before the railing.
        Start(ToLevel.Concat(OverObstacleAndBench.Take(5)).ToArray());
        Assert.True(Number(Run("hold right 0.3"), "player", 1) > 2.5f);
    }

    [Fact]
    public void AWallStopsThePlayer()
    {
        Start(ToLevel);
        // Holding left ends against the wall at x -4 with zero velocity.
        Assert.Contains("position (-4.00, 0.50), velocity (0.00, 0.00), facing left, state Still", Run("hold left 3", "wait 0.1"));
    }
}
