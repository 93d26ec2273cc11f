/*
 * Exercises the pack scroller's paging, the star and purchase locks on packs, a pack's level
 * submenu, and which level a pack then opens.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class PackTests
{
    /// <summary>
    /// Each page has its own DotNOn object, and only the current page's dot is active.
    /// </summary>
    static bool DotOn(int page) { return Find("Dot" + page + "On").activeSelf; }
    /// <summary>
    /// The content moves by one screen width per page, so page n sits at x = -(n - 1) *
    /// Screen.width.
    /// </summary>
    static float ContentX { get { return Find("PackContent").transform.localPosition.x; } }

    [Fact]
    public void ScrollerPagesWithArrowsAndSnapsDrags()
    {
        FirstLaunch();
        Assert.True(DotOn(1));
        Tap("RightArrow");
        // Arrow taps animate, so the position is checked after a two-second wait.
        Do("wait 2");
        Assert.Equal(-Screen.width, ContentX, 0.01);
        Assert.True(DotOn(2));
        Assert.False(DotOn(1));
        Assert.True(Shown("LeftArrow"));
        Tap("RightArrow");
        Tap("RightArrow");
        Do("wait 2");
        Assert.False(Shown("RightArrow"));
        Assert.True(DotOn(4));

        Do("send PackScroller onDragStart");
        // Dragging 120 units to the right from page 4 and releasing snaps back one page, to page 3
        // at -2 * Screen.width.
        Find("PackContent").transform.localPosition.x += 120;
        Do("send PackScroller OnDrag");
        Do("send PackScroller DragEnd");
        Do("wait 2");
        Assert.Equal(-2 * Screen.width, ContentX, 0.01);
        Assert.True(DotOn(3));

        Do("send PackScroller onDragStart");
        Do("send PackScroller DragEnd");
        Do("wait 1");
        Assert.True(DotOn(3));
        Tap("LeftArrow");
        Tap("LeftArrow");
        Assert.False(Shown("LeftArrow"));
        Assert.True(DotOn(1));

        // With only two items, page 2 is the last, so the right arrow hides there and comes back
        // once the left arrow returns to page 1.
        Find("PackScroller").GetComponent<ScrollRectSnap>().NumberOfItems = 2;
        Tap("RightArrow");
        Assert.False(Shown("RightArrow"));
        Tap("LeftArrow");
        Assert.True(Shown("RightArrow"));
    }

    [Fact]
    public void PacksLockByStarsOrPurchase()
    {
        FirstLaunch();
        Assert.Equal("0/54", Text("Pack1StarsText"));
        // Pack 2 unlocks at 27 stars, pack 3 at 81 stars or by purchase, and pack 4 only by
        // purchase; tapping a locked pack leaves the main menu open.
        Assert.True(Shown("Pack2Lock"));
        Assert.Equal("27 stars to Unlock", Text("Pack2LockText"));
        Assert.Equal("Earn 81 stars \n OR", Text("Pack3LockText"));
        Assert.True(Shown("Pack3Unlock"));
        Assert.False(Shown("Pack4Lock"));
        Assert.False(Shown("Pack4LockText"));
        Assert.True(Shown("Pack4Unlock"));
        Tap("Pack2");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("Pack2Menu"));

        // ThreeStars for pack 1 levels 1 to 9 saves nine three-star results, 27 stars in all,
        // which is exactly pack 2's threshold.
        FirstLaunch(ThreeStars(1, 1, 9));
        Assert.False(Shown("Pack2Lock"));
        Assert.Equal("0/54", Text("Pack2StarsText"));
        Tap("Pack2");
        Assert.True(Shown("Pack2Menu"));
    }

    [Fact]
    public void SubmenuShowsOpenAndLockedLevelsWithStarsAndGoesBack()
    {
        FirstLaunch(("pack1_levelStars1", 2), ("pack1_maxlevel", 2));
        Tap("Pack1");
        Assert.False(Shown("MainMenu"));
        Assert.True(Find("Level1Star1On").activeSelf);
        Assert.True(Find("Level1Star2On").activeSelf);
        Assert.False(Find("Level1Star3On").activeSelf);
        // With pack1_maxlevel 2, level 2 is the highest open level and its number shows in yellow;
        // level 3 shows only its lock and does not open.
        Assert.Equal(Color.yellow, Find("Level2Text").GetComponent<Text>().color);
        Assert.True(Shown("Level3Lock"));
        Assert.False(Shown("Level3Text"));
        Assert.False(Shown("Level3Star1"));
        Tap("Level3");
        Assert.True(Shown("Pack1Menu"));
        Tap("Pack1Back");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("Pack1Menu"));
    }

    [Fact]
    public void ReopeningAPackPlaysThatPacksLevel()
    {
        FirstLaunch(ThreeStars(1, 1, 9));
        Tap("Pack1");
        Tap("Pack1Back");
        Tap("Pack2");
        Tap("Pack2Back");
        PlayLevel(1, 1);
        Assert.Equal(1, LevelManager.instance.getCurrentLevel().number);
        Assert.StartsWith("<color=#ffffffff>Level: 1</color>", Text("Achievement"));
    }
}
