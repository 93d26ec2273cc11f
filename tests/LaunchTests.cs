/*
 * Checks what the first launch grants and that later launches keep progress without granting it
 * again.
 */
using UnityEngine;
using Xunit;
using static Player;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchGivesShinyThingsAndSoundOnceAndLaterLaunchesKeepProgress()
    {
        FirstLaunch();
        Assert.Equal(1, GameStateManager.instance.getLaunchCount());
        Assert.Equal(72, LevelManager.instance.getLevels().Count);
        Assert.Equal("15", Text("TotalShinyThings"));
        Assert.True(Shown("SoundOnButton"));
        PlayLevel(1, 1);
        // A score of 3600 on level 1 is worth two stars, which the relaunch reads back as
        // TotalStars 2, while the 15 shiny things are not granted a second time.
        EndLevel(5, 5, 3600);

        Host.Launch();
        Assert.Equal(2, GameStateManager.instance.getLaunchCount());
        Assert.Equal("15", Text("TotalShinyThings"));
        Assert.Equal("2", Text("TotalStars"));
        Assert.False(Shown("OneButtonDialogPreFab(Clone)"));
    }

    [Fact]
    public void PlayerFromBeforeShinyThingsGetsThemAndTheNoticeOnce()
    {
        // A saved launch_count of 4 stands for a player who launched before; the shiny things
        // notice shows on this launch only.
        FirstLaunch(("launch_count", 4));
        Assert.Equal(5, GameStateManager.instance.getLaunchCount());
        Assert.Equal(15, Shiny);
        Assert.Contains("shiny things", Text("Message"));
        Tap("FirstButton");
        Assert.False(Shown("OneButtonDialogPreFab(Clone)"));

        Host.Launch();
        Assert.False(Shown("OneButtonDialogPreFab(Clone)"));
    }
}
