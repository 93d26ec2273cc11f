/*
 * Keeps the game's fixed table of levels in memory and saves each level's progress in PlayerPrefs:
 * best score, completion, stars and the highest unlocked level. Every key is built from the pack
 * number and the level number. After each shot, `check` decides whether the current level's
 * challenge has been passed or failed. One instance survives scene loads: `Awake` and the lazy
 * `instance` getter both keep it alive and load the goal message templates. `loadLevels` must run
 * before any lookup, because only it builds `levels` and `packMinLevel`. Callers then choose a
 * pack and a level with the two setters, and the scoring, advancing and message methods all act on
 * the level that pair locates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A MonoBehaviour, so Unity calls Awake on it and its GameObject can be kept across scene loads.
/// </summary>
public class LevelManager : MonoBehaviour
{
    #region Members

    /// <summary>
    /// Every level of every pack, in the order `loadLevels` adds them: sorted by pack, with numbers
    /// running on across packs (pack 2 starts at 19). `getMaxLevelNumberInPack()` stops scanning at
    /// the first higher pack, so it relies on this order.
    /// </summary>
    private List<Level> levels;
    /// <summary>
    /// First level number of each pack, indexed by pack minus one. The table gives 1, 19, 37 and
    /// 55. It is the default unlock point when no "_maxlevel" key is saved.
    /// </summary>
    private List<int> packMinLevel;
    /// <summary>
    /// Counts clean shots reported to `check` across all plays. Only `resetEverything` zeroes it,
    /// and nothing here saves it to PlayerPrefs.
    /// </summary>
    private int lifetimeCleanShotsTotal;
    /// <summary>
    /// Together with `currentLevelNumber`, locates the current level through
    /// `getIndexForLevelNumber`. `loadLevels` sets it to 1.
    /// </summary>
    private int selectedPackNumber;
    /// <summary>
    /// A global level number such as 19, not a position within the pack. It stays 0 until
    /// `setCurrentLevelNumber` or `bumpCurrentLevel` changes it.
    /// </summary>
    private int currentLevelNumber;
    /// <summary>
    /// Format templates keyed by level type. Their {0}, {1} and {2} slots are filled by
    /// `getCurrentLevelMessage` with the targets and try limit of the current level.
    /// </summary>
    public Dictionary<LevelType, string> messages;

    #endregion

    #region Constructor

    /// <summary>
    /// The calls in `loadLevels` pass every argument by position. Arguments after the star targets
    /// use this order: lives, time, try limit, baskets, clean baskets, score, shots, dot
    /// difficulty. Types with no try limit keep the default limit of 50000.
    /// </summary>
    public static Level levelFactory(int _reward, float _x1, float _x2, float _y1, float _y2, LevelType _type, int _pack, int _number, int _star1_target, int _star2_target, int _star3_target, int _lives = 3, int _time_target = -1, int _limit = 50000, int _baskets_target = 0, int _clean_baskets_target = 0, int _score_target = 0, int _shots_target = 0, DotsDifficulty _dots_difficulty = DotsDifficulty.EASY)
    {
        return new Level
        {
            reward = _reward,
            x1 = _x1,
            x2 = _x2,
            y1 = _y1,
            y2 = _y2,
            pack = _pack,
            number = _number,
            limit = _limit,
            lives = _lives,
            type = _type,
            dots_difficulty = _dots_difficulty,
            star1_target = _star1_target,
            star2_target = _star2_target,
            star3_target = _star3_target,
            score_target = _score_target,
            baskets_target = _baskets_target,
            time_target = _time_target,
            shots_target = _shots_target,
            clean_baskets_target = _clean_baskets_target
        };
    }

    #endregion

    #region Singleton

    /// <summary>
    /// Shared by `Awake` and the `instance` getter. Whichever sets it first decides which object
    /// survives.
    /// </summary>
    private static LevelManager _instance;
    public static LevelManager instance
    {
        get
        {
            // Covers access before any Awake has run. `FindObjectOfType` needs a LevelManager in a
            // loaded scene; if none exists, `_instance.gameObject` throws on the next line.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<LevelManager>();
                DontDestroyOnLoad(_instance.gameObject);
                // Messages are loaded here as well as in Awake, so the templates exist whichever
                // path creates the instance. Awake then sees `_instance == this` and does not load
                // them again.
                _instance.loadMessages();
            }
            return _instance;
        }
    }

    #endregion


    void Awake()
    {

        // The first LevelManager to wake becomes the shared instance and is kept across scene
        // loads.
        if (_instance == null)
        {

            _instance = this;
            DontDestroyOnLoad(this);
            loadMessages();
        }
        else
        {
            // A duplicate, for example one placed in a scene that is loaded again, destroys its
            // whole GameObject, so only one copy holds the level data.
            if (this != _instance)
            {

                Destroy(this.gameObject);
            }
        }
    }

    /**
    * Instance Public Methods
    */

    public void loadMessages()
    {
        // A new dictionary is built on every call, so a second call replaces the templates instead
        // of throwing on a duplicate key from Add. Each template has as many slots as the matching
        // case in `getCurrentLevelMessage` fills. Level 15, for example, renders as "Score 10
        // baskets in 12 tries".
        messages = new Dictionary<LevelType, string>();
        messages.Add(LevelType.BASKETS, "Score {0} baskets");
        messages.Add(LevelType.BASKETS_IN_ROW, "Score {0} baskets in a row");
        messages.Add(LevelType.BASKETS_IN_LIMITED_SHOTS, "Score {0} baskets in {1} tries");
        messages.Add(LevelType.BASKETS_WITH_CLEAN_SHOTS, "Score {0} baskets with at least {1} clean shots");
        messages.Add(LevelType.BASKETS_IN_ROW_IN_LIMITED_SHOTS, "Score {0} baskets in a row in {1} tries");
        messages.Add(LevelType.BASKETS_IN_ROW_WITH_EXACTLY_CLEAN, "Score {0} baskets in a row with {1} clean shots");
        messages.Add(LevelType.BASKETS_WITH_CLEAN_SHOTS_IN_LIMITED_SHOTS, "Score {0} baskets with at least {1} clean shots in {2} tries");
        messages.Add(LevelType.BASKETS_WITH_EXACTLY_CLEAN, "Score {0} baskets with exactly {1} clean shots");
        messages.Add(LevelType.BASKETS_WITH_EXACTLY_CLEAN_IN_LIMITED_SHOTS, "Score {0} baskets with exactly {1} clean shots in {2} tries");
        messages.Add(LevelType.CLEAN_SHOTS, "Score {0} clean shots");
        messages.Add(LevelType.CLEAN_IN_LIMITED_SHOTS, "Score {0} clean shots in {1} tries");
        messages.Add(LevelType.SCORE, "Get {0} points");
        messages.Add(LevelType.SCORE_WITH_AT_LEAST_CLEAN, "Get {0} or more points with {1} or more clean shots");
        messages.Add(LevelType.SCORE_WITH_EXACTLY_CLEAN, "Get {0} or more points with exactly {1} clean shots");
        messages.Add(LevelType.SCORE_IN_LIMITED_SHOTS, "Get {0} points in less than {1} shots");
        messages.Add(LevelType.BALLS, "Take {0} shots before your lives run out");
    }


    public void loadLevels()
    {
        // Rebuilds the table from scratch, discarding any progress held in memory, and then
        // reloads that progress from PlayerPrefs in the loop below.
        levels = new List<Level>();

        /*========================================================================*/
        // PACK 1
        /*========================================================================*/
        levels.Add(levelFactory(3, -6.0f, 0f, 0f, 3.0f, LevelType.BASKETS, 1, 1, 2000, 3500, 5000, 3, -1, 50000, 5, 0, 0, 0, DotsDifficulty.EASY)); //tower 1
        // Arguments are positional, in `levelFactory` order. Level 8, below, passes 10 as the try
        // limit and 1200 as the score target, so its message reads "Get 1200 points in less than
        // 10 shots". The four coordinate floats are stored on the Level unchanged and are not read
        // in this file.
        levels.Add(levelFactory(3, -3f, 3f, 0f, 3.0f, LevelType.SCORE, 1, 2, 2150, 3650, 5150, 3, -1, 50000, 0, 0, 650, 0, DotsDifficulty.EASY)); //tower 1
        levels.Add(levelFactory(3, -2f, 4.0f, 0f, 3.0f, LevelType.CLEAN_SHOTS, 1, 3, 2000, 3500, 5000, 3, -1, 50000, 0, 4, 0, 0, DotsDifficulty.EASY)); //tower 1
        levels.Add(levelFactory(3, 0f, 6.0f, 0f, 3.0f, LevelType.SCORE_WITH_AT_LEAST_CLEAN, 1, 4, 2300, 3800, 5300, 3, -1, 50000, 0, 3, 800, 0, DotsDifficulty.EASY)); //tower 1
        levels.Add(levelFactory(3, -6.0f, 0f, -2.0f, 0f, LevelType.SCORE_WITH_EXACTLY_CLEAN, 1, 5, 2500, 4000, 5500, 3, -1, 50000, 0, 6, 1000, 0, DotsDifficulty.EASY)); //tower 1
        levels.Add(levelFactory(3, -3f, 3f, -2f, 0f, LevelType.BALLS, 1, 6, 3000, 4500, 6000, 3, -1, 50000, 0, 0, 0, 15, DotsDifficulty.EASY)); //tower 1
        levels.Add(levelFactory(3, -2f, 4f, -2.0f, 0f, LevelType.BASKETS_WITH_CLEAN_SHOTS, 1, 7, 2500, 4000, 5500, 3, -1, 50000, 9, 4, 0, 0, DotsDifficulty.EASY)); //tower 1
        levels.Add(levelFactory(3, 0f, 6f, -2f, 0f, LevelType.SCORE_IN_LIMITED_SHOTS, 1, 8, 2700, 4200, 5700, 3, -1, 10, 0, 0, 1200, 0, DotsDifficulty.EASY)); //tower 1
        levels.Add(levelFactory(3, -6f, 2f, 0f, 3f, LevelType.BASKETS_IN_ROW_IN_LIMITED_SHOTS, 1, 9, 2100, 3600, 5100, 3, -1, 10, 6, 0, 0, 0, DotsDifficulty.EASY)); //tower 1
        levels.Add(levelFactory(3, -4f, 4f, -1f, 2f, LevelType.BASKETS, 1, 10, 2700, 4200, 5700, 3, -1, 50000, 12, 0, 0, 0, DotsDifficulty.EASY)); //tower 1 
        levels.Add(levelFactory(3, -2f, 6f, -2f, 1f, LevelType.SCORE_WITH_AT_LEAST_CLEAN, 1, 11, 3100, 4600, 6100, 3, -1, 50000, 0, 5, 1600, 0, DotsDifficulty.EASY)); //tower 1
        levels.Add(levelFactory(3, -4.0f, 4.0f, 0f, 3.0f, LevelType.CLEAN_IN_LIMITED_SHOTS, 1, 12, 2125, 3625, 5125, 3, -1, 10, 0, 5, 0, 0, DotsDifficulty.EASY)); //tower 1
        levels.Add(levelFactory(3, -2f, 6f, -1.0f, 2f, LevelType.SCORE, 1, 13, 3300, 4800, 6300, 3, -1, 50000, 0, 0, 1800, 0, DotsDifficulty.EASY)); //tower 1
        //L14// 8 baskets consecutively
        levels.Add(levelFactory(3, -6.0f, 2f, -2.0f, 1f, LevelType.BASKETS_IN_ROW, 1, 14, 2300, 3800, 5300, 3, -1, 50000, 8, 0, 0, 0, DotsDifficulty.EASY)); //tower 1
        //L15// 10 baskets in 12 tries
        levels.Add(levelFactory(3, -6.0f, 6f, -2f, 3f, LevelType.BASKETS_IN_LIMITED_SHOTS, 1, 15, 2500, 4000, 5500, 3, -1, 12, 10, 0, 0, 0, DotsDifficulty.EASY));
        levels.Add(levelFactory(3, -6f, 6f, -2.0f, 3f, LevelType.BASKETS_WITH_CLEAN_SHOTS, 1, 16, 2850, 4350, 5850, 3, -1, 50000, 12, 6, 0, 0, DotsDifficulty.EASY)); //tower 1
        //L17// 7 baskets in a row in 15 tries
        levels.Add(levelFactory(3, -6.0f, 6f, -2f, 3f, LevelType.BASKETS_IN_ROW_IN_LIMITED_SHOTS, 1, 17, 2200, 3700, 5200, 3, -1, 15, 7, 0, 0, 0, DotsDifficulty.EASY));
        levels.Add(levelFactory(3, -6.0f, 6f, -2.0f, 3f, LevelType.SCORE_WITH_EXACTLY_CLEAN, 1, 18, 3700, 5200, 6700, 3, -1, 50000, 0, 7, 2200, 0, DotsDifficulty.EASY)); //tower 1

        /*========================================================================*/
        // PACK 2
        /*========================================================================*/

        levels.Add(levelFactory(3, -6.0f, 0f, 0f, 3.0f, LevelType.CLEAN_SHOTS, 2, 19, 3000, 4500, 6000, 3, -1, 50000, 0, 12, 0, 0, DotsDifficulty.MEDIUM)); //tower 2
        levels.Add(levelFactory(3, -3.0F, 3f, 0f, 3.0f, LevelType.BASKETS_IN_LIMITED_SHOTS, 2, 20, 2700, 4200, 5700, 3, -1, 14, 12, 0, 0, 0, DotsDifficulty.MEDIUM)); //tower 2
        levels.Add(levelFactory(3, -2.0f, 4f, 0f, 3.0f, LevelType.SCORE_WITH_EXACTLY_CLEAN, 2, 21, 3500, 5000, 6500, 3, -1, 50000, 0, 6, 2000, 0, DotsDifficulty.MEDIUM)); //tower 2
        //L22// 10 baskets consecutively
        levels.Add(levelFactory(3, 0f, 6f, 0f, 3.0f, LevelType.BASKETS_IN_ROW, 2, 22, 2500, 4000, 5500, 3, -1, 50000, 10, 0, 0, 0, DotsDifficulty.MEDIUM)); //tower 2
        levels.Add(levelFactory(3, -6.0f, 0f, -2.0f, 0f, LevelType.SCORE_IN_LIMITED_SHOTS, 2, 23, 4300, 5800, 7300, 3, -1, 16, 0, 0, 2800, 0, DotsDifficulty.MEDIUM)); //tower 2
        //L24// 8 baskets in a row in 20 tries
        levels.Add(levelFactory(3, -3.0f, 3f, -2f, 0f, LevelType.BASKETS_IN_ROW_IN_LIMITED_SHOTS, 2, 24, 2300, 3800, 5300, 3, -1, 20, 8, 0, 0, 0, DotsDifficulty.MEDIUM)); //tower 2
        levels.Add(levelFactory(3, -2.0f, 4f, -2.0f, 0f, LevelType.SCORE, 2, 25, 4500, 6000, 7500, 3, -1, 50000, 0, 0, 3000, 0, DotsDifficulty.MEDIUM)); //tower 2
        levels.Add(levelFactory(3, 0f, 6f, -2.0f, 0f, LevelType.BASKETS_WITH_CLEAN_SHOTS, 2, 26, 2675, 4175, 5675, 3, -1, 50000, 10, 7, 0, 0, DotsDifficulty.MEDIUM)); //tower 2
        //L27// 8 clean shots in 15 tries
        levels.Add(levelFactory(3, -6.0f, 2f, 0f, 3.0f, LevelType.CLEAN_IN_LIMITED_SHOTS, 2, 27, 2500, 4000, 5500, 3, -1, 15, 0, 8, 0, 0, DotsDifficulty.MEDIUM)); //tower 2
        //L28// 2750 points, 8 clean shots (medium, moving dot)
        levels.Add(levelFactory(3, -4.0f, 4f, -1f, 2.0f, LevelType.SCORE_WITH_AT_LEAST_CLEAN, 2, 28, 4250, 5750, 7250, 3, -1, 50000, 0, 8, 2750, 0, DotsDifficulty.MEDIUM)); //tower 2
        levels.Add(levelFactory(3, -2.0f, 6f, -2.0f, 1f, LevelType.BALLS, 2, 29, 3500, 5000, 6500, 3, -1, 50000, 0, 0, 0, 20, DotsDifficulty.MEDIUM)); //tower 2
        levels.Add(levelFactory(3, -4.0f, 4.0f, 0f, 3f, LevelType.CLEAN_SHOTS, 2, 30, 3375, 4875, 6375, 3, -1, 50000, 0, 15, 0, 0, DotsDifficulty.MEDIUM)); //tower 2
        //L31// 15 baskets in 17 tries
        levels.Add(levelFactory(3, -2.0f, 6f, -1.0f, 2f, LevelType.BASKETS_IN_LIMITED_SHOTS, 2, 31, 3000, 4500, 6000, 3, -1, 17, 15, 0, 0, 0, DotsDifficulty.MEDIUM));
        levels.Add(levelFactory(3, -6.0f, 2f, -2.0f, 1f, LevelType.SCORE_WITH_EXACTLY_CLEAN, 2, 32, 4600, 6100, 7600, 3, -1, 50000, 0, 4, 3100, 0, DotsDifficulty.MEDIUM)); //tower 2
        levels.Add(levelFactory(3, -6.0f, 6f, -2f, 3f, LevelType.BASKETS_WITH_CLEAN_SHOTS, 2, 33, 3250, 4750, 6250, 3, -1, 50000, 15, 10, 0, 0, DotsDifficulty.MEDIUM));
        levels.Add(levelFactory(3, -6.0f, 6f, -2.0f, 3f, LevelType.BASKETS, 2, 34, 4000, 5500, 7000, 3, -1, 50000, 25, 0, 0, 0, DotsDifficulty.MEDIUM)); //tower 2
        levels.Add(levelFactory(3, -6.0f, 6f, -2f, 3f, LevelType.BASKETS_WITH_CLEAN_SHOTS_IN_LIMITED_SHOTS, 2, 35, 3750, 5250, 6750, 3, -1, 22, 20, 10, 0, 0, DotsDifficulty.MEDIUM));
        levels.Add(levelFactory(3, -6.0f, 6f, -2.0f, 3f, LevelType.SCORE_WITH_AT_LEAST_CLEAN, 2, 36, 5000, 6500, 8000, 3, -1, 50000, 0, 10, 3500, 0, DotsDifficulty.MEDIUM)); //tower 2



        /*========================================================================*/
        // PACK 3
        /*========================================================================*/

        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.CLEAN_IN_LIMITED_SHOTS, 3, 37, 2625, 4125, 5625, 3, -1, 18, 0, 9, 0, 0, DotsDifficulty.HARD)); //tower 3  L37
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_WITH_EXACTLY_CLEAN, 3, 38, 3100, 4600, 6100, 3, -1, 50000, 15, 4, 0, 0, DotsDifficulty.HARD)); //tower 3   L38
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.SCORE, 3, 39, 4500, 6000, 7500, 3, -1, 50000, 0, 0, 3000, 0, DotsDifficulty.HARD)); //tower 3   L39
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_IN_ROW, 3, 40, 2300, 3800, 5300, 3, -1, 50000, 8, 0, 0, 0, DotsDifficulty.HARD)); //tower 3       L40
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.SCORE_WITH_EXACTLY_CLEAN, 3, 41, 4500, 6000, 7500, 3, -1, 50000, 0, 7, 3000, 0, DotsDifficulty.HARD)); //tower 3  L41
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BALLS, 3, 42, 3500, 5000, 6500, 3, -1, 50000, 0, 0, 0, 20, DotsDifficulty.HARD)); //tower 3  L42
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS, 3, 43, 3500, 5000, 6500, 3, -1, 50000, 20, 0, 0, 0, DotsDifficulty.HARD)); //tower 3  L43
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_WITH_CLEAN_SHOTS_IN_LIMITED_SHOTS, 3, 44, 3275, 4775, 6275, 3, -1, 18, 16, 7, 0, 0, DotsDifficulty.HARD)); //tower 3  L44
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.SCORE_IN_LIMITED_SHOTS, 3, 45, 3700, 5200, 6700, 3, -1, 14, 0, 0, 2200, 0, DotsDifficulty.HARD)); //tower 3  L45
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_IN_ROW_IN_LIMITED_SHOTS, 3, 46, 2500, 4000, 5500, 3, -1, 30, 10, 0, 0, 0, DotsDifficulty.HARD)); //tower 3  L46
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_WITH_EXACTLY_CLEAN, 3, 47, 3150, 4650, 6150, 3, -1, 50000, 15, 6, 0, 0, DotsDifficulty.HARD)); //tower 3  L47
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.CLEAN_SHOTS, 3, 48, 3000, 4500, 6000, 3, -1, 50000, 0, 12, 0, 0, DotsDifficulty.HARD)); //tower 3  L48
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.SCORE_WITH_AT_LEAST_CLEAN, 3, 49, 4100, 5600, 7100, 3, -1, 50000, 0, 7, 2600, 0, DotsDifficulty.HARD)); //tower 3  L49
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_WITH_EXACTLY_CLEAN_IN_LIMITED_SHOTS, 3, 50, 2650, 4150, 5650, 3, -1, 12, 10, 6, 0, 0, DotsDifficulty.HARD)); //tower 3  L50
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_IN_LIMITED_SHOTS, 3, 51, 2800, 4300, 5800, 3, -1, 15, 13, 0, 0, 0, DotsDifficulty.HARD)); //tower 3  L51
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_WITH_CLEAN_SHOTS, 3, 52, 3200, 4700, 6200, 3, -1, 50000, 15, 8, 0, 0, DotsDifficulty.HARD)); //tower 3  L52
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS, 3, 53, 4000, 5500, 7000, 3, -1, 50000, 25, 0, 0, 0, DotsDifficulty.HARD)); //tower 3  L53
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.SCORE_WITH_EXACTLY_CLEAN, 3, 54, 4700, 6200, 7700, 3, -1, 50000, 0, 9, 3200, 0, DotsDifficulty.HARD)); //tower 3  L54

        /*========================================================================*/
        // PACK 4
        /*========================================================================*/

        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS, 4, 55, 3500, 5000, 6500, 3, -1, 50000, 20, 0, 0, 0, DotsDifficulty.INSANE)); //tower 4   L55
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.SCORE_IN_LIMITED_SHOTS, 4, 56, 4200, 5700, 7200, 3, -1, 15, 0, 0, 2700, 0, DotsDifficulty.INSANE)); //tower 4   L56
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_WITH_EXACTLY_CLEAN, 4, 57, 3250, 4750, 6250, 3, -1, 50000, 15, 10, 0, 0, DotsDifficulty.INSANE)); //tower 4  L57
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.CLEAN_SHOTS, 4, 58, 3375, 4875, 6375, 3, -1, 50000, 0, 15, 0, 0, DotsDifficulty.INSANE)); //L58
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.SCORE_WITH_AT_LEAST_CLEAN, 4, 59, 4500, 6000, 7500, 3, -1, 50000, 0, 10, 3000, 0, DotsDifficulty.INSANE)); //L59
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_WITH_CLEAN_SHOTS_IN_LIMITED_SHOTS, 4, 60, 3225, 4725, 6225, 3, -1, 18, 16, 5, 0, 0, DotsDifficulty.INSANE)); //L60
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_IN_ROW_IN_LIMITED_SHOTS, 4, 61, 2400, 3900, 5400, 3, -1, 25, 9, 0, 0, 0, DotsDifficulty.INSANE)); //L61
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_WITH_EXACTLY_CLEAN_IN_LIMITED_SHOTS, 4, 62, 2950, 4450, 5950, 3, -1, 15, 13, 6, 0, 0, DotsDifficulty.INSANE));
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.SCORE_WITH_EXACTLY_CLEAN, 4, 63, 4000, 5500, 7000, 3, -1, 50000, 0, 7, 2500, 0, DotsDifficulty.INSANE)); //tower 4   L63
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BALLS, 4, 64, 3500, 5000, 6500, 3, -1, 50000, 0, 0, 0, 20, DotsDifficulty.INSANE)); //tower 4   L64
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_IN_LIMITED_SHOTS, 4, 65, 3000, 4500, 6000, 3, -1, 17, 15, 0, 0, 0, DotsDifficulty.INSANE)); //tower 4  L65
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_IN_ROW, 4, 66, 2200, 3700, 5200, 3, -1, 50000, 7, 0, 0, 0, DotsDifficulty.INSANE)); //tower 4    L66
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.CLEAN_IN_LIMITED_SHOTS, 4, 67, 2750, 4250, 5750, 3, -1, 30, 0, 10, 0, 0, DotsDifficulty.INSANE));
        //L68
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.SCORE_WITH_AT_LEAST_CLEAN, 4, 68, 5000, 6500, 8000, 3, -1, 50000, 0, 9, 3500, 0, DotsDifficulty.INSANE)); //tower 4   L68
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.SCORE, 4, 69, 5500, 7000, 8500, 3, -1, 50000, 0, 0, 4000, 0, DotsDifficulty.INSANE)); //tower 4   L69
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS, 4, 70, 4000, 5500, 7000, 3, -1, 50000, 25, 0, 0, 0, DotsDifficulty.INSANE)); //tower 4   L70
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_WITH_CLEAN_SHOTS, 4, 71, 3550, 5050, 6550, 3, -1, 50000, 18, 10, 0, 0, DotsDifficulty.INSANE)); //tower 4 L71
        levels.Add(levelFactory(3, -6f, 6f, -2f, 3f, LevelType.BASKETS_WITH_EXACTLY_CLEAN, 4, 72, 3025, 4525, 6025, 3, -1, 50000, 15, 1, 0, 0, DotsDifficulty.INSANE)); //tower 4  L72

        // Built alongside the saved-progress load so the unlock defaults match the table just
        // created.
        packMinLevel = new List<int>();
        int packNum = 0;
        for (int i = 0; i < levels.Count; i++)
        {
            // Keys combine pack and level number: pack 2, level 19 reads "pack2_levelBest19". The
            // same strings are written by `setLevelInfo`, `check` and `setCurrentLevelTopScore`,
            // so any change to the format must be made everywhere.
            levels[i].top_score = PlayerPrefs.GetInt("pack" + levels[i].pack + "_levelBest" + levels[i].number, CONSTANTS.DEFAULT_TOP_SCORE);
            levels[i].done = PlayerPrefs.GetInt("pack" + levels[i].pack + "_levelDone" + levels[i].number, CONSTANTS.LEVEL_DEFAULT);
            levels[i].stars_earned = PlayerPrefs.GetInt("pack" + levels[i].pack + "_levelStars" + levels[i].number, CONSTANTS.LEVEL_DEFAULT);
            // Grants the reward for a level already saved at three stars whose
            // "_levelRewardGiven_" flag is missing. The flag is set first, so the reward is paid
            // once even across repeated loads. This requires GameStateManager.instance to be
            // available during loading.
            if (levels[i].stars_earned == 3 && !PlayerPrefs.HasKey("pack" + levels[i].pack + "_levelRewardGiven_" + levels[i].number))
            {
                PlayerPrefs.SetInt("pack" + levels[i].pack + "_levelRewardGiven_" + levels[i].number, 1);
                GameStateManager.instance.adjustShinyThingsCount(levels[i].reward);
            }
            // `packNum` starts at 0, so the first level always records pack 1. Each later change
            // of pack adds that pack's first level number, giving 1, 19, 37 and 55 for the table
            // above.
            if (packNum != levels[i].pack)
            {
                packNum = levels[i].pack;
                packMinLevel.Add(levels[i].number);
            }
        }
        // Resets the pack selection on every load. `currentLevelNumber` is left unchanged.
        selectedPackNumber = 1;
    }


    /// <summary>
    /// Pushes every in-memory level through `setLevelInfo`, which compares each value with the
    /// saved one. It does not call PlayerPrefs.Save itself.
    /// </summary>
    public void saveLevels()
    {
        for (int i = 0; i < levels.Count; i++)
        {
            setLevelInfo(i, levels[i].top_score, levels[i].done, levels[i].stars_earned);
        }
    }


    /// <summary>
    /// Clears each level's score, completion and stars held in this object, and the lifetime
    /// clean-shot tally. setLevelInfo only raises saved values, so the caller wipes PlayerPrefs.
    /// </summary>
    public void resetEverything()
    {
        // The in-memory values are reset directly, so star totals and completion checks against
        // memory read as fresh at once.
        for (int i = 0; i < levels.Count; i++)
        {
            levels[i].top_score = CONSTANTS.DEFAULT_TOP_SCORE;
            levels[i].done = CONSTANTS.LEVEL_DEFAULT;
            levels[i].stars_earned = CONSTANTS.DEFAULT_STARS_EARNED;
            setLevelInfo(i, CONSTANTS.DEFAULT_TOP_SCORE, CONSTANTS.LEVEL_DEFAULT, CONSTANTS.DEFAULT_STARS_EARNED);
        }
        // Only the in-memory tally is cleared; it has no saved key in this file.
        lifetimeCleanShotsTotal = 0;
    }

    //getLevels: returns a list of Level
    public List<Level> getLevels()
    {
        return levels;
    }

    //getTotalStarsEarned: gets the total number of stars a player has earned across all packs for this device
    public int getTotalStarsEarned()
    {
        // Sums the in-memory stars, which `loadLevels` fills and `getStarsEarnedForPoints` raises.
        // With 72 levels the total can reach 216.
        int totalStarsEarned = 0;

        for (int i = 0; i < levels.Count; i++)
        {
            totalStarsEarned += levels[i].stars_earned;
        }

        return totalStarsEarned;
    }

    /// <summary>
    /// Sums stars only for levels whose pack matches. A pack absent from the table gives 0.
    /// </summary>
    public int getTotalStarsEarnedInPack(int pack)
    {
        int totalStarsEarned = 0;

        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].pack == pack)
            {
                totalStarsEarned += levels[i].stars_earned;
            }
        }

        return totalStarsEarned;
    }

    /// <summary>
    /// Counts the levels whose pack matches, so pack 2 gives 18 here. The parameterless overload
    /// returns the highest level number instead, which for pack 2 is 36.
    /// </summary>
    public int getMaxLevelNumberInPack(int pack)
    {
        int levelCount = 0;
        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].pack == pack)
            {
                levelCount += 1;
            }
        }
        return levelCount;
    }

    //getStarsEarnedForPoints: how many stars have you earn so far
    public int getStarsEarnedForPoints(int score)
    {
        // Uses the current level's thresholds, checked from three stars down. For level 1 (2000,
        // 3500, 5000), a score of 4000 misses 5000, meets 3500 and earns 2 stars. A score below
        // 2000 earns 0.
        int starsEarned = 0;
        Level level = getCurrentLevel();
        Debug.Log("*** SCORE: " + score + " * 3 * " + level.star3_target + " * 2 * " + level.star2_target + " * 1 * " + level.star1_target);
        if (score >= level.star3_target)
        {
            starsEarned = 3;
            // Shares the reward flag with `loadLevels`, so a level's reward is paid at most once
            // whichever path reaches three stars first. Replays at three stars pay nothing.
            if (!PlayerPrefs.HasKey("pack" + selectedPackNumber + "_levelRewardGiven_" + level.number))
            {
                PlayerPrefs.SetInt("pack" + selectedPackNumber + "_levelRewardGiven_" + level.number, 1);
                GameStateManager.instance.adjustShinyThingsCount(level.reward);
            }
        }
        else if (score >= level.star2_target)
        {
            starsEarned = 2;
        }
        else if (score >= level.star1_target)
        {
            starsEarned = 1;
        }
        // Stars are only ever raised, and the new count is saved immediately. A worse replay still
        // returns its own lower count but leaves the stored stars unchanged.
        if (starsEarned > level.stars_earned)
        {
            level.stars_earned = starsEarned;
            PlayerPrefs.SetInt("pack" + selectedPackNumber + "_levelStars" + level.number, level.stars_earned);
            PlayerPrefs.Save();
        }

        return starsEarned;
    }

    //getCurrentLevel: grabs the level that's currently selected
    public Level getCurrentLevel()
    {
        // Requires a selected pack and current level that exist in the table. If no pair matches,
        // the lookup returns `levels.Count` and the indexing below throws an out-of-range
        // exception.
        int levelIndex = getIndexForLevelNumber(selectedPackNumber, currentLevelNumber);
        return levels[levelIndex];
    }


    public bool getCurrentLevelCompletionStatus()
    {
        int levelIndex = getIndexForLevelNumber(selectedPackNumber, currentLevelNumber);
        // Reads the saved completion flag instead of the in-memory `done`. A completion set by
        // `check` shows here only once `setLevelInfo` has written it, through `bumpCurrentLevel`
        // or `saveLevels`.
        int isDone = PlayerPrefs.GetInt("pack" + levels[levelIndex].pack + "_levelDone" + levels[levelIndex].number);
        return (isDone == CONSTANTS.LEVEL_COMPLETED);
    }


    public Level getLevelForNumber(int levelNumber)
    {
        Debug.Log("GETTING LEVEL: selectedPackNumber-" + selectedPackNumber + " levelNumber-" + levelNumber);
        // The number is looked up inside the selected pack, and level numbers are global. With
        // pack 2 selected, 19 finds that pack's first level, while 1 finds nothing and throws.
        int levelIndex = getIndexForLevelNumber(selectedPackNumber, levelNumber);
        Debug.Log("INDEX FOUND FOR LEVEL NUMBER: " + levelIndex);
        return levels[levelIndex];
    }

    //setLevelInfo: records the players success
    private void setLevelInfo(int levelIndex, int top_score, int done, int stars_earned)
    {
        // The saved best is only raised; GetInt with no default returns 0 when the key is missing.
        // Saving 900 over a stored 1200 leaves 1200.
        if (top_score > PlayerPrefs.GetInt("pack" + levels[levelIndex].pack + "_levelBest" + levels[levelIndex].number))
        {
            PlayerPrefs.SetInt("pack" + levels[levelIndex].pack + "_levelBest" + levels[levelIndex].number, top_score);
        }
        // Once the saved flag is LEVEL_COMPLETED it never changes. Otherwise a completed in-memory
        // state is written as is, and any other state, including a failure, is stored as 0.
        if (PlayerPrefs.GetInt("pack" + levels[levelIndex].pack + "_levelDone" + levels[levelIndex].number) != CONSTANTS.LEVEL_COMPLETED)
        {
            PlayerPrefs.SetInt("pack" + levels[levelIndex].pack + "_levelDone" + levels[levelIndex].number, done == (CONSTANTS.LEVEL_COMPLETED) ? done : 0);
        }
        // Saved stars are only raised, the same rule `getStarsEarnedForPoints` applies.
        if (stars_earned > PlayerPrefs.GetInt("pack" + levels[levelIndex].pack + "_levelStars" + levels[levelIndex].number))
        {
            PlayerPrefs.SetInt("pack" + levels[levelIndex].pack + "_levelStars" + levels[levelIndex].number, stars_earned);
        }
    }

    public int getMaxUnlockedLevelNumberInSelectedPack()
    {
        // If pack 2 has never saved "_maxlevel", the default is `packMinLevel[1]`, which is 19. A
        // pack number outside 1 to 4 indexes past the list and throws.
        return PlayerPrefs.GetInt("pack" + selectedPackNumber + "_maxlevel", packMinLevel[selectedPackNumber - 1]);
    }

    public int getMaxLevelNumberInPack()
    {

        // Returns the highest level number in the selected pack, for example 18 for pack 1 or 36
        // for pack 2. It returns 0 if the pack has no levels.
        int maxLevelNumber = 0;

        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].pack == selectedPackNumber && levels[i].number > maxLevelNumber)
            {
                maxLevelNumber = levels[i].number;
            }
            // Stops at the first level of a later pack. This is correct only because the table is
            // sorted by pack.
            if (levels[i].pack > selectedPackNumber)
            {
                break;
            }

        }

        return maxLevelNumber;
    }

    // setSelectedPackNumber: bumps the selected pack number
    public void setSelectedPackNumber(int packNumber)
    {
        // This does not reset `currentLevelNumber`, so callers set both before using the current
        // level.
        selectedPackNumber = packNumber;
    }

    // setCurrentLevelNumber: bumps the current level number
    public void setCurrentLevelNumber(int levelNumber)
    {
        currentLevelNumber = levelNumber;
    }

    //getIndexForLevelNumber: return the index of a levelNumber[pack,number]
    private int getIndexForLevelNumber(int packNumber, int levelNumber)
    {
        // Linear search over the whole table for the first level matching both pack and number.
        int levelIndex;

        for (levelIndex = 0; levelIndex < levels.Count; levelIndex++)
        {

            if (levels[levelIndex].pack == packNumber && levels[levelIndex].number == levelNumber)
            {
                break;
            }
        }

        // When nothing matches, the loop ends with `levelIndex` equal to `levels.Count`. Every
        // caller indexes `levels` with the result, so an unknown pair throws there.
        return levelIndex;
    }


    public bool bumpCurrentLevel()
    {
        bool isLastLevel = false;

        int levelIndex = getIndexForLevelNumber(selectedPackNumber, currentLevelNumber);
        // Saves the finished level's best, completion and stars before moving on, so progress from
        // `check` is stored even if the game stops after advancing.
        setLevelInfo(levelIndex, levels[levelIndex].top_score, levels[levelIndex].done, levels[levelIndex].stars_earned);

        // Level 17 in pack 1 advances to 18. At level 18 the pack's highest number is reached, the
        // number stays unchanged and the method reports the last level.
        if (currentLevelNumber < getMaxLevelNumberInPack())
        {
            currentLevelNumber = currentLevelNumber + 1;
        }
        else
        {
            isLastLevel = true;
        }
        return isLastLevel;

    }
    //setCurrentLevelTopScore: sets the new top score for the given level
    public void setCurrentLevelTopScore(int score)
    {
        // Writes the given score even when it is lower than the stored best, unlike `setLevelInfo`
        // and `check`. The value reaches disk on the next PlayerPrefs.Save.
        Level currLevel = getCurrentLevel();
        currLevel.top_score = score;
        PlayerPrefs.SetInt("pack" + selectedPackNumber + "_levelBest" + currLevel.number, currLevel.top_score);
    }

    //getNumberOfLevelsCompleted: returns the number of levels successfully completed
    public int getNumberOfLevelsCompleted()
    {

        // Counts completions from saved flags, not from in-memory `done`, so it agrees with
        // `getCurrentLevelCompletionStatus`.
        int numlevelscompleted = 0;

        for (int i = 0; i < levels.Count; i++)
        {
            if (PlayerPrefs.GetInt("pack" + levels[i].pack + "_levelDone" + levels[i].number) == CONSTANTS.LEVEL_COMPLETED)
            {
                numlevelscompleted += 1;
            }
        }
        return numlevelscompleted;
    }


    public bool check(int baskets, int basketsinrow, int balls_played, int score, int clean_shots, int trick_shots, bool is_clean)
    {

        // The helpers below return true once the level's outcome is decided. `done` on the Level
        // records whether that outcome was a completion or a failure.
        bool challenge_passed = false;

        if (is_clean)
        {
            // Counted before the level is checked, so every clean shot reported here adds to the
            // tally whatever the outcome.
            lifetimeCleanShotsTotal += 1;
        }

        Level currLevel = LevelManager.instance.getCurrentLevel();

        // Each type picks the counter it is judged on. "In row" types pass `basketsinrow` instead
        // of `baskets`. Types with no try limit pass `DEFAULT_SHOTS_LIMIT_MIN` in place of the
        // balls played. The score-with-clean types take no ball count at all.
        switch (currLevel.type)
        {

            case LevelType.BASKETS:
                challenge_passed = check_LevelType_BASKETS(currLevel, baskets, CONSTANTS.DEFAULT_SHOTS_LIMIT_MIN);
                break;
            case LevelType.BASKETS_IN_ROW:
                challenge_passed = check_LevelType_BASKETS(currLevel, basketsinrow, CONSTANTS.DEFAULT_SHOTS_LIMIT_MIN);
                break;
            case LevelType.BASKETS_IN_LIMITED_SHOTS:
                challenge_passed = check_LevelType_BASKETS(currLevel, baskets, balls_played);
                break;
            case LevelType.BASKETS_IN_ROW_IN_LIMITED_SHOTS:
                challenge_passed = check_LevelType_BASKETS(currLevel, basketsinrow, balls_played);
                break;
            case LevelType.BASKETS_WITH_CLEAN_SHOTS:
                challenge_passed = check_LevelType_BASKETS_WITH_CLEAN_SHOTS(currLevel, baskets, clean_shots, CONSTANTS.DEFAULT_SHOTS_LIMIT_MIN);
                break;
            case LevelType.BASKETS_IN_ROW_WITH_EXACTLY_CLEAN:
                challenge_passed = check_LevelType_BASKETS_WITH_EXACTLY_CLEAN_SHOTS(currLevel, basketsinrow, clean_shots, CONSTANTS.DEFAULT_SHOTS_LIMIT_MIN);
                break;
            case LevelType.BASKETS_WITH_CLEAN_SHOTS_IN_LIMITED_SHOTS:
                challenge_passed = check_LevelType_BASKETS_WITH_CLEAN_SHOTS(currLevel, baskets, clean_shots, balls_played);
                break;
            case LevelType.BASKETS_WITH_EXACTLY_CLEAN:
                challenge_passed = check_LevelType_BASKETS_WITH_EXACTLY_CLEAN_SHOTS(currLevel, baskets, clean_shots, CONSTANTS.DEFAULT_SHOTS_LIMIT_MIN);
                break;
            case LevelType.BASKETS_WITH_EXACTLY_CLEAN_IN_LIMITED_SHOTS:
                challenge_passed = check_LevelType_BASKETS_WITH_EXACTLY_CLEAN_SHOTS(currLevel, baskets, clean_shots, balls_played);
                break;
            case LevelType.CLEAN_SHOTS:
                challenge_passed = check_LevelType_CLEAN_SHOTS(currLevel, clean_shots, CONSTANTS.DEFAULT_SHOTS_LIMIT_MIN);
                break;
            case LevelType.CLEAN_IN_LIMITED_SHOTS:
                challenge_passed = check_LevelType_CLEAN_SHOTS(currLevel, clean_shots, balls_played);
                break;
            case LevelType.SCORE:
                challenge_passed = check_LevelType_SCORE(currLevel, score, CONSTANTS.DEFAULT_SHOTS_LIMIT_MIN);
                break;
            case LevelType.SCORE_WITH_AT_LEAST_CLEAN:
                challenge_passed = check_LevelType_SCORE_WITH_CLEAN(currLevel, score, clean_shots);
                break;
            case LevelType.SCORE_WITH_EXACTLY_CLEAN:
                challenge_passed = check_LevelType_SCORE_WITH_EXACTLY_CLEAN(currLevel, score, clean_shots);
                break;
            case LevelType.SCORE_IN_LIMITED_SHOTS:
                challenge_passed = check_LevelType_SCORE(currLevel, score, balls_played);
                break;
            case LevelType.BALLS:
                challenge_passed = check_LevelType_BALLS(currLevel, balls_played);
                break;
        }

        // The best score is raised here after every checked shot and written at once, whether or
        // not the level was passed.
        if (score > currLevel.top_score)
        {

            currLevel.top_score = score;
            PlayerPrefs.SetInt("pack" + selectedPackNumber + "_levelBest" + currLevel.number, currLevel.top_score);
        }

        // Advances the unlock point for any level whose `done` reads completed, including one
        // loaded as completed from an earlier session. For example, finishing level 5 while the
        // saved maximum is 5 writes 6. Replaying level 3 while the maximum is 6 writes nothing.
        if (currLevel.done == CONSTANTS.LEVEL_COMPLETED && (currentLevelNumber + 1) > getMaxUnlockedLevelNumberInSelectedPack())
        {
            Debug.Log("LEVEL IS DONE selectedPack: " + selectedPackNumber + " level: " + currentLevelNumber);
            PlayerPrefs.SetInt("pack" + selectedPackNumber + "_maxlevel", currentLevelNumber + 1);
        }

        // One Save call flushes the best score, the unlock point and anything the helpers wrote
        // since the last save.
        PlayerPrefs.Save();

        return challenge_passed;
    }


    /// <summary>
    /// Passes once the target count is reached within the try limit. It has no failure branch.
    /// Level 15 needs 10 baskets within 12 tries: 10 baskets after 11 balls completes it, while at
    /// 13 balls the limit test fails and false is returned.
    /// </summary>
    private bool check_LevelType_BASKETS(Level level, int baskets, int balls_played)
    {

        Debug.Log("check_LevelType_BASKETS : " + level.baskets_target + " <= " + baskets);
        if (level.baskets_target <= baskets && balls_played <= level.limit)
        {
            level.done = CONSTANTS.LEVEL_COMPLETED;
            return true;
        }
        return false;
    }

    private bool check_LevelType_BASKETS_WITH_CLEAN_SHOTS(Level level, int baskets, int clean_shots, int balls_played)
    {
        Debug.Log("check_LevelType_BASKETS_WITH_CLEAN_SHOTS : " + "BASKETS: " + level.baskets_target + " <= " + baskets + " ** CLEAN_SHOTS: " + level.clean_baskets_target + " <= " + clean_shots);
        // The pass test is checked first, so reaching both targets exactly on the last allowed try
        // still counts as a completion.
        if (baskets >= level.baskets_target && clean_shots >= level.clean_baskets_target && balls_played <= level.limit)
        {
            level.done = CONSTANTS.LEVEL_COMPLETED;
            return true;
        }
        else if (!(baskets >= level.baskets_target && clean_shots >= level.clean_baskets_target && balls_played >= level.limit))
        {
            // This fails the level when the balls played reach the limit without both targets met.
            // Level 35 needs 20 baskets and 10 clean shots in 22 tries: 19 baskets at ball 22 sets
            // failed.
            if (balls_played == level.limit)
            {
                level.done = CONSTANTS.LEVEL_FAILED;
                return true;
            }
        }
        return false;
    }
    private bool check_LevelType_BASKETS_WITH_EXACTLY_CLEAN_SHOTS(Level level, int baskets, int clean_shots, int balls_played)
    {
        Debug.Log("check_LevelType_BASKETS_WITH_EXACTLY_CLEAN_SHOTS : " + "BASKETS: " + level.baskets_target + " <= " + baskets + " ** CLEAN_SHOTS: " + level.clean_baskets_target + " == " + clean_shots);
        // The clean count must equal the target. Level 38 needs 15 baskets with exactly 4 clean
        // shots, and completes once the basket target is met while exactly 4 are clean.
        if (baskets >= level.baskets_target && clean_shots == level.clean_baskets_target && balls_played <= level.limit)
        {
            level.done = CONSTANTS.LEVEL_COMPLETED;
            return true;
        }
        else if (clean_shots > level.clean_baskets_target)
        {
            level.done = CONSTANTS.LEVEL_FAILED;
            return true;
        }
        else if (!(baskets >= level.baskets_target && clean_shots == level.clean_baskets_target && balls_played >= level.limit))
        {
            // Otherwise the level fails only when the last allowed try has been used.
            if (balls_played == level.limit)
            {
                level.done = CONSTANTS.LEVEL_FAILED;
                return true;
            }
        }
        return false;
    }
    private bool check_LevelType_CLEAN_SHOTS(Level level, int clean_shots, int balls_played)
    {
        Debug.Log("check_LevelType_CLEAN_SHOTS : " + "clean_baskets_target - " + level.clean_baskets_target + " | clean_shots - " + clean_shots + " | limit - " + level.limit + " | balls_played - " + balls_played);
        // Clean shots arrive one at a time, so the equality is met when the count reaches the
        // target. Level 27 completes on its 8th clean shot as long as no more than 15 balls were
        // played.
        if (clean_shots == level.clean_baskets_target && balls_played <= level.limit)
        {
            level.done = CONSTANTS.LEVEL_COMPLETED;
            return true;
        }
        else if (clean_shots < level.clean_baskets_target && balls_played == level.limit)
        {
            level.done = CONSTANTS.LEVEL_FAILED;
            return true;
        }
        return false;
    }
    private bool check_LevelType_SCORE(Level level, int score, int balls_played)
    {
        Debug.Log("check_LevelType_SCORE : " + "score_target - " + level.score_target + " | score - " + score + " | limit - " + level.limit + " | balls_played - " + balls_played);
        // Level 8 completes once the score reaches 1200 within 10 balls. With fewer than 1200 when
        // ball 10 is played, the next branch fails it.
        if (score >= level.score_target && balls_played <= level.limit)
        {
            level.done = CONSTANTS.LEVEL_COMPLETED;
            return true;
        }
        else if (score < level.score_target && balls_played == level.limit)
        {
            level.done = CONSTANTS.LEVEL_FAILED;
            return true;
        }
        return false;
    }
    private bool check_LevelType_SCORE_WITH_CLEAN(Level level, int score, int clean_shots)
    {
        Debug.Log("check_LevelType_SCORE_WITH_CLEAN : " + level.score_target + " <= " + score + " ** CLEAN_SHOTS: " + level.clean_baskets_target + " <= " + clean_shots);
        // Takes no ball count, so only the two targets matter and failure is never set here. Level
        // 4 passes at 800 points with 3 or more clean shots.
        if (level.score_target <= score && clean_shots >= level.clean_baskets_target)
        {
            level.done = CONSTANTS.LEVEL_COMPLETED;
            return true;
        }
        return false;
    }
    private bool check_LevelType_SCORE_WITH_EXACTLY_CLEAN(Level level, int score, int clean_shots)
    {
        Debug.Log("check_LevelType_SCORE_WITH_EXACTLY_CLEAN : " + level.score_target + " <= " + score + " ** CLEAN_SHOTS: " + level.clean_baskets_target + " == " + clean_shots);
        // Level 5 passes at 1000 points with exactly 6 clean shots. The pass test runs first, so
        // reaching both on the same shot counts as a completion.
        if (level.score_target <= score && clean_shots == level.clean_baskets_target)
        {
            level.done = CONSTANTS.LEVEL_COMPLETED;
            return true;
        }
        else if (clean_shots > level.clean_baskets_target)
        {
            level.done = CONSTANTS.LEVEL_FAILED;
            return true;
        }
        return false;
    }

    private bool check_LevelType_BALLS(Level level, int balls)
    {
        Debug.Log("check_LevelType_BALLS : " + level.shots_target + " <= " + balls);
        // Compares `shots_target`, not `limit`, with the balls played. Level 6 completes on its
        // 15th ball. Losing all lives is not checked here.
        if (level.shots_target <= balls)
        {
            level.done = CONSTANTS.LEVEL_COMPLETED;
            return true;
        }
        return false;
    }

    public string getCurrentLevelMessage()
    {

        // Both lookups go through the shared instance and find the same level, so the selected
        // pack and current level must already be valid.
        LevelType levelType = LevelManager.instance.getCurrentLevel().type;
        Level level = LevelManager.instance.getCurrentLevel();

        // Indexing throws KeyNotFoundException if `loadMessages` has no entry for the type. All
        // sixteen types handled below are loaded there.
        string toReturn = messages[levelType];
        switch (levelType)
        {
            case LevelType.BASKETS:
                toReturn = String.Format(toReturn, level.baskets_target);
                break;
            case LevelType.BASKETS_IN_ROW:
                toReturn = String.Format(toReturn, level.baskets_target);
                break;
            case LevelType.BASKETS_IN_LIMITED_SHOTS:
                // The try limit fills {1}, so level 20 reads "Score 12 baskets in 14 tries".
                toReturn = String.Format(toReturn, level.baskets_target, level.limit);
                break;
            case LevelType.BASKETS_IN_ROW_WITH_EXACTLY_CLEAN:
                toReturn = String.Format(toReturn, level.baskets_target, level.clean_baskets_target);
                break;
            case LevelType.BASKETS_IN_ROW_IN_LIMITED_SHOTS:
                toReturn = String.Format(toReturn, level.baskets_target, level.limit);
                break;
            case LevelType.BASKETS_WITH_CLEAN_SHOTS:
                toReturn = String.Format(toReturn, level.baskets_target, level.clean_baskets_target);
                break;
            case LevelType.BASKETS_WITH_CLEAN_SHOTS_IN_LIMITED_SHOTS:
                // Three slots: baskets, clean shots, then tries. Level 35 reads "Score 20 baskets
                // with at least 10 clean shots in 22 tries".
                toReturn = String.Format(toReturn, level.baskets_target, level.clean_baskets_target, level.limit);
                break;
            case LevelType.BASKETS_WITH_EXACTLY_CLEAN:
                toReturn = String.Format(toReturn, level.baskets_target, level.clean_baskets_target);
                break;
            case LevelType.BASKETS_WITH_EXACTLY_CLEAN_IN_LIMITED_SHOTS:
                toReturn = String.Format(toReturn, level.baskets_target, level.clean_baskets_target, level.limit);
                break;
            case LevelType.CLEAN_SHOTS:
                toReturn = String.Format(toReturn, level.clean_baskets_target);
                break;
            case LevelType.CLEAN_IN_LIMITED_SHOTS:
                toReturn = String.Format(toReturn, level.clean_baskets_target, level.limit);
                break;
            case LevelType.SCORE:
                toReturn = String.Format(toReturn, level.score_target);
                break;
            case LevelType.SCORE_WITH_AT_LEAST_CLEAN:
                toReturn = String.Format(toReturn, level.score_target, level.clean_baskets_target);
                break;
            case LevelType.SCORE_WITH_EXACTLY_CLEAN:
                toReturn = String.Format(toReturn, level.score_target, level.clean_baskets_target);
                break;
            case LevelType.SCORE_IN_LIMITED_SHOTS:
                // Level 23 reads "Get 2800 points in less than 16 shots", where 16 is the level's
                // try limit.
                toReturn = String.Format(toReturn, level.score_target, level.limit);
                break;
            case LevelType.BALLS:
                // Fills the template with `shots_target`, the same field `check_LevelType_BALLS`
                // compares, so level 6 reads "Take 15 shots before your lives run out".
                toReturn = String.Format(toReturn, level.shots_target);
                break;

        }
        return toReturn;
    }
}
