/*
 * Drives the in-game HUD. Set receives the current counts and rewrites the shots, score, best,
 * baskets and clean-shot labels, reading limits and targets from LevelManager.instance's current
 * level on each call. AchievementDone starts a coroutine that shows the level number and message,
 * fades the text in, holds it, then starts fading it out and hides it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class showScore : MonoBehaviour
{
    public Text ballTxt, scoreTxt, highScoreTxt, cleanScoreTxt, achievementMsg, basketsTxt;
    public GameObject timer; public Text timerText;
    /// <summary>
    /// These hold the values last passed to Set; only baskets is read back, to detect a change.
    /// </summary>
    private int lives, ball, score, record, baskets;

    // Use this for initialization
    void Start()
    {
        Debug.Log("Show Score START!");
        lives = ball = score = record = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Set(int lives, int baskets, int ball, int score, int record, int clean_shots, int combo)
    {
        this.lives = lives;
        this.ball = ball;
        this.score = score;
        this.record = record;

        string ball_text = "Shots:" + ball;
        // The denominator appears only when the level's limit differs from the default maximum;
        // for example, ball 5 with limit 20 gives "Shots:5/20".
        if (LevelManager.instance.getCurrentLevel().limit != CONSTANTS.DEFAULT_SHOTS_LIMIT_MAX)
        {
            ball_text += "/" + LevelManager.instance.getCurrentLevel().limit;
        }
        ballTxt.text = ball_text;

        scoreTxt.text = "Score:" + score;
        highScoreTxt.text = "Best:" + record;
        // The text and animation update only when the count changes. Because baskets starts at 0,
        // a first call with 0 baskets leaves the label untouched.
        if (this.baskets != baskets)
        {
            this.baskets = baskets;
            // The "00" format pads to two digits, so 7 shows as "07".
            basketsTxt.text = baskets.ToString("00");
            basketsTxt.GetComponent<Animator>().SetTrigger("startAnim");
        }

        string clean_text = "Clean:" + clean_shots;

        if (LevelManager.instance.getCurrentLevel().clean_baskets_target != CONSTANTS.DEFAULT_CLEAN_BASKETS_TARGET)
        {
            clean_text += "/" + LevelManager.instance.getCurrentLevel().clean_baskets_target;
        }

        // The label turns red once clean shots reach the target on any of the four exactly-clean
        // level types; otherwise it is white.
        if (clean_shots >= LevelManager.instance.getCurrentLevel().clean_baskets_target &&
            (LevelManager.instance.getCurrentLevel().type == LevelType.SCORE_WITH_EXACTLY_CLEAN ||
            LevelManager.instance.getCurrentLevel().type == LevelType.BASKETS_IN_ROW_WITH_EXACTLY_CLEAN ||
            LevelManager.instance.getCurrentLevel().type == LevelType.BASKETS_WITH_EXACTLY_CLEAN ||
            LevelManager.instance.getCurrentLevel().type == LevelType.BASKETS_WITH_EXACTLY_CLEAN_IN_LIMITED_SHOTS))
        {
            cleanScoreTxt.color = Color.red;
        }
        else
        {
            cleanScoreTxt.color = Color.white;
        }
        cleanScoreTxt.text = clean_text;
    }

    public void AchievementDone()
    {
        StartCoroutine(achievementMsgHandler());
    }

    public void HideAchievement()
    {
        achievementMsg.gameObject.SetActive(false);
    }

    public IEnumerator achievementMsgHandler()
    {
        achievementMsg.text = "<color=#ffffffff>Level: " + LevelManager.instance.getCurrentLevel().number + "</color>" + "\n" + LevelManager.instance.getCurrentLevelMessage();
        achievementMsg.gameObject.SetActive(true);

        // Snapping alpha to 0 first makes the one-second fade-in start from fully transparent.
        achievementMsg.CrossFadeAlpha(0f, 0f, false);
        achievementMsg.CrossFadeAlpha(1f, 1f, false);
        
        yield return new WaitForSeconds(4.0f);
        
        achievementMsg.CrossFadeAlpha(0f, 4f, false);
        
        // The object is hidden two seconds into the four-second fade-out, about six seconds after
        // the message appears.
        yield return new WaitForSeconds(2.0f);
        
        achievementMsg.gameObject.SetActive(false);
    }

    static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 resizeRatio = new Vector2((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
    }
}
