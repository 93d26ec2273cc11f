using UnityEngine;

/// <summary>
/// Script controller for a single dialog
/// </summary>
public class UIElementController : MonoBehaviour
{
    /// <summary>
    /// Holds only the most recent waiting overlay; calling showWaiting twice loses the first
    /// instance, and hideWaiting then removes only the second.
    /// </summary>
    private GameObject waitingScene;
    /// <summary>
    /// Shows a dialog with three buttons
    /// </summary>
    /// <param name="message">message is the text you want to pop through</param>
    /// <param name="firstLabel">first button text</param>
    /// <param name="secondLabel">second button text</param>
    /// <param name="thirdLabel">third button text</param>
    /// <param name="callback">a DialogCallback function which will be executed on btn click</param>
    public void showThreeButtonDialog(string message, string firstLabel, string secondLabel, string thirdLabel, DialogCallback callback)
    {
        // Every dialog is parented to the first object named "Canvas" found in the scene, so that
        // name must exist when this runs.
        GameObject canvas = GameObject.Find("Canvas");
        GameObject ThreeBtnMessageObj = (GameObject)Instantiate(Resources.Load("FrameworkElements/UIElements/ThreeButtonDialogPreFab"));
        RectTransform rt = ThreeBtnMessageObj.GetComponent<RectTransform>();
        // The prefab starts fully transparent; the "PopIn" animation is what brings it into view.
        ThreeBtnMessageObj.GetComponent<CanvasGroup>().alpha = 0; //set it to transparent because we need wait for it to load
        ThreeBtnMessageObj.SetActive(true);
        // The parent is set before the offsets below, because offsetMin and offsetMax are measured
        // against the parent rect.
        ThreeBtnMessageObj.transform.SetParent(canvas.transform);
        // Zero offsets on both corners stretch the dialog to fill the canvas, given stretch
        // anchors on the prefab.
        rt.offsetMin = new Vector2(0, 0);
        rt.offsetMax = new Vector2(0, 0);
        DialogManager dialogManager = ThreeBtnMessageObj.GetComponent<DialogManager>();
        // The dialog's DialogManager owns the callback and runs it when a button is clicked.
        dialogManager.dialogCallback = callback;
        dialogManager.firstBtnText.text = firstLabel;
        dialogManager.secondBtnText.text = secondLabel;
        dialogManager.thirdBtnText.text = thirdLabel;
        dialogManager.messageText.text = message;
        ThreeBtnMessageObj.GetComponent<Animator>().SetTrigger("PopIn");
    }

    /// <summary>
    /// Shows a dialog with two buttons YES and NO
    /// </summary>
    /// <param name="message">message is the text you want to pop through</param>
    /// <param name="firstLabel">first button text</param>
    /// <param name="secondLabel">second button text</param>
    /// <param name="callback">a DialogCallback function which will be executed on btn click</param>
    public void showTwoButtonDialog_YES_NO(string message, string firstLabel, string secondLabel, DialogCallback callback)
    {
        // Same steps as the three-button dialog, using the YES/NO prefab and no third label.
        GameObject canvas = GameObject.Find("Canvas");
        GameObject TwoBtnMessageObj = (GameObject)Instantiate(Resources.Load("FrameworkElements/UIElements/TwoButtonDialogPreFab_YES_NO"));
        RectTransform rt = TwoBtnMessageObj.GetComponent<RectTransform>();
        TwoBtnMessageObj.GetComponent<CanvasGroup>().alpha = 0; //set it to transparent because we need wait for it to load
        TwoBtnMessageObj.SetActive(true);
        TwoBtnMessageObj.transform.SetParent(canvas.transform);
        rt.offsetMin = new Vector2(0, 0);
        rt.offsetMax = new Vector2(0, 0);
        DialogManager dialogManager = TwoBtnMessageObj.GetComponent<DialogManager>();
        dialogManager.dialogCallback = callback;
        dialogManager.firstBtnText.text = firstLabel;
        dialogManager.secondBtnText.text = secondLabel;
        dialogManager.messageText.text = message;
        TwoBtnMessageObj.GetComponent<Animator>().SetTrigger("PopIn");
    }
    /// <summary>
    /// Shows a dialog with two buttons
    /// </summary>
    /// <param name="message">message is the text you want to pop through</param>
    /// <param name="firstLabel">first button text</param>
    /// <param name="secondLabel">second button text</param>
    /// <param name="callback">a DialogCallback function which will be executed on btn click</param>
    public void showTwoButtonDialog(string message, string firstLabel, string secondLabel, DialogCallback callback)
    {
        // Same steps as the YES/NO dialog, using the plain two-button prefab.
        GameObject canvas = GameObject.Find("Canvas");
        GameObject TwoBtnMessageObj = (GameObject)Instantiate(Resources.Load("FrameworkElements/UIElements/TwoButtonDialogPreFab"));
        RectTransform rt = TwoBtnMessageObj.GetComponent<RectTransform>();
        TwoBtnMessageObj.GetComponent<CanvasGroup>().alpha = 0; //set it to transparent because we need wait for it to load
        TwoBtnMessageObj.SetActive(true);
        TwoBtnMessageObj.transform.SetParent(canvas.transform);
        rt.offsetMin = new Vector2(0, 0);
        rt.offsetMax = new Vector2(0, 0);
        DialogManager dialogManager = TwoBtnMessageObj.GetComponent<DialogManager>();
        dialogManager.dialogCallback = callback;
        dialogManager.firstBtnText.text = firstLabel;
        dialogManager.secondBtnText.text = secondLabel;
        dialogManager.messageText.text = message;
        TwoBtnMessageObj.GetComponent<Animator>().SetTrigger("PopIn");
    }

    /// <summary>
    /// Shows a dialog with only one button
    /// </summary>
    /// <param name="message">message is the text you want to pop through</param>
    /// <param name="firstLabel">first button text</param>
    /// <param name="callback">a DialogCallback function which will be executed on btn click</param>
    public void showOneButtonDialog(string message, string firstLabel, DialogCallback callback)
    {
        // Same steps as the other dialogs, with a single label.
        GameObject canvas = GameObject.Find("Canvas");
        GameObject OneBtnMessageObj = (GameObject)Instantiate(Resources.Load("FrameworkElements/UIElements/OneButtonDialogPreFab"));
        RectTransform rt = OneBtnMessageObj.GetComponent<RectTransform>();
        OneBtnMessageObj.GetComponent<CanvasGroup>().alpha = 0;
        OneBtnMessageObj.SetActive(true);
        OneBtnMessageObj.transform.SetParent(canvas.transform);
        rt.offsetMin = new Vector2(0, 0);
        rt.offsetMax = new Vector2(0, 0);
        DialogManager dialogManager = OneBtnMessageObj.GetComponent<DialogManager>();
        dialogManager.dialogCallback = callback;
        dialogManager.firstBtnText.text = firstLabel;
        dialogManager.messageText.text = message;
        OneBtnMessageObj.GetComponent<Animator>().SetTrigger("PopIn");
    }

    /// <summary>
    /// Shows the waiting to user to wait until some async operation completes
    /// </summary>
    public void showWaiting()
    {
        // Builds the overlay the same way as the dialogs and keeps it in waitingScene so
        // hideWaiting can remove it.
        GameObject canvas = GameObject.Find("Canvas");
        waitingScene = (GameObject)Instantiate(Resources.Load("FrameworkElements/UIElements/WaitingPreFab"));
        RectTransform rt = waitingScene.GetComponent<RectTransform>();
        waitingScene.GetComponent<CanvasGroup>().alpha = 0; //set it to transparent because we need wait for it to load
        waitingScene.SetActive(true);
        waitingScene.transform.SetParent(canvas.transform);
        rt.offsetMin = new Vector2(0, 0);
        rt.offsetMax = new Vector2(0, 0);
        waitingScene.SetActive(true);
        waitingScene.GetComponent<Animator>().SetTrigger("PopIn");
    }

    /// <summary>
    /// Hides the waiting
    /// </summary>
    public void hideWaiting()
    {
        // Does nothing if no overlay was shown. The PopOut trigger is followed at once by
        // deactivation and Destroy, so its animation does not get to play.
        if (waitingScene != null)
        {
            waitingScene.GetComponent<Animator>().SetTrigger("PopOut");
            waitingScene.SetActive(false);
            Destroy(waitingScene);
        }
    }

    /// <summary>
    /// Counts ratingEvent calls in PlayerPrefs. The rate prompt opens only on every 11th call (11,
    /// 22, 33, ...), and only while "show_rating_dialog" is above zero; that key defaults to 1.
    /// </summary>
    public void ratingEvent()
    {
        int ratingCount = PlayerPrefs.GetInt("rating_event_count", 0);
        int show_rating_dialog = PlayerPrefs.GetInt("show_rating_dialog", 1);
        ratingCount++;
        // The count is written on every call, whether or not the prompt shows.
        PlayerPrefs.SetInt("rating_event_count", ratingCount);
        if (ratingCount % AppSettings.kRatingDialogKeyEventCount == 0)
        {
            if (show_rating_dialog > 0)
            {
                GameObject canvas = GameObject.Find("Canvas");
                GameObject RateThisAppPopUp =
                    (GameObject) Instantiate(
                        Resources.Load("FrameworkElements/UIElements/RateThisAppDialogPreFab"));
                RectTransform rt = RateThisAppPopUp.GetComponent<RectTransform>();
                RateThisAppPopUp.GetComponent<CanvasGroup>().alpha = 0;
                RateThisAppPopUp.SetActive(true);
                RateThisAppPopUp.transform.SetParent(canvas.transform);
                rt.offsetMin = new Vector2(0, 0);
                rt.offsetMax = new Vector2(0, 0);
                RateThisAppPopUp.GetComponent<Animator>().SetTrigger("PopIn");
            }
        }
    }


    /// <summary>
    /// Counts adEvent calls in PlayerPrefs. Any count modulo 1 is zero, so the branch below is
    /// entered on every call.
    /// </summary>
    public void adEvent()
    {
        int adEventCount = PlayerPrefs.GetInt("ad_event_count", 0);
        adEventCount++;
        PlayerPrefs.SetInt("ad_event_count", adEventCount);
        Debug.Log(adEventCount);
        if (adEventCount % AppSettings.kAdDialogKeyEventCount == 0)
        {
            if (GameStateManager.instance.canShowAds())
            {
                // The first time ads are allowed, the explanatory ads dialog is shown and no ad
                // plays. Later calls alternate between playing an interstitial and skipping.
                if (!GameStateManager.instance.canShowAdsDialogShown)
                {
                    GameStateManager.instance.canShowAdsDialogShown = true;
                    GameObject canvas = GameObject.Find("Canvas");
                    GameObject canShowAdsDialogPopUp =
                        (GameObject)Instantiate(Resources.Load("FrameworkElements/UIElements/ShowAdsDialogPreFab"));
                    RectTransform rt = canShowAdsDialogPopUp.GetComponent<RectTransform>();
                    canShowAdsDialogPopUp.GetComponent<CanvasGroup>().alpha = 0;
                    canShowAdsDialogPopUp.SetActive(true);
                    canShowAdsDialogPopUp.transform.SetParent(canvas.transform);
                    rt.offsetMin = new Vector2(0, 0);
                    rt.offsetMax = new Vector2(0, 0);
                    canShowAdsDialogPopUp.GetComponent<Animator>().SetTrigger("PopIn");
                }
                else
                {
                    if (GameStateManager.instance.alternateInterstitialShowAd)
                    {
                        AdvertisementManager.instance.showInterstitial();
                    }

                    // Flipped on every call after the dialog, so interstitials run on every other
                    // call. GamePlayController.OnPause also sets this flag to false.
                    GameStateManager.instance.alternateInterstitialShowAd =
                        !GameStateManager.instance.alternateInterstitialShowAd;
                }
            }
        }
    }

}
