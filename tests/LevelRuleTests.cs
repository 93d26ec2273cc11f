/*
 * Calls LevelManager directly to check how each level type's goal is decided, how stars, best
 * scores and unlocks are saved, and when ads may show. Select relaunches fresh, so every case
 * starts with no saved progress.
 */
using UnityEngine;
using Xunit;
using static Player;

public class LevelRuleTests
{
    /// <summary>
    /// Relaunches and points LevelManager at one level, so later calls to check and the getters act
    /// on that pack and level.
    /// </summary>
    static LevelManager Select(int pack, int level)
    {
        FirstLaunch();
        LevelManager levels = LevelManager.instance;
        levels.setSelectedPackNumber(pack);
        levels.setCurrentLevelNumber(level);
        return levels;
    }

    [Theory]
    [InlineData(1, 1, 5, 0, 0, 0, 0, true, 1)]        // BASKETS
    [InlineData(1, 1, 4, 0, 0, 0, 0, false, 0)]
    [InlineData(1, 14, 0, 8, 0, 0, 0, true, 1)]       // BASKETS_IN_ROW counts the streak
    [InlineData(1, 14, 8, 7, 0, 0, 0, false, 0)]
    [InlineData(1, 15, 10, 0, 11, 0, 0, true, 1)]     // BASKETS_IN_LIMITED_SHOTS
    [InlineData(1, 15, 10, 0, 13, 0, 0, false, 0)]
    [InlineData(1, 9, 0, 6, 10, 0, 0, true, 1)]       // BASKETS_IN_ROW_IN_LIMITED_SHOTS
    [InlineData(1, 7, 9, 0, 0, 0, 4, true, 1)]        // BASKETS_WITH_CLEAN_SHOTS
    [InlineData(1, 7, 9, 0, 0, 0, 3, false, 0)]
    [InlineData(2, 35, 20, 0, 22, 0, 10, true, 1)]    // BASKETS_WITH_CLEAN_SHOTS_IN_LIMITED_SHOTS
    [InlineData(2, 35, 19, 0, 22, 0, 10, true, 2)]
    [InlineData(2, 35, 19, 0, 21, 0, 10, false, 0)]
    [InlineData(3, 38, 15, 0, 0, 0, 4, true, 1)]      // BASKETS_WITH_EXACTLY_CLEAN
    [InlineData(3, 38, 14, 0, 0, 0, 5, true, 2)]
    [InlineData(3, 50, 10, 0, 12, 0, 6, true, 1)]     // BASKETS_WITH_EXACTLY_CLEAN_IN_LIMITED_SHOTS
    [InlineData(3, 50, 9, 0, 12, 0, 6, true, 2)]
    [InlineData(1, 3, 0, 0, 0, 0, 4, true, 1)]        // CLEAN_SHOTS
    [InlineData(1, 12, 0, 0, 10, 0, 5, true, 1)]      // CLEAN_IN_LIMITED_SHOTS
    [InlineData(1, 12, 0, 0, 10, 0, 4, true, 2)]
    [InlineData(1, 12, 0, 0, 9, 0, 4, false, 0)]
    [InlineData(1, 2, 0, 0, 0, 650, 0, true, 1)]      // SCORE
    [InlineData(1, 8, 0, 0, 10, 1200, 0, true, 1)]    // SCORE_IN_LIMITED_SHOTS
    [InlineData(1, 8, 0, 0, 10, 1100, 0, true, 2)]
    [InlineData(1, 4, 0, 0, 0, 800, 3, true, 1)]      // SCORE_WITH_AT_LEAST_CLEAN
    [InlineData(1, 4, 0, 0, 0, 800, 2, false, 0)]
    [InlineData(1, 5, 0, 0, 0, 1000, 6, true, 1)]     // SCORE_WITH_EXACTLY_CLEAN
    [InlineData(1, 5, 0, 0, 0, 1000, 7, true, 2)]
    [InlineData(1, 5, 0, 0, 0, 900, 6, false, 0)]
    [InlineData(1, 6, 0, 0, 15, 0, 0, true, 1)]       // BALLS
    [InlineData(1, 6, 0, 0, 14, 0, 0, false, 0)]
    public void CheckDecidesEachLevelType(int pack, int level, int baskets, int inRow, int balls, int score, int clean, bool decided, int done)
    {
        LevelManager levels = Select(pack, level);
        // check takes baskets, baskets in a row, balls, score and clean shots, then a zero and
        // false, and returns whether the level is decided. Trace the pack 2 level 35 rows, whose
        // goal is 20 baskets with at least 10 clean shots in 22 tries: 20 baskets at 22 balls
        // gives true and done 1, 19 baskets at 22 balls gives true and done 2, and 19 baskets at
        // 21 balls is still undecided with done 0.
        Assert.Equal(decided, levels.check(baskets, inRow, balls, score, clean, 0, false));
        Assert.Equal(done, levels.getCurrentLevel().done);
        // Only a completed level unlocks the next one; otherwise the unlock stays at the pack's
        // first level, pack * 18 - 17, which is 1 for pack 1, 19 for pack 2 and 37 for pack 3.
        Assert.Equal(done == CONSTANTS.LEVEL_COMPLETED ? level + 1 : pack * 18 - 17, levels.getMaxUnlockedLevelNumberInSelectedPack());
    }

    [Fact]
    public void CheckKeepsTheBestScoreAndNeverLowersTheUnlock()
    {
        LevelManager levels = Select(1, 2);
        // Level 2 of pack 1 needs 650 points, so both calls complete it, but the best saved under
        // pack1_levelBest2 stays at the higher 700.
        levels.check(0, 0, 0, 700, 0, 0, false);
        levels.check(0, 0, 0, 500, 0, 0, false);
        Assert.Equal(700, PlayerPrefs.GetInt("pack1_levelBest2"));
        PlayerPrefs.SetInt("pack1_maxlevel", 9);
        // With the unlock already at 9, completing level 2 again must not pull it back down to 3.
        levels.check(0, 0, 0, 700, 0, 0, false);
        Assert.Equal(9, levels.getMaxUnlockedLevelNumberInSelectedPack());
    }

    [Theory]
    [InlineData(1999, 0)]
    [InlineData(2000, 1)]
    [InlineData(3500, 2)]
    [InlineData(5000, 3)]
    public void StarsFollowTheLevelsTargets(int score, int stars)
    {
        LevelManager levels = Select(1, 1);
        // For level 1 the thresholds fall at 2000, 3500 and 5000 points; the stars are saved under
        // pack1_levelStars1, and only three stars add 3 to the starting 15 shiny things.
        Assert.Equal(stars, levels.getStarsEarnedForPoints(score));
        Assert.Equal(stars, PlayerPrefs.GetInt("pack1_levelStars1"));
        Assert.Equal(stars == 3 ? 18 : 15, Shiny);
    }

    [Theory]
    [InlineData(1, 1, "Score 5 baskets")]
    [InlineData(1, 14, "Score 8 baskets in a row")]
    [InlineData(1, 15, "Score 10 baskets in 12 tries")]
    [InlineData(1, 9, "Score 6 baskets in a row in 10 tries")]
    [InlineData(1, 7, "Score 9 baskets with at least 4 clean shots")]
    [InlineData(2, 35, "Score 20 baskets with at least 10 clean shots in 22 tries")]
    [InlineData(3, 38, "Score 15 baskets with exactly 4 clean shots")]
    [InlineData(3, 50, "Score 10 baskets with exactly 6 clean shots in 12 tries")]
    [InlineData(1, 3, "Score 4 clean shots")]
    [InlineData(1, 12, "Score 5 clean shots in 10 tries")]
    [InlineData(1, 2, "Get 650 points")]
    [InlineData(1, 4, "Get 800 or more points with 3 or more clean shots")]
    [InlineData(1, 5, "Get 1000 or more points with exactly 6 clean shots")]
    [InlineData(1, 8, "Get 1200 points in less than 10 shots")]
    [InlineData(1, 6, "Take 15 shots before your lives run out")]
    public void GoalMessageFitsEachLevelType(int pack, int level, string message)
    {
        Assert.Equal(message, Select(pack, level).getCurrentLevelMessage());
    }

    [Theory]
    [InlineData(17, false, 18)]
    [InlineData(18, true, 18)]
    public void BumpCurrentLevelStopsAtThePacksEnd(int level, bool last, int next)
    {
        LevelManager levels = Select(1, level);
        // bumpCurrentLevel returns true when the current level is already the pack's last, 18 for
        // pack 1, and leaves it there instead of moving on.
        Assert.Equal(last, levels.bumpCurrentLevel());
        Assert.Equal(next, levels.getCurrentLevel().number);
    }

    [Fact]
    public void MaxUnlockedLevelStartsAtThePacksFirstLevel()
    {
        LevelManager levels = Select(2, 19);
        Assert.Equal(19, levels.getMaxUnlockedLevelNumberInSelectedPack());
        levels.check(0, 0, 0, 0, 12, 0, false);
        Assert.Equal(20, levels.getMaxUnlockedLevelNumberInSelectedPack());
    }

    [Theory]
    [InlineData(2, false, false)]
    [InlineData(3, false, true)]
    [InlineData(3, true, false)]
    public void AdsShowFromTheThirdAdEventUntilSomethingIsBought(int adEvents, bool bought, bool ads)
    {
        // Ads need at least three saved ad events and no purchase; a bought pileofdiamonds_con
        // turns them off even at three.
        FirstLaunch(("ad_event_count", adEvents));
        if (bought) GameStateManager.instance.data.itemPurchased(ItemCategory.pileofdiamonds_con);
        Assert.Equal(ads, GameStateManager.instance.canShowAds());
    }
}
