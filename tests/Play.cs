using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes through its commands, with a PlayerPrefs file of the tests' own.
public abstract class Play
{
    protected static readonly string[] ToLevel = { "click StartGame", "click Progress", "click Progress", "click Progress" };
    // jumps the obstacle, bounces off the bench and lands on the railing
    protected static readonly string[] OverObstacleAndBench = { "hold right 1.8", "hold right+space 0.1", "hold right 0.7", "hold right+space 0.1", "hold right 0.6", "hold right 0.3" };

    protected Play()
    {
        // one shared file for every test, which is why parallel runs are turned off
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "program-tests-PlayerPrefs.txt");
        // each test starts from default settings; a missing file is no error
        File.Delete(PlayerPrefs.file);
    }

    // starts the program, then runs the commands; returns the last screen
    protected static string Start(params string[] commands)
    {
        return commands.Aggregate(Game.Start(), (screen, command) => Game.Run(command));
    }

    protected static string Run(params string[] commands)
    {
        // with no commands this returns an empty string
        return commands.Aggregate("", (screen, command) => Game.Run(command));
    }

    // the index-th number on the screen's line that starts with label
    protected static float Number(string screen, string label, int index = 0)
    {
        string line = screen.Split('\n').First(l => l.StartsWith(label));
        // only decimals count; whole numbers on the line are skipped
        return float.Parse(Regex.Matches(line, @"-?\d+\.\d+")[index].Value, CultureInfo.InvariantCulture);
    }
}
