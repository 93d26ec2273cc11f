/*
 * Exercises the main menu: star and shiny totals, the sound toggle, the settings panel, the player
 * name, resetting progress and the back key. FirstLaunch sets the platform to Android, so a test
 * that needs another platform changes it afterwards.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;
using static Player;

public class MainMenuTests
{
    [Fact]
    public void TotalsShowSavedStarsAndFollowTheShinyCount()
    {
        // The saved stars total 5, three on pack 1 level 1 and two on pack 2 level 19, and the
        // reward for the three-star level is already marked as given.
        FirstLaunch(("pack1_levelStars1", 3), ("pack1_levelRewardGiven_1", 1), ("pack2_levelStars19", 2));
        Assert.Equal("5", Text("TotalStars"));
        GameStateManager.instance.adjustShinyThingsCount(-10);
        // A zero-length wait gives the label a frame to catch up with the count, which is now 15
        // minus 10.
        Do("wait 0");
        Assert.Equal("5", Text("TotalShinyThings"));
    }

    [Fact]
    public void SoundToggleSwitchesBothVolumes()
    {
        FirstLaunch();
        Tap("SoundOnButton");
        Assert.True(Shown("SoundOffButton"));
        Assert.False(Shown("SoundOnButton"));
        // Turning sound off silences the music, and turning it back on restores the mixer to full
        // volume.
        Assert.Equal(0f, PersistentAudioSettings.MusicVolume);
        Tap("SoundOffButton");
        Assert.True(Shown("SoundOnButton"));
        Assert.Equal(1f, PersistentAudioSettings.MixerVolume);
    }

    [Theory]
    [InlineData(1, 160f)]
    [InlineData(3, 320f)]
    public void SettingsBoxFitsItsVisibleRowsAndCloses(int adEvents, float height)
    {
        FirstLaunch(("ad_event_count", adEvents));
        Tap("SettingsButton");
        // With three ad events the box is twice as tall as with one, 320 against 160. The open
        // panel sits at x 0, and closing it slides it off by a full screen width.
        Assert.Equal(height, Find("Box").GetComponent<RectTransform>().rect.height);
        Assert.Equal(0f, Find("Options").GetComponent<RectTransform>().offsetMin.x);
        Assert.Contains("Options/CloseSettingsButton", Host.Screen());
        Tap("CloseSettingsButton");
        Assert.Equal(Screen.width, Find("Options").GetComponent<RectTransform>().offsetMin.x);
        Assert.DoesNotContain("Options/", Host.Screen());
    }

    [Fact]
    public void PlayerNameIsKeptAndAnEmptyOneIgnored()
    {
        FirstLaunch();
        Find("NameMenu").SetActive(true);
        // An empty name is ignored, so the name menu stays open until some text is entered.
        Tap("NameOkButton");
        Assert.True(Shown("NameMenu"));
        Find("PlayerName").GetComponent<UnityEngine.UI.InputField>().text = "Ann";
        Tap("NameOkButton");
        Assert.False(Shown("NameMenu"));
        Assert.Equal("Ann", PlayerPrefs.GetString("name"));
        Assert.Equal("Ann", Find("gameScript").GetComponent<gameScript>().username);
    }

    [Fact]
    public void ResetProgressMakesTheNextLaunchAFirstOne()
    {
        FirstLaunch(("launch_count", 6), ("pack1_levelStars1", 3));
        Do("send MainMenu OnResetPlayerPrefs");
        Assert.False(PlayerPrefs.HasKey("pack1_levelStars1"));
        Tap("Pack1");
        Assert.False(Shown("Level1Star1On"));
        Host.Launch();
        Assert.Equal(1, GameStateManager.instance.getLaunchCount());
        Assert.Equal("0", Text("TotalStars"));
    }

    [Fact]
    public void BackKeyQuitsOnAndroidOnlyFromTheMainMenu()
    {
        FirstLaunch();
        Tap("Pack1");
        Do("press escape");
        Assert.False(Application.quitRequested);
        Assert.True(Shown("MainMenu"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Do("press escape");
        Assert.False(Application.quitRequested);
        Application.platform = RuntimePlatform.Android;
        Do("press escape");
        Assert.True(Application.quitRequested);
    }
}
