/*
 * Checks the level's running state: animation speed, the timer and its events, coins and health,
 * pausing, the camera, the progress pointer and the end screen. Each test starts at the main menu
 * and clicks through the intro to the level. It then reads positions, speeds and texts off the
 * screen and from staticData.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Play
{
    [Fact]
    public void AnimationSpeedFollowsTheVelocityWhileAcceleratingOrSlowing()
    {
        Start(ToLevel);
        // While accelerating, the animator speed follows the velocity. It reads 0.90 after 1.8 s
        // of holding right and falls to about 0.45 after 0.1 s of slowing. Braking brings it back
        // to 1.00.
        Assert.Contains("animator Player: speed 0.90", Run("hold right 1.8"));
        Assert.InRange(Number(Run("wait 0.1"), "animator Player"), 0.43f, 0.46f);
        Assert.Contains("animator Player: speed 1.00", Run("hold left 0.2"));
    }

    [Fact]
    public void TimerCountsFromTheStartStandsStillWhilePausedAndFollowsItsEvents()
    {
        Start(ToLevel);
        string screen = Run("wait 1");
        // One second into the level the timer shows 00:01.0, and staticData.timeData holds the
        // same text.
        Assert.Contains("text TimeText (TopLeft): 00:01.0", screen);
        Assert.Contains("text TimeText (TopLeft): " + staticData.timeData + "\n", screen);

        Run("press esc");
        // While paused, timeCompareData does not move.
        float paused = staticData.timeCompareData;
        Run("wait 2");
        Assert.Equal(paused, staticData.timeCompareData);

        Run("press esc");
        // Updating the timer by 60 seconds moves the display from 00:01 to 01:01.
        EventManager.onTimerUpdate(60f);
        Assert.Contains("text TimeText (TopLeft): 01:01.", Run("wait 0.02"));
        // After onTimerStop, timeCompareData stays fixed even though the scene keeps running.
        EventManager.onTimerStop();
        float stopped = staticData.timeCompareData;
        Run("wait 1");
        Assert.Equal(stopped, staticData.timeCompareData);
    }

    [Fact]
    public void CoinsCountAndGoAndObstaclesCostHealthUntilTheRunEnds()
    {
        Start(ToLevel);
        string screen = Run("hold right 1.3");
        // 1.3 s of holding right picks up two coins. The collected coins are removed, so one Coin
        // object is left.
        Assert.Equal(2, staticData.CollectData);
        Assert.Single(Host.objects, o => o.name == "Coin");
        Assert.Contains("sound Coin at (2.26, 0.50): volume 1.00", screen);

        screen = Run("hold right 1");
        // The obstacle hit lowers the health from the starting 4 to 3.
        Assert.Contains("animator HP: speed 1.00, health 3", screen);
        // Repeated hits keep the level loaded until the HUD health reads 0.
        Assert.StartsWith("scene mainScene", Run("hold right 4", "hold right 4"));
        Assert.Contains("text HealthText (TopLeft): 0", Run("hold right 4"));
    }

    [Fact]
    public void PauseStopsTheLevelUntilEscOrResumeAndOffersRestartAndMenu()
    {
        Start(ToLevel);
        string screen = Run("hold right 1", "press esc");
        // Pausing sets the time scale to 0, swaps the HUD for the pause menu and selects
        // ResumeButton.
        Assert.StartsWith("scene mainScene, time scale 0\nselected: ResumeButton", screen);
        Assert.Contains("canvas PauseMenu", screen);
        Assert.DoesNotContain("canvas HUD", screen);

        screen = Run("press esc");
        Assert.StartsWith("scene mainScene, time scale 1", screen);
        Assert.Contains("canvas HUD", screen);
        Assert.DoesNotContain("canvas PauseMenu", screen);

        Run("press esc");
        Assert.Contains("canvas HUD", Run("click ResumeGameButton"));
        Run("press esc");
        // Restarting puts the player back at the start position (0, 0.5).
        Assert.Contains("player: position (0.00, 0.50)", Run("click RestartGameButton"));
        Run("press esc");
        Assert.StartsWith("scene mainMenu, time scale 1", Run("click MenuButton"));
    }

    [Fact]
    public void CameraFollowsSmoothlyAboveItsLowestHeight()
    {
        Start(ToLevel);
        string screen = Run("hold right 0.6");
        // The camera's x lags the player's: it is past 0.01 but at least 0.1 behind.
        Assert.InRange(Number(screen, "camera"), 0.01f, Number(screen, "player") - 0.1f);
        screen = Run("wait 5");
        // Once the player has stopped, the camera sits at height 2.5 and z -10, and its x catches
        // up to the player's.
        Assert.Contains(", 2.50, -10.00)", screen);
        Assert.Equal(Number(screen, "player"), Number(screen, "camera"), 0.05);
    }

    [Fact]
    public void ProgressPointerMovesFromTheStartWallToTheEndWall()
    {
        Start(ToLevel);
        foreach (string screen in new[] { Run("wait 0.02"), Run("hold right 1.5") })
            Assert.Equal((Number(screen, "player") + 5f) / 205f * 100f, Number(screen, "pointer"), 0.05);
    }

    [Fact]
    public void FinishShowsTheRunOnTheEndScreen()
    {
        Start(ToLevel.Concat(OverObstacleAndBench).ToArray());
        string screen = Run("hold right 8");
        // Three coins rank 0, a time in the teens ranks 5 and health 4 ranks 5. 10 / 3 is cut to
        // grade 3, which is B.
        Assert.Contains("animator Rank: speed 1.00, grade 3\ntext CollectableText (TopLeft): 3 / 65\ntext HealthText (TopLeft): 4\n"
            + "text TimeText (TopLeft): " + staticData.timeData + "\ntext GradeText (TopLeft): B\ntext RatingText (TopLeft): 3", screen);
        Assert.StartsWith("00:1", staticData.timeData);
        // The end screen's Restart button leads to the main menu.
        Assert.StartsWith("scene mainMenu", Run("click Restart"));
    }
}
