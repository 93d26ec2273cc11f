/*
 * Runs the play scene's UI around the game: at Start it picks a background by level difficulty,
 * shows the HUD, starts the tutorial on level 1 and reports a Start progression event. Update
 * moves the tutorial on one step each time Fire1 is released and opens the pause dialog on the
 * Android back key. Pausing, also triggered when the app resumes, shows a three-button dialog and
 * counts toward an interstitial ad. ShowEndGame hides the HUD, shows the EndGameController panel
 * and counts rating and ad events. Tutorial state lives in GameStateManager, so it carries across
 * scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using System;
using Random = System.Random;

public class GamePlayController : MonoBehaviour
{
    /// <summary>
    /// Blocks a second pause dialog while one is open; the dialog callback clears it.
    /// </summary>
    private bool pauseShown;
    public GameObject endGame; 
    public GameObject hud;
    public GameObject[] backgrounds;
    /// <summary>
    /// Counts pause dialogs since the last interstitial shown from here.
    /// </summary>
    private int showInterstitialAdCounter = 0;

    public GameObject tutorialParent;
    public GameObject tutorialHand;
    public Text tutorialText;
    public GameObject tutorialTiny;
    /// <summary>
    /// Step 1 is whatever the tutorial objects show when activated; each release raises this before
    /// the switch reads it.
    /// </summary>
    private int stepNumber = 1;
    /// <summary>
    /// Records that Fire1 is held, so a step advances once per press and release rather than on
    /// every frame the button is down.
    /// </summary>
    private bool touching;
    private void Update()
    {
        // Fire1 must read exactly 1 to count as pressed; any other value, partial ones included,
        // counts as released.
        if (GameStateManager.instance.getTutorialState() == TutorialState.SHOWING &&
            (Input.GetAxis("Fire1") == 1) && !touching)
        {
            touching = true;
        }
        else if (GameStateManager.instance.getTutorialState() == TutorialState.SHOWING &&
                 (Input.GetAxis("Fire1") != 1) && touching)
        {
            touching = false;
            GetNextTutorialStep();
            if (GameStateManager.instance.getTutorialState() == TutorialState.FINISHED)
            {
                tutorialParent.gameObject.SetActive(false);
            }
        }
    
        // The back key pauses only while the end-of-game panel is hidden.
        if (endGame.gameObject.activeSelf == false)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    this.OnPause();
                }
            }
        }
    }

    public void OnPause()
    {
        // Ignored when a pause dialog is already open or the level has ended.
        if (!pauseShown && !endGame.gameObject.activeSelf)
        {
            var levelInfo = "<color=#cb6317ff>Level: " + LevelManager.instance.getCurrentLevel().number + "</color>\n";
            string message =  levelInfo + LevelManager.instance.getCurrentLevelMessage();
            pauseShown = true;
            GameObject canvas = GameObject.Find("Canvas");
            // All three labels are empty strings. The first button goes to the main menu, the
            // second logs a Fail event with score 0 and restarts the level, and any other response
            // just clears pauseShown.
            canvas.GetComponent<UIElementController>()
                .showThreeButtonDialog(message, String.Empty, String.Empty, String.Empty,
                    delegate(DialogManager response)
                    {
                        pauseShown = false;
                        if (response.firstBtn)
                        {
                            SceneManager.LoadScene("main_menu");
                        }
                        else if (response.secondBtn)
                        {
                            Level level = LevelManager.instance.getCurrentLevel();
                            // Log level quit status
                            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail, level.dots_difficulty.ToString(), level.number.ToString(), 0);
                            GameObject.Find("gameScript").GetComponent<gameScript>().Restart();
                            SceneManager.LoadScene("play_court");
                        }
                    }
                );
            showInterstitialAdCounter += 1;
            // Example: with kAdFreePauseCount at 3, the third pause shows an interstitial and
            // resets the counter to 0. It also clears alternateInterstitialShowAd, which adEvent
            // reads to decide whether its next turn shows an ad.
            if (showInterstitialAdCounter % AppSettings.kAdFreePauseCount == 0)
            {
                showInterstitialAdCounter = 0;
                GameStateManager.instance.alternateInterstitialShowAd = false;
                AdvertisementManager.instance.showInterstitial();
            }
        }
    }

    /// <summary>
    /// Unity calls this with false when the app regains focus, so coming back to the game opens the
    /// pause dialog.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            this.OnPause();
        }
    }

    public void ShowEndGame(int score, int topScore, bool isNewTopScore)
    {
        // The panel is activated and the HUD hidden before the star coroutine starts.
        endGame.gameObject.SetActive(true);
        hud.gameObject.SetActive(false);
        // The coroutine is started on this component, not on the panel, so it stops if this object
        // is disabled or destroyed.
        StartCoroutine(endGame.GetComponent<EndGameController>().ResetEndGame(score, topScore, isNewTopScore));
        GameObject canvas = GameObject.Find("Canvas");
        // Every level end counts one rating event and one ad event; either may open a popup over
        // the end panel.
        canvas.GetComponent<UIElementController>().ratingEvent();
        canvas.GetComponent<UIElementController>().adEvent();
    }

    private void GetNextTutorialStep()
    {
        // Trace: the first release moves to 2, hiding the hand and changing the text. The second
        // moves to 3. The third reaches default, which sets FINISHED and clears the text, and
        // Update then hides the tutorial.
        stepNumber += 1;
        switch (stepNumber)
        {
            case 2:
                tutorialHand.gameObject.SetActive(false);
                tutorialText.text = "Earn 3 Shiny things for finishing a level with 3 stars";
                break;
            case 3:
                tutorialText.text = "Spend the shiny things on reviving your lives";
                break;
            default:
                GameStateManager.instance.setTutorialState(TutorialState.FINISHED);
                tutorialText.text = String.Empty;
                break;
        }
    }
    private void Start()
    {
        endGame.gameObject.SetActive(false);
        Level level = LevelManager.instance.getCurrentLevel();
        GameObject background;
        // Backgrounds are indexed in reverse of difficulty: EASY uses 2, MEDIUM 1 and HARD 0; any
        // other difficulty picks one at random.
        if (level.dots_difficulty == DotsDifficulty.EASY)
        {
            background = Instantiate(backgrounds[2]);
        }
        else if (level.dots_difficulty == DotsDifficulty.MEDIUM)
        {
            background = Instantiate(backgrounds[1]);
        }
        else if (level.dots_difficulty == DotsDifficulty.HARD)
        {
            background = Instantiate(backgrounds[0]);
        }
        else
        {
            Random random = new Random();
            // Next(0,100) returns 0 to 99, and %3 maps that to 0, 1 or 2, so backgrounds needs at
            // least three entries.
            int index = random.Next(0,100)%3;
            background = Instantiate(backgrounds[index]);
        }

        hud.gameObject.SetActive(true);
        hud.GetComponent<showScore>().AchievementDone();
        // The tutorial starts only on level 1 and only from NOT_SHOWING, so a tutorial already
        // shown or finished does not restart.
        if (GameStateManager.instance.getTutorialState() == TutorialState.NOT_SHOWING && level.number == 1)
        {
            GameStateManager.instance.setTutorialState(TutorialState.SHOWING);
            tutorialParent.gameObject.SetActive(true);
        }
        //Log level start status
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart, level.dots_difficulty.ToString(), level.number.ToString(), 0);
    }

    public void showTutorialBlurb()
    {
        // Shows the small tutorial, triggers its popIn animation and hides the HUD's achievement
        // display.
        tutorialTiny.SetActive(true);
        tutorialTiny.GetComponent<Animator>().SetTrigger("popIn");
        hud.GetComponent<showScore>().HideAchievement();
    }
}
