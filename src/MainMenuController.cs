/*
 * Runs the main menu. Start shows the menu, asks AdvertisementManager to report the app open and
 * create a banner, sets the sound buttons from the persisted mixer volume, fills the star and
 * currency totals and may show a one-time popup. OnEnable reopens the child menu named in
 * GameStateManager, which PackItemController sets when a pack opens and PackController clears on
 * back. The remaining public methods are button handlers for play, sound, settings, restore and
 * reset. Update quits on the Android back key when no child menu is recorded and keeps the
 * currency text current.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;
using UnityStandardAssets.CrossPlatformInput;
using System.Xml.Serialization;
using System;

/// <summary>
/// MainMenu Controller
/// </summary>
public class MainMenuController : MonoBehaviour
{
    public GameObject nameMenu;
    public InputField playerName;
    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject resetAll;
    public GameObject options;
    public GameObject box;
    public GameObject restorePurchases;
    public GameObject removeAds;
    public Text totalStarsTxt;
    public Text totalCurrencyTxt;

    private void Start()
    {
        this.gameObject.SetActive(true);
        nameMenu.SetActive(false);
        AdvertisementManager.instance.reportAppOpen();
        AdvertisementManager.instance.createBanner();
        refreshSoundBtns();
        restorePurchases.SetActive(false);
        resetAll.SetActive(false);
        totalStarsTxt.text = LevelManager.instance.getTotalStarsEarned().ToString();
        totalCurrencyTxt.text = GameStateManager.instance.getShinyThingsCount().ToString();

        // The popup appears only from the second launch on and only while its key is missing. The
        // key is saved before the dialog opens, so it shows at most once until PlayerPrefs is
        // cleared.
        if (GameStateManager.instance.getLaunchCount() > 1 &&
            !PlayerPrefs.HasKey("intro_to_shiny_popup"))
        {
            PlayerPrefs.SetInt("intro_to_shiny_popup", 1);
            PlayerPrefs.Save();
            GameObject.Find("Canvas").GetComponent<UIElementController>()
                .showOneButtonDialog(
                    "You can now earn <color=#4d77c5ff>shiny things</color> when you finish a level with 3 stars! \n" +
                    "Use them wisely to revive lives to complete nasty levels!", string.Empty,
                    delegate(DialogManager response)
                    {
                        // The callback takes no action for any button.
                        if (response.firstBtn)
                        {
                        }
                    }
                );
        }
    }

    private void OnEnable()
    {
        string menu = GameStateManager.instance.getActiveChildMenu();
        // A recorded menu name hides this menu and activates the Canvas child with that name; if
        // no child matches, Find returns null and the call throws.
        if (menu != null)
        {
            this.gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.Find(menu).gameObject.SetActive(true);
        }
        // The totals are refreshed only once the level list exists, so an early enable keeps the
        // text from Start.
        if (LevelManager.instance.getLevels() != null)
        {
            totalStarsTxt.text = LevelManager.instance.getTotalStarsEarned().ToString();
            totalCurrencyTxt.text = GameStateManager.instance.getShinyThingsCount().ToString();
        }
        // Each time the menu is enabled, the options dialog is closed.
        GCSceneManager.ShowDialog(options, false);
    }

    public void OnNameSelect()
    {
        // An empty name is ignored. Otherwise it is saved under the name key, copied to gameScript
        // and the name menu is swapped for this one.
        if (!string.IsNullOrEmpty(playerName.text))
        {
            PlayerPrefs.SetString("name", playerName.text);
            PlayerPrefs.Save();
            GameObject.Find("gameScript").GetComponent<gameScript>().username = playerName.text;
            nameMenu.SetActive(false);
            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the highest unlocked level of the selected pack, or its last level once it is cleared.
    /// </summary>
    public void OnPlayGame()
    {
        // Example: with level 11 unlocked in a pack whose last level is 10, Math.Min picks 10.
        LevelManager.instance.setCurrentLevelNumber(Math.Min(LevelManager.instance.getMaxUnlockedLevelNumberInSelectedPack(), LevelManager.instance.getMaxLevelNumberInPack()));
        GameObject.Find("gameScript").GetComponent<gameScript>().Restart();
        SceneManager.LoadScene("play_court");
    }

    public void OnRestorePurchases()
    {
        GCStoreManager.instance.RestorePurchases();
    }

    public void OnResetPlayerPrefs()
    {
        // Levels are reset first, then every PlayerPrefs key is deleted, including the popup,
        // rating and ad counters.
        LevelManager.instance.resetEverything();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    private void refreshSoundBtns()
    {
        soundOn.SetActive(false);
        soundOff.SetActive(false);
        // A null volume, or one at or below 0.5, counts as off.
        float? gameOn = DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume;
        if (gameOn != null && gameOn.GetValueOrDefault() > 0.5f)
        {
            soundOn.SetActive(true);
        }
        else
        {
            soundOff.SetActive(true);
        }
    }

    public void toggleMasterAudio()
    {
        float? gameOn = DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume;
        // Example: a volume of 0.4 counts as off, so both mixer and music are set to 1. A volume
        // of 0.8 counts as on, so both are set to 0.
        if (gameOn != null && gameOn.GetValueOrDefault() > 0.5f)
        {
            DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume = 0;
            DarkTonic.MasterAudio.PersistentAudioSettings.MusicVolume = 0;
        }
        else
        {
            DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume = 1f;
            DarkTonic.MasterAudio.PersistentAudioSettings.MusicVolume = 1f;
        }
        refreshSoundBtns();
    }

    public void openSettings()
    {
        // The box height is the sum of the visible rows times 1.6. Example: sound 100, remove-ads
        // 80 and restore hidden gives 180 × 1.6 = 288.
        float boxHeight = 0;
        float soundHeight = 0;
        float removeAdsHeight = 0;
        float restoreHeight = 0;
        if (soundOn.gameObject.activeSelf || soundOff.gameObject.activeSelf)
        {
            // The sound row is counted once, using soundOn's height, even when only soundOff is
            // shown.
            soundHeight = soundOn.gameObject.GetComponent<RectTransform>().rect.height;
        }

        if (removeAds.gameObject.activeSelf)
        {
            removeAdsHeight = removeAds.gameObject.GetComponent<RectTransform>().rect.height;
        }
        if (restorePurchases.gameObject.activeSelf)
        {
            restoreHeight = restorePurchases.gameObject.GetComponent<RectTransform>().rect.height;
        }
        boxHeight = soundHeight + removeAdsHeight + restoreHeight;
        box.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, boxHeight*1.6f);
        GCSceneManager.ShowDialog(options, true);
        // The animation trigger is optional; the dialog is shown whether or not an Animator
        // exists.
        if (options.GetComponent<Animator>() != null)
        {
            options.GetComponent<Animator>().SetTrigger("startAnim");
        }
    }

    public void closeSettings()
    {
        GCSceneManager.ShowDialog(options, false);
        if (options.GetComponent<Animator>() != null)
        {
            options.GetComponent<Animator>().SetTrigger("endAnim");
        }
    }

    private void Update()
    {
        String menu = GameStateManager.instance.getActiveChildMenu();
        // Back quits the app only from the top menu; inside a pack, PackController handles the key
        // instead.
        if (menu == null)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.Quit();
                }
            }
        }

        // The text is rewritten only when the count's string differs, not on every frame.
        if (totalCurrencyTxt.text != GameStateManager.instance.getShinyThingsCount().ToString())
        {
            totalCurrencyTxt.text = GameStateManager.instance.getShinyThingsCount().ToString();
        }
    }
}
