/*
 * Plays levels through the Player helpers and the HUD, pause and end screens, checking
 * backgrounds, HUD text, the tutorial, interstitials, analytics logs, stars, rewards and unlocks.
 * EndLevel feeds a level's result to LevelManager.check and then to GameStateManager.FinishLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class PlayTests
{
    [Theory]
    [InlineData(1, "BackgroundEasy(Clone)")]
    [InlineData(2, "BackgroundMedium(Clone)")]
    [InlineData(3, "BackgroundHard(Clone)")]
    [InlineData(4, null)]
    public void BackgroundFollowsDifficultyAndTakesTheImageSize(int pack, string expected)
    {
        FirstLaunch();
        // The pack is chosen by a message to LevelManager before Play is tapped; pack 4 gets no
        // name check, only the sprite size check.
        Do("send LevelManager setSelectedPackNumber " + pack);
        Tap("PlayButton");
        Do("wait 0");
        GameObject background = Engine.AllObjects().Find(go => go.name.StartsWith("Background"));
        if (expected != null) Assert.Equal(expected, background.name);
        Sprite sprite = background.GetComponent<SpriteRenderer>().sprite;
        Assert.Equal(64f, sprite.rect.width);
        Assert.Equal(32f, sprite.rect.height);
    }

    [Theory]
    [InlineData(1, 2, "Shots:3", "Clean:2", false)]
    [InlineData(8, 0, "Shots:3/10", "Clean:0", false)]
    [InlineData(5, 6, "Shots:3", "Clean:6/6", true)]
    [InlineData(4, 3, "Shots:3", "Clean:3/3", false)]
    public void HudShowsGoalAndScores(int level, int clean, string shots, string cleanText, bool red)
    {
        FirstLaunch(("pack1_maxlevel", 8));
        PlayLevel(1, level);
        Assert.StartsWith("<color=#ffffffff>Level: " + level + "</color>\n", Text("Achievement"));
        Do($"send HUD Set 3 7 3 900 1000 {clean} 0");
        // Shots show a limit only on a limited-shots level such as level 8, where they read 3/10,
        // and clean shots show a target only on clean-shot levels. The clean text turns red when
        // level 5's exact count is met at 6/6, but stays white when level 4's at-least target is
        // met at 3/3.
        Assert.Equal(shots, Text("Shots"));
        Assert.Equal("Score:900", Text("Score"));
        Assert.Equal("Best:1000", Text("Best"));
        Assert.Equal("07", Text("Baskets"));
        Assert.Equal(cleanText, Text("Clean"));
        Assert.Equal(red ? Color.red : Color.white, Find("Clean").GetComponent<Text>().color);
        Do("wait 6.1");
        Assert.False(Shown("Achievement"));
    }

    [Fact]
    public void TutorialShowsOnLevelOneAndTouchesMoveItOn()
    {
        FirstLaunch(("pack1_maxlevel", 2));
        PlayLevel(1, 2);
        Assert.False(Shown("Tutorial"));
        Tap("PauseButton");
        // The pause dialog's first button leaves the level, and level 1 is then picked to start
        // the tutorial.
        Tap("FirstButton");
        Tap("Level1");
        Assert.Equal("Touch the screen and let go to shoot", Text("TutorialText"));
        // Each touch, a fire1 hold and release, moves the tutorial on to its next text; the hand
        // shows only while the touch is held, and the third release closes the tutorial.
        Do("hold fire1");
        Assert.True(Shown("TutorialHand"));
        Do("release fire1");
        Assert.False(Shown("TutorialHand"));
        Assert.Equal("Earn 3 Shiny things for finishing a level with 3 stars", Text("TutorialText"));
        Do("hold fire1");
        Do("release fire1");
        Assert.Equal("Spend the shiny things on reviving your lives", Text("TutorialText"));
        Do("hold fire1");
        Do("release fire1");
        Assert.False(Shown("Tutorial"));
        Tap("PauseButton");
        // Restarting level 1 through the pause dialog's second button does not show the tutorial
        // again.
        Tap("SecondButton");
        Assert.False(Shown("Tutorial"));
    }

    [Fact]
    public void PauseDialogGoesOnRestartsOrLeavesWithAnInterstitialEverySecondPause()
    {
        FirstLaunch();
        Tap("PlayButton");
        // Only every second pause shows an interstitial; Log captures the console output written
        // during the tap.
        string firstPause = Log(() => Tap("PauseButton"));
        Assert.Equal("<color=#cb6317ff>Level: 1</color>\nScore 5 baskets", Text("Message"));
        Assert.DoesNotContain("interstitial shown", firstPause);
        // Tapping pause while the dialog is already open must not stack a second dialog.
        Tap("PauseButton");
        Assert.Single(Engine.AllObjects().FindAll(go => go.name == "ThreeButtonDialogPreFab(Clone)"));
        Tap("ThirdButton");
        Assert.False(Shown("ThreeButtonDialogPreFab(Clone)"));
        Assert.Contains("interstitial shown", Log(() => Do("press escape")));
        Assert.True(Shown("ThreeButtonDialogPreFab(Clone)"));
        string restart = Log(() => Tap("SecondButton"));
        // A restart logs a failed progression and then a new start, each with EASY, level 1 and 0.
        Assert.Contains("GAProgressionStatusFail EASY 1 0", restart);
        Assert.Contains("GAProgressionStatusStart EASY 1 0", restart);
        Tap("PauseButton");
        Tap("FirstButton");
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void ClearedLevelUnlocksTheNextLightsStarsInTurnAndRewardsOnce()
    {
        FirstLaunch();
        PlayLevel(1, 1);
        // 5 baskets in 5 balls completes level 1, and 5200 points earns three stars.
        EndLevel(5, 5, 5200);
        Assert.Equal("Level 1! Cleared!", Text("LevelStatus"));
        Assert.Equal("SCORE: 5200", Text("EndScore"));
        Assert.Equal("BEST: 5200", Text("EndBest"));
        Assert.False(Shown("HUD"));
        Assert.True(Shown("EndStar1On"));
        Assert.False(Shown("EndStar2On"));
        // The stars light one at a time, half a second apart.
        Do("wait 0.5");
        Assert.True(Shown("EndStar2On"));
        Assert.False(Shown("EndStar3On"));
        Do("wait 0.5");
        Assert.True(Shown("EndStar3On"));
        Assert.Equal(18, Shiny);
        Assert.Equal(2, LevelManager.instance.getMaxUnlockedLevelNumberInSelectedPack());

        Tap("ReplayButton");
        Assert.True(Shown("HUD"));
        // A replay with a lower score keeps the best at 5200, and the three-star reward of 3 shiny
        // things is not paid a second time.
        EndLevel(5, 5, 5100);
        Assert.Equal("BEST: 5200", Text("EndBest"));
        Assert.Equal(18, Shiny);
        Tap("NextButton");
        Assert.Equal(2, LevelManager.instance.getCurrentLevel().number);
        Assert.Equal(1, PlayerPrefs.GetInt("pack1_levelDone1"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FailedLevelOffersNextOnlyIfClearedBeforeAndHomeReturnsToThePack(bool clearedBefore)
    {
        FirstLaunch(("pack1_maxlevel", 8), ("pack1_levelDone8", clearedBefore ? 1 : 0));
        PlayLevel(1, 8);
        // Level 8 needs 1200 points in less than 10 shots, so 1100 points in 10 balls fails it;
        // Next shows only if pack1_levelDone8 marks the level as cleared before.
        EndLevel(0, 10, 1100);
        Assert.Equal("OOPS! YOU FAILED!", Text("LevelStatus"));
        Assert.True(Shown("ReplayButton"));
        Assert.Equal(clearedBefore, Shown("NextButton"));
        Tap("HomeButton");
        Assert.True(Shown("Pack1Menu"));
        Assert.False(Shown("MainMenu"));
    }

    [Fact]
    public void NextAtAPacksLastLevelGoesHomeAndPlayThenPlaysThatLevel()
    {
        FirstLaunch(("pack1_maxlevel", 18));
        PlayLevel(1, 18);
        EndLevel(0, 10, 3700, clean: 7);
        // At level 18, the last of pack 1, Next returns to the pack menu instead of moving on, and
        // the current level stays 18 for the Play button.
        Tap("NextButton");
        Assert.True(Shown("Pack1Menu"));
        Assert.Equal(18, LevelManager.instance.getCurrentLevel().number);
        Tap("Pack1Back");
        Tap("PlayButton");
        Assert.StartsWith("<color=#ffffffff>Level: 18</color>\nGet 2200 or more points with exactly 7", Text("Achievement"));
    }
}
