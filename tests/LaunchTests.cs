using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LaunchTests
{
    static GameStateManager Launch()
    {
        Engine.Reset();
        Engine.Build(() =>
        {
            new GameObject("GameStateManager", typeof(GameStateManager));
            new GameObject("LevelManager", typeof(LevelManager));
        });
        return GameStateManager.instance;
    }

    [Fact]
    public void FirstLaunchGrantsShinyThingsOnceAndLaterLaunchesCount()
    {
        PlayerPrefs.DeleteAll();
        GameStateManager first = Launch();
        Assert.Equal(1, first.getLaunchCount());
        Assert.Equal(15, first.getShinyThingsCount());
        Assert.Equal(72, LevelManager.instance.getLevels().Count);

        GameStateManager second = Launch();
        Assert.Equal(2, second.getLaunchCount());
        Assert.Equal(15, second.getShinyThingsCount());
    }
}
