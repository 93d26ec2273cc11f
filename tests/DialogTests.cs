/*
 * Drives the UI dialogs through the shared Player helpers and checks what reaches the screen, the
 * callback and the saved settings. Each test starts from FirstLaunch, which wipes saved prefs and
 * relaunches, so no test depends on another.
 */
using UnityEngine;
using Xunit;
using static Player;

public class DialogTests
{
    [Theory]
    [InlineData("ThreeButtonDialogPreFab", "ThirdButton")]
    [InlineData("TwoButtonDialogPreFab", "SecondButton")]
    [InlineData("TwoButtonDialogPreFab_YES_NO", "FirstButton")]
    [InlineData("OneButtonDialogPreFab", "FirstButton")]
    public void EachDialogsButtonsReachItsCallbackAndCloseIt(string prefab, string button)
    {
        FirstLaunch();
        UIElementController ui = Find("Canvas").GetComponent<UIElementController>();
        DialogManager answer = null;
        // The lambda keeps the DialogManager that the dialog hands back, so the asserts below can
        // read which button flag is set; answer stays null if the callback never runs.
        DialogCallback callback = response => answer = response;
        if (prefab == "ThreeButtonDialogPreFab") ui.showThreeButtonDialog("Sure?", "A", "B", "C", callback);
        else if (prefab == "TwoButtonDialogPreFab") ui.showTwoButtonDialog("Sure?", "A", "B", callback);
        else if (prefab == "TwoButtonDialogPreFab_YES_NO") ui.showTwoButtonDialog_YES_NO("Sure?", "Yes", "No", callback);
        else ui.showOneButtonDialog("Sure?", "OK", callback);
        Assert.Contains("Canvas/" + prefab + "(Clone)/Message: Sure?", Host.Screen());
        Tap(button);
        // Exactly one flag should be true, the one for the tapped button: for
        // TwoButtonDialogPreFab with SecondButton, only secondBtn is set.
        Assert.Equal(button == "FirstButton", answer.firstBtn);
        Assert.Equal(button == "SecondButton", answer.secondBtn);
        Assert.Equal(button == "ThirdButton", answer.thirdBtn);
        Assert.Null(Find(prefab + "(Clone)"));
    }

    [Fact]
    public void WaitingShowsAndHides()
    {
        FirstLaunch();
        UIElementController ui = Find("Canvas").GetComponent<UIElementController>();
        ui.showWaiting();
        Assert.Contains("Canvas/WaitingPreFab(Clone)/WaitingText: Please wait...", Host.Screen());
        ui.hideWaiting();
        Assert.Null(Find("WaitingPreFab(Clone)"));
    }

    [Fact]
    public void RateNowOpensTheStorePageAndStopsAsking()
    {
        // A saved rating_event_count of 10 is in place before ratingEvent runs, so the rating
        // dialog with its Rate Now button is expected to open.
        FirstLaunch(("rating_event_count", 10));
        Find("Canvas").GetComponent<UIElementController>().ratingEvent();
        Tap("RateNowButton");
        Assert.StartsWith("market://details?id=", Application.openedURL);
        Assert.Equal(0, PlayerPrefs.GetInt("show_rating_dialog"));
        Assert.Null(Find("RateThisAppDialogPreFab(Clone)"));
    }
}
