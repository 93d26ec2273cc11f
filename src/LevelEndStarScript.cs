/*
 * Logs a message when animationCompleted is called and does nothing else.
 */
using UnityEngine;

public class LevelEndStarScript : MonoBehaviour {
    public void animationCompleted()
    {
        Debug.Log("Animation Completed!");
    }
}
