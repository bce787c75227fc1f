/*
 * Checks the end-screen grading. Each rank method turns a coin count, a time in seconds or a
 * health value into a rank from 0 to 5. A run's grade is the whole part of the mean of its three
 * ranks, and health 0 forces F.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GradeTests : Play
{
    [Fact]
    public void RanksChangeAtEachEdge()
    {
        // The rank methods are used as plain functions through Select, so the component needs no
        // scene around it.
        GiveValue grade = new GameObject("Results").AddComponent<GiveValue>();

        // Each pair of inputs sits on the two sides of one band edge: 65 coins rank 5 and 64 rank
        // 4, down to 10 ranking 1 and 9 ranking 0.
        Assert.Equal(new[] { 5, 4, 4, 3, 3, 2, 2, 1, 1, 0 },
            new[] { 65, 64, 55, 54, 50, 49, 30, 29, 10, 9 }.Select(grade.collectableRank));
        // Fewer seconds rank higher: 50 gives 5, 50.5 gives 4, and 100 gives 0.
        Assert.Equal(new[] { 5, 4, 4, 3, 3, 2, 2, 1, 1, 0 },
            new[] { 50, 50.5, 60, 60.5, 70, 70.5, 80, 80.5, 99.9, 100 }.Select(grade.timeRank));
        // Health 1 still ranks 2, while 0 drops straight to 0.
        Assert.Equal(new[] { 5, 4, 3, 2, 0 }, new[] { 4, 3, 2, 1, 0 }.Select(grade.healthRank));
    }

    [Fact]
    public void GradeIsTheRanksWholeMeanAndFWheneverHealthIsZero()
    {
        // Each tuple holds coins, seconds, health, the expected grade and its letter. In the
        // second tuple the ranks are 5, 5 and 4, so 14 / 3 is cut to 4, which is A.
        var runs = new[] { (65, 40f, 4, 5, "S"), (65, 40f, 3, 4, "A"), (50, 70f, 2, 3, "B"), (30, 80f, 1, 2, "C"), (10, 90f, 1, 1, "D"), (9, 100f, 1, 0, "F"), (65, 40f, 0, 0, "F") };
        foreach (var (coins, seconds, health, grade, letter) in runs)
        {
            (staticData.CollectData, staticData.timeCompareData, staticData.healthData) = (coins, seconds, health);
            Game.Start();
            SceneManager.LoadScene("endScreen");
            // A short wait lets the freshly loaded end screen update before its text is read.
            string screen = Run("wait 0.02");
            Assert.Contains($"animator Rank: speed 1.00, grade {grade}", screen);
            Assert.Contains($"text GradeText (TopLeft): {letter}\n", screen);
        }
    }
}
