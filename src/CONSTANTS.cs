/*
 * 
 * This class is used in conjunction with our Level object. Clients can modify most, if not all, of the varibales if they so choose.
 * Values remain in CAPITAL LETTERS to assist clients in easily identifying them as constants.
 *
 *
 */

public class CONSTANTS
{
    /// <summary>
    /// Static fields rather than const, so they can change at runtime; a Level takes the values
    /// current when it is created.
    /// </summary>
    public static int DEFAULT_SHOTS_LIMIT_MIN = 0;
    public static int DEFAULT_SHOTS_LIMIT_MAX = 50000;
    public static int DEFAULT_TOP_SCORE = 0;
    public static int DEFAULT_STARS_EARNED = 0;

    public static int LEVEL_DEFAULT = 0;
    /// <summary>
    /// Stored in Level.done; the three values must stay distinct.
    /// </summary>
    public static int LEVEL_COMPLETED = 1;
    public static int LEVEL_FAILED = 2;

    public static int DEFAULT_CLEAN_BASKETS_TARGET = 0;

}
