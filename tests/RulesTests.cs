using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean host: no objects, no scenes, preferences in memory.</summary>
public abstract class HostTest
{
    protected HostTest() { Host.Reset(); }
}

public class RulesTests : HostTest
{
    [Theory]
    [InlineData(99, 0)]
    [InlineData(100, 1)]
    [InlineData(1200, 4)]
    [InlineData(14999, 15)]
    public void LevelFollowsXpThresholds(int xp, int level)
    {
        var drop = new GameObject("drop").AddComponent<NewDropPoint>();
        PlayerPrefs.SetInt("curLvl", 0);
        PlayerPrefs.SetInt("xpPoints", xp);
        drop.XpPointsAndLevelUp();
        Assert.Equal(level, PlayerPrefs.GetInt("curLvl"));
    }
}
