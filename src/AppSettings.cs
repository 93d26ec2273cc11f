/*
 * Holds app-wide constants: a UI resource path, dialog and ad event counts, platform and AdMob
 * identifiers, and currency amounts for revives, rewards and bundles. It also declares tutorial
 * and difficulty enums and a dialog callback delegate.
 */
using UnityEngine;

/// <summary>
/// Values start at 1, so default(TutorialState) is 0, which matches no named state.
/// </summary>
public enum TutorialState {NOT_SHOWING = 1, SHOWING = 2, FINISHED = 3}

/// <summary>
/// The values are explicit, so casting to int gives these numbers rather than 0 to 3.
/// </summary>
public enum DotsDifficulty {EASY = 19, MEDIUM = 15, HARD = 11, INSANE = 9}

public static class AppSettings
{
	public const string kCusomUIElementPath = "FrameworkElements/UIElements/";

	public const int kRatingDialogKeyEventCount	= 11;
	public const int kAdDialogKeyEventCount 	= 1;

	public const int kAdFreeGamePlayCount = 2;

	public const string kAndriodAppId = "YOUR_ANDROID_APP_ID";
	public const string kIOSAppId = "YOUR_IOS_APP_ID";

	public const bool kIsAmazon = false;


    public const int kSpendXShinyThingsToReviveALife = 10;
	public const int kShinyThingsRewardOnFirstLaunch = 15; 
    public const int kWatchVideoAndGetFreeShinyThings = 10;
	public const int kPileOfShinyThings = 100;
	public const int kBagOfShinyThings = 400;
	public const int kChestOfShinyThings = 1000;
	public const string kReviveALifeNormal = "ShinyThings";
	public const string kReviveALifeFree = "Free";

	public const int kAdFreePauseCount = 2;

    /**
    Android License Key
    */   

    public const string kAndroidLicenseKey = "YOUR_ANDROID_LICENSE_KEY";

    /**
    Admob IDs
    */

	public const string kAdmobAppId = "YOUR_ADMOB_APP_ID";

    public const string kAdmobBanner = "YOUR_ADMOB_BANNER_ID";

    public const string kAdmobInterstatial = "YOUR_ADMOB_INTERSTITIAL_ID";

    public const string kAdmobRewardedVideo = "YOUR_ADMOB_REWARDED_VIDEO_ID";
}

/// <summary>
/// The callback receives a DialogManager instance as its only argument.
/// </summary>
public delegate void DialogCallback(DialogManager response);
