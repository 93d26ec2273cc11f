/*
 * 
 * This class is the main object to store information about individual levels.
 * 
 * Elements like "type" will need to be set by the clients.
 * 
 * 
 */

using UnityEngine;

/// <summary>
/// Plain data for one level; unset targets and stars default to 0.
/// </summary>
public class Level
{
    //level dimensions:
    public float x1;
    public float x2;
    public float y1;
    public float y2;

    public int pack; //references the "theme" the level is a part of
    public int number; //references the level number within that theme
    public LevelType type; //specifies if the level is standard or cleanshot
    public DotsDifficulty dots_difficulty; //beginner, intermediate or expert - this is to highlight basket sides or not 
    /// <summary>
    /// Defaults to the maximum, 50000 shots, so a level without a limit is effectively unlimited.
    /// </summary>
    public int limit = CONSTANTS.DEFAULT_SHOTS_LIMIT_MAX; //how many chances the player has to get the required baskets
    /// <summary>
    /// Holds 0 for not played, 1 for completed or 2 for failed.
    /// </summary>
    public int done = CONSTANTS.LEVEL_DEFAULT; //use the provided constants: LEVEL_DEFAULT, LEVEL_COMPLETED, LEVEL_FAILED
    public int top_score = CONSTANTS.DEFAULT_TOP_SCORE; //uses defined constants for each theme

    /// <summary>
    /// Starts at 3 for each new Level.
    /// </summary>
    public int lives = 3;//this will be reset every time they fail, start a level, or buy a life

    public int stars_earned; //how many stars the player earned
    public int reward; //how all the stars are worth

    public int star1_target; //how many points to reach the first star
    public int star2_target; //how many points to reach the second star
    public int star3_target; //how many points to reach the third star

    public int score_target; //how many points reach the finish line and end the level

    public int baskets_target;  //how many baskets reach the finish line and end the level
    public int time_target; //how many seconds until level will be completed

    public int shots_target; //how many ball throws/shots are allowed , or can be used for other level types (less is better)
    public int clean_baskets_target; //how many clean baskets you need to get for a clean shot win (more is better)
}
