/*
 * Fills the end-of-level panel from the score and best score it is given, then branches on whether
 * the current level's done field equals CONSTANTS.LEVEL_COMPLETED. The cleared branch plays
 * cheers, reports a Complete progression event and lights the earned stars one at a time; the
 * failed branch plays boos and reports a Fail event. GamePlayController.ShowEndGame activates this
 * panel and starts ResetEndGame as a coroutine. The button handlers leave the panel by loading
 * another scene, and OnNext moves to the next level first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndGameController : MonoBehaviour
{
    public Text levelStatus;
    public Text levelMessage;
    public Text score;
    public Text highScore;
    public GameObject playButton;
    public GameObject replayButton;
    public GameObject[] stars;
    public Text totalCurrencyTxt;

    /// <summary>
    /// This is an iterator, so none of its body runs until it is started as a coroutine.
    /// </summary>
    public IEnumerator ResetEndGame(int score_, int topScore_, bool isNewTopScore_)
    {
        GameStateManager.instance.setIsGameEndShown(true);
        Level level = LevelManager.instance.getCurrentLevel();
        levelMessage.text = LevelManager.instance.getCurrentLevelMessage();
        score.text = "SCORE: " + score_;
        highScore.text = "BEST: " + topScore_;
        if (level.done == CONSTANTS.LEVEL_COMPLETED)
        {
            levelStatus.text = "Level " + level.number + "! Cleared!";
            DarkTonic.MasterAudio.MasterAudio.PlaySound("crowd_cheers");
            showReplay(true);
            showNext(true);
            // Log level complete status
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, level.dots_difficulty.ToString(), level.number.ToString(), score_);
            // The stars array needs at least as many entries as this count, or the loop below
            // indexes past its end.
            int stars_earned = LevelManager.instance.getStarsEarnedForPoints(score_);
            for (var i = 0; i < stars_earned; i++)
            {
                stars[i].GetComponent<ItemStateController>().toggleState();
                // Example: with 3 stars earned, stars 0, 1 and 2 toggle with a 0.5 s wait after
                // each, so the loop finishes 1.5 s after it starts.
                yield return new WaitForSeconds(0.5f);
            }
        }
        else
        {
            levelStatus.text = "OOPS! YOU FAILED!";
            DarkTonic.MasterAudio.MasterAudio.PlaySound("crowd_boos");
            showReplay(true);
            // After a failure, Next is shown only when getCurrentLevelCompletionStatus returns
            // true, so the player can move on from a failed attempt at a level that counts as
            // completed.
            showNext((LevelManager.instance.getCurrentLevelCompletionStatus()));
            // Log level fail status
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail, level.dots_difficulty.ToString(), level.number.ToString(), score_);
        }
    }

    private void showNext(bool show)
    {
        playButton.SetActive(show);
    }

    private void showReplay(bool show)
    {
        replayButton.SetActive(show);
    }

    public void OnHome()
    {
        SceneManager.LoadScene("main_menu");
    }

    public void OnNext()
    {
        // The bool from bumpCurrentLevel picks the route: false reloads play_court for the bumped
        // level, and true sends the player to the main menu.
        bool gameSuccessComplete = LevelManager.instance.bumpCurrentLevel();
        if (gameSuccessComplete == false)
        {
            // Restart runs before the scene load, and GameObject.Find needs an active object named
            // gameScript or GetComponent is called on null.
            GameObject.Find("gameScript").GetComponent<gameScript>().Restart();
            SceneManager.LoadScene("play_court");
        }
        else
        {
            this.OnHome();
        }
    }

    public void OnReplay()
    {
        GameObject.Find("gameScript").GetComponent<gameScript>().Restart();
        SceneManager.LoadScene("play_court");
    }
    /// <summary>
    /// Only writes to the log and changes no game state.
    /// </summary>
    public void OnSkipLevel()
    {
        Debug.Log("Skipping a level!");
    }

    public void Start()
    {
        // The currency total is read once here and is not refreshed while the panel stays open.
        totalCurrencyTxt.text = GameStateManager.instance.getShinyThingsCount().ToString();
    }
}
