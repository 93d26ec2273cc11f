/*
 * Checks scene helpers: a label sized from a reference font, the GUI scaling of the loading text,
 * and loading of the store config file.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class ScenePartTests
{
    [Fact]
    public void LabelFollowsItsReferencesFontSize()
    {
        FirstLaunch();
        Assert.Equal(40, Find("ShinyThingsLabel").GetComponent<Text>().fontSize);
        // After the size has been copied, the adjuster component is disabled.
        Assert.False(Find("ShinyThingsLabel").GetComponent<FontAdjustmentPerReference>().enabled);
    }

    [Fact]
    public void LoadingTextScalesTheGuiToTheScreen()
    {
        FirstLaunch();
        // The GUI is scaled from an 800 by 480 layout to the actual screen size.
        Assert.Equal(Screen.width / 800f, GUI.matrix.m00);
        Assert.Equal(Screen.height / 480f, GUI.matrix.m11);
        Assert.Equal(24, GUI.skin.label.fontSize);
        Assert.Equal(TextAnchor.MiddleCenter, GUI.skin.label.alignment);
    }

    [Fact]
    public void StoreConfigLoadsItsFile()
    {
        Assert.DoesNotContain("Data Content Loading Error", Log(() => FirstLaunch()));
    }
}
