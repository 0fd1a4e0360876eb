using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Plays the example's scenes from typed commands, on a clean host with preferences in memory.</summary>
public abstract class SceneTest
{
    protected SceneTest() { Commands.Start(null); }

    /// <summary>Runs the commands and fails on an error line or a script's exception.</summary>
    protected static string Run(params string[] lines)
    {
        string output = string.Concat(lines.Select(Commands.Execute));
        Assert.DoesNotContain("error:", output);
        Assert.Empty(Host.Errors);
        return output;
    }

    protected static PlayManager PM { get { return PlayManager.instance; } }
    protected static GameObject Truck { get { return PlayManager.instance.playerIns; } }

    protected static GameObject Named(string name)
    {
        return Host.Objects.First(g => g.name == name);
    }

    /// <summary>Drives to the depot of city 0, opens the job page, clicks the job and accepts it.</summary>
    protected static void AcceptJob(int mission, int city = 0)
    {
        Run("call PlayManager.SceneTwo", "tick 1", "go Depot " + city, "tick 1", "click Mission " + (mission + 1), "click Accept", "tick 0.1");
    }
}
