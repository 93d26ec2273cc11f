/*
 * Shows one of two objects, on or off; toggleState swaps them and replays the on animation, except
 * for a life after killThisLife, while setState sets them directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemStateController : MonoBehaviour
{
    public GameObject on;
    public GameObject off;

    public bool isLife;
    public bool isLevelEnd;

    bool isOn = true;
    bool isAlive = true;

    public void toggleState()
    {
        //could be a life thats still alive or just a level change
        if(isAlive || !isLife)
        {
            isOn = !isOn;
            on.SetActive(!on.activeSelf);
            off.SetActive(!off.activeSelf);

            if (on.GetComponent<Animator>() != null)
            {
                on.GetComponent<Animator>().SetTrigger("startAnim");
            }
        }
    }

    /// <summary>
    /// Leaves isOn untouched, so getIsOn may then disagree with what is shown.
    /// </summary>
    public void setState(bool isOn)
    {
        on.SetActive(isOn);
        off.SetActive(!isOn);
    }

    public bool getIsOn()
    {
        return isOn;
    }

    public bool getIsAlive()
    {
        return isAlive;
    }

    public void killThisLife()
    {
        isAlive = false;
    }
}
