/*
 * Draws one button on the level-select screen from its levelNumber and the selected pack's highest
 * unlocked level number. That level is highlighted yellow, higher numbers show a lock icon with
 * their stars hidden, and unlocked levels light their earned stars. A click on an unlocked level
 * restarts the game state, sets the current level and loads the play scene.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = System.Random;

/// <summary>
/// Controls click events and behaviour of each level item 
/// </summary>
public class LevelItemController : MonoBehaviour
{
    public int levelNumber;
    public GameObject[] stars;
    public GameObject lockIcon;
    public Text levelText;

    private void Start()
    {
        levelText.text = levelNumber.ToString();
        Level level = LevelManager.instance.getLevelForNumber(levelNumber);
        if (levelNumber == LevelManager.instance.getMaxUnlockedLevelNumberInSelectedPack())
        {
            levelText.color = Color.yellow;
        }
        // Every number above the highest unlocked one is locked, so both the yellow highlight and
        // the lock depend on the pack PackController selected on enable.
        if (levelNumber > LevelManager.instance.getMaxUnlockedLevelNumberInSelectedPack())
        {
            levelText.gameObject.SetActive(false);
            lockIcon.gameObject.SetActive(true);
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].gameObject.SetActive(false);
            }
        }
        else
        {
            // stars needs at least stars_earned entries; each toggled item shows one earned star.
            for (int i = 0; i < level.stars_earned; i++)
            {
                stars[i].GetComponent<ItemStateController>().toggleState();
            }
        }
    }

    public void onClick()
    {
        // Uses the same check as Start, so clicks on a locked level do nothing.
        if (levelNumber <= LevelManager.instance.getMaxUnlockedLevelNumberInSelectedPack())
        {
            // Restart runs before the level number is set and the scene is loaded.
            GameObject.Find("gameScript").GetComponent<gameScript>().Restart();
            LevelManager.instance.setCurrentLevelNumber(levelNumber);
            SceneManager.LoadScene("play_court");
        }
    }
}
