/*
 * Exercises purchases through UnityPurchasing: failed and paid purchases, what they unlock, store
 * prices on the labels, and restoring on Apple platforms. The paid tests call PayNextPurchase
 * before the tap that buys.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Player;

public class StoreTests
{
    [Fact]
    public void UnpaidPurchaseLeavesThePackLockedAndTheAdsOn()
    {
        FirstLaunch(("ad_event_count", 3));
        // Without PayNextPurchase the purchase fails, so pack 3 stays locked and the Remove Ads
        // tap leaves ads on.
        Assert.Contains("OnPurchaseFailed", Log(() => Tap("Pack3Unlock")));
        Assert.True(Shown("Pack3Lock"));
        Tap("SettingsButton");
        Tap("RemoveAdsButton");
        Assert.True(GameStateManager.instance.canShowAds());
    }

    [Fact]
    public void PaidRemoveAdsStopsAdsAndHidesTheButton()
    {
        FirstLaunch(("ad_event_count", 3));
        Tap("SettingsButton");
        UnityPurchasing.PayNextPurchase();
        Tap("RemoveAdsButton");
        Assert.False(GameStateManager.instance.canShowAds());
        // The paid state survives a relaunch, and the Remove Ads button is hidden after it.
        Host.Launch();
        Assert.False(GameStateManager.instance.canShowAds());
        Assert.False(Shown("RemoveAdsButton"));
    }

    [Fact]
    public void PaidLevelsUnlockTheirPack()
    {
        FirstLaunch();
        UnityPurchasing.PayNextPurchase();
        Tap("Pack4Unlock");
        Assert.False(Shown("Pack4Unlock"));
        Assert.Equal("0/54", Text("Pack4StarsText"));
        Tap("Pack4");
        Assert.True(Shown("Pack4Menu"));
        Assert.Equal(1, PlayerPrefs.GetInt("insane_levels"));
    }

    [Fact]
    public void PaidPileOfShinyThingsAddsAHundred()
    {
        FirstLaunch();
        Tap("ShopButton");
        Assert.Equal("100 Shiny Things", Text("PileDescription"));
        UnityPurchasing.PayNextPurchase();
        Tap("PileButton");
        // The pile adds 100 to the starting 15, and the total of 115 still shows after a relaunch.
        Assert.Equal(115, Shiny);
        Host.Launch();
        Assert.Equal("115", Text("TotalShinyThings"));
    }

    [Fact]
    public void StorePricesReachTheShopAndTheLockedPacks()
    {
        FirstLaunch();
        UnityPurchasing.storeMetadata[StoreInventory.skuBaseString + "chestofdiamonds_con"] = new ProductMetadata { localizedPriceString = "$9.99" };
        UnityPurchasing.storeMetadata[StoreInventory.skuBaseString + "hard_levels"] = new ProductMetadata { localizedPriceString = "$1.99" };
        // FirstLaunch clears the store metadata, so the prices are set after it and the game is
        // launched again for the labels to pick them up.
        Host.Launch();
        Tap("ShopButton");
        Assert.Equal("$9.99", Text("ChestButtonLabel"));
        Assert.Equal("$1.99", Text("Pack3UnlockLabel"));
    }

    [Theory]
    [InlineData(RuntimePlatform.IPhonePlayer, "RestorePurchases continuing: True")]
    [InlineData(RuntimePlatform.Android, "RestorePurchases FAIL. Not supported on this platform")]
    public void RestoreRunsTheStoresRestoreOnApplePlatforms(RuntimePlatform platform, string logged)
    {
        FirstLaunch();
        Application.platform = platform;
        // On iPhone the restore goes ahead, while on Android it logs that restoring is not
        // supported.
        Assert.Contains(logged, Log(() => Do("send MainMenu OnRestorePurchases")));
    }
}
