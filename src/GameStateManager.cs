/*
 * Holds persistent game state as a singleton that survives scene loads: launch count, shiny-thing
 * balance, purchased items, and tutorial and menu flags. Awake creates the data, then either loads
 * it from PlayerPrefs or seeds first-launch defaults, loads levels and saves. Each balance change
 * and purchase bump saves at once. canShowAds gates advertising on an ad event counter and on
 * whether anything was bought. FinishLevel records a new top score and shows the end-game screen.
 */
using UnityEngine;
using System;
using GameAnalyticsSDK;
using DarkTonic.MasterAudio;
using System.Security.Cryptography;
using System.Text;
using GAResourceFlowType = GameAnalyticsSDK.GA_Resource.GAResourceFlowType;

public class GameStateManager : MonoBehaviour {

    //static instance of GameStateManager which allows it to be accessed by any other script
    private static GameStateManager _instance;
    /// <summary>
    /// The balance lives here rather than in data, and it is persisted under the
    /// "shiny_thing_count" key.
    /// </summary>
    private int shiny_things_count;
    private bool isGameEndShown;
    public bool alternateInterstitialShowAd = true;
    public bool canShowAdsDialogShown;
    private static readonly byte[] encryptionKey = Encoding.ASCII.GetBytes("ENCRYPTION_KEY_PLACEHOLDER");
    private String activeChildMenu;

    // Tutorial State
    private TutorialState tutorialState = TutorialState.NOT_SHOWING;

    public bool getIsGameEndShown() {
        return isGameEndShown;
    }

    public void setIsGameEndShown(bool value) {
        this.isGameEndShown = value;
    }

    public void setActiveChildMenu(String child) {
        this.activeChildMenu = child;
    }

    public String getActiveChildMenu() {
        return this.activeChildMenu;
    }

    public TutorialState getTutorialState() {
        return this.tutorialState;
    }

    public void setTutorialState(TutorialState value) {
        this.tutorialState = value;
    }

    public MasterGameData data {
        get;
        set;
    }

    /// <summary>
    /// Falls back to searching the scene when accessed before an Awake has set _instance, and marks
    /// the found object to survive scene loads.
    /// </summary>
    public static GameStateManager instance {
        get {
				// check if instance is null
				// check if a GameObject has a GameStateManager
				// component attached and assign that to instance
			if(_instance == null) {
				_instance = GameObject.FindObjectOfType<GameStateManager>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
    }

	/// <summary>
	/// Writes only the launch count, the balance and the three non-consumable unlocks, and stores
	/// each unlock as 1 or 0.
	/// </summary>
	public void saveGameState() {
        PlayerPrefs.SetInt("launch_count", data.launch_count);
        PlayerPrefs.SetInt("shiny_thing_count", this.shiny_things_count);
        PlayerPrefs.SetInt("remove_ads", this.data.purchasedItemsList[ItemCategory.remove_ads] == true ? 1 : 0);
        PlayerPrefs.SetInt("hard_levels", this.data.purchasedItemsList[ItemCategory.hard_levels] == true ? 1 : 0);
        PlayerPrefs.SetInt("insane_levels", this.data.purchasedItemsList[ItemCategory.insane_levels] == true ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for missing keys, so absent entries load as no unlocks and a
    /// zero balance.
    /// </summary>
    public void loadGameState() {
        data.launch_count = PlayerPrefs.GetInt("launch_count");
        this.shiny_things_count = PlayerPrefs.GetInt("shiny_thing_count");
        this.data.purchasedItemsList[ItemCategory.remove_ads] = PlayerPrefs.GetInt("remove_ads") == 1 ? true : false;
        this.data.purchasedItemsList[ItemCategory.hard_levels] = PlayerPrefs.GetInt("hard_levels") == 1 ? true : false;
        this.data.purchasedItemsList[ItemCategory.insane_levels] = PlayerPrefs.GetInt("insane_levels") == 1 ? true : false;
    }

    void Awake () {
        if(_instance == null) {
			//if not, set instance to this
			_instance = this;
            _instance.data = new MasterGameData();

            //Sets this to not be destroyed when reloading scene
		    DontDestroyOnLoad(this);
            // An existing launch_count marks a returning player, so a stored 4 loads and becomes
            // 5. Otherwise both audio volumes are set to full and the count starts at 1.
            if(PlayerPrefs.HasKey("launch_count")) {
                this.loadGameState();
                data.launch_count++;
            } else {
                PersistentAudioSettings.MixerVolume = 1;
                PersistentAudioSettings.MusicVolume = 1;
                data.launch_count = 1;
            }
            // The first-launch reward is guarded by its own key, so it is granted once, even to
            // players whose launch_count already existed. It assigns the balance, replacing any
            // loaded value.
            if (!PlayerPrefs.HasKey("first_launch_shiny_thing_reward")) {
                this.shiny_things_count = AppSettings.kShinyThingsRewardOnFirstLaunch;
                GameAnalytics.NewResourceEvent(GAResourceFlowType.GAResourceFlowTypeSource, "shiny_thing", AppSettings.kShinyThingsRewardOnFirstLaunch, "reward", "firstLaunch");
                PlayerPrefs.SetInt("first_launch_shiny_thing_reward", 1);

                // Tutorial
                if (data.launch_count == 1) {
                    // The intro popup flag is set only when this is also the very first launch,
                    // with a count of 1.
                    PlayerPrefs.SetInt("intro_to_shiny_popup", 1);
                }
            }
            LevelManager.instance.loadLevels();
            // Saves right away so the incremented launch count and any first-launch reward
            // persist.
            saveGameState();
		} else if (this != _instance) {
            //Destroy this instance of the object as we already have
            //another GameStateManager in the scene!
			Destroy(gameObject);
		}
	}

    public int getLaunchCount() {
        return this.data.launch_count;
    }

    public int getShinyThingsCount() {
        return this.shiny_things_count;
    }


    /// <summary>
    /// Positive values are logged as a three-star reward source. Zero or negative values are logged
    /// as a revive sink with the amount made positive, so -3 logs a sink of 3.
    /// </summary>
    public void adjustShinyThingsCount(int value) {
        if(value > 0) {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.GAResourceFlowTypeSource, "shiny_thing", value, "reward", "three_stars");
        } else {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.GAResourceFlowTypeSink, "shiny_thing", value * -1, "spend", "revive_life");
        }
        this.shiny_things_count += value;
        this.saveGameState();
    }

    /// <summary>
    /// Adds the amount for a consumable pack or a rewarded video. Any other sku leaves the balance
    /// unchanged but still saves.
    /// </summary>
    public void bumpShinyThingsAfterPurchase(ItemCategory sku) {
        if(sku == ItemCategory.pileofdiamonds_con) {
            this.shiny_things_count += AppSettings.kPileOfShinyThings;
            GameAnalytics.NewResourceEvent(GAResourceFlowType.GAResourceFlowTypeSource, "shiny_thing", AppSettings.kPileOfShinyThings, "purchase", "pile");
        } else if (sku == ItemCategory.bagofdiamonds_con) {
            this.shiny_things_count += AppSettings.kBagOfShinyThings;
            GameAnalytics.NewResourceEvent(GAResourceFlowType.GAResourceFlowTypeSource, "shiny_thing", AppSettings.kBagOfShinyThings, "purchase", "bag");

        } else if (sku == ItemCategory.chestofdiamonds_con) {
            this.shiny_things_count += AppSettings.kChestOfShinyThings;
            GameAnalytics.NewResourceEvent(GAResourceFlowType.GAResourceFlowTypeSource, "shiny_thing", AppSettings.kChestOfShinyThings, "purchase", "chest");

        } else if (sku == ItemCategory.rewardedvideo) {
            this.shiny_things_count += AppSettings.kWatchVideoAndGetFreeShinyThings;
            GameAnalytics.NewResourceEvent(GAResourceFlowType.GAResourceFlowTypeSource, "shiny_thing", AppSettings.kWatchVideoAndGetFreeShinyThings, "purchase", "rewardedvideo");

        }
        this.saveGameState();
    }

    public void sendBusinessEvent(ItemCategory sku) {

    }


    /// <summary>
    /// The counter defaults to 1 when absent. Ads are allowed only once it exceeds
    /// kAdFreeGamePlayCount and no item has been bought.
    /// </summary>
    public bool canShowAds() {
        int adEventCount = PlayerPrefs.GetInt("ad_event_count", 1);
        if (adEventCount > AppSettings.kAdFreeGamePlayCount && !this.data.isAnyItemBought()) {
            return true;
        }
        return false;
    }


    public void FinishLevel(int score, int combo, int lives) {
        bool newTopScore = false;
        Level level = LevelManager.instance.getCurrentLevel();

        // The comparison is strict, so matching the top score does not count as a new one.
        if(score > level.top_score) {
            LevelManager.instance.setCurrentLevelTopScore(score);
            newTopScore = true;
        }

        // Requires a GameObject named "Canvas" that carries a GamePlayController.
        GameObject.Find("Canvas").GetComponent<GamePlayController>().ShowEndGame(score, level.top_score, newTopScore);


        if(lives <= 0 && newTopScore) {
            newTopScore = false;
        }
    }
}
