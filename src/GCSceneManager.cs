/*
 * Logs a design event named after the scene at start, and when ads are allowed may show an
 * interstitial by chance. Every frame it keeps the banner shown or hidden according to canShowAds.
 * It also offers scene switching and static helpers that move a stretched RectTransform on or off
 * screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class GCSceneManager : MonoBehaviour {

    public string sceneName = string.Empty;
    public float showInterstitialChance = 0;
    public bool showBanner = false;

    void Start() {
        GameAnalytics.NewDesignEvent(this.sceneName);
        if (AdvertisementManager.instance != null) {
            if(GameStateManager.instance.canShowAds()) {
                // showInterstitialChance acts as a probability, so 0.25 shows the interstitial on
                // about a quarter of scene starts.
                if(Random.Range(0f, 1f) <= this.showInterstitialChance) {
                    AdvertisementManager.instance.showInterstitial();
                }
                AdvertisementManager.instance.showBanner(true);
            } else {
                AdvertisementManager.instance.showBanner(false);
            }
        }
    }

    void Update() {
        if (GameStateManager.instance.canShowAds()) {
            // Show Banner
            if (AdvertisementManager.instance != null) {
                AdvertisementManager.instance.showBanner(true);
            }
        } else if (AdvertisementManager.instance != null) {
            AdvertisementManager.instance.showBanner(false);
        }
    }

    public void switchScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void switchSceneAndStartTime(string sceneName)
    {
        // Resets timeScale to 1 so the loaded scene does not start frozen or slowed.
        Time.timeScale = 1;
        SceneManager.LoadScene(sceneName);
    }

    public void setBannerState(bool state)
    {
        this.showBanner = state;
    }

    public static void ShowDialog(GameObject gameObject, bool showDialog) {
        float x = 0.0f;
        float y = 0.0f;
        // A hidden dialog gets both offsets set to the screen size, which shifts the rect a full
        // screen right and up; a shown dialog gets zero offsets.
        if (!showDialog) {
            x = Screen.width;
            y = Screen.height;
        }
        ChangeOffset(gameObject, x, y);
    }

    public static void ChangeOffset(GameObject gameObj, float x, float y) {
        RectTransform rectTransform = gameObj.GetComponent<RectTransform>();
        Vector2 offset = new Vector2(x, y);
        rectTransform.offsetMin = offset;
        rectTransform.offsetMax = offset;
    }
}
