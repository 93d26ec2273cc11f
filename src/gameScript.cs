using UnityEngine;

/// <summary>
/// Held by both scenes on the object named "gameScript".
/// </summary>
public class gameScript : MonoBehaviour
{
    public string username;

    /// <summary>
    /// Called before each new attempt at a level loads: the end panel of the last attempt is no
    /// longer shown.
    /// </summary>
    public void Restart()
    {
        GameStateManager.instance.setIsGameEndShown(false);
    }
}
