using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PackController : MonoBehaviour
{
    public int packNumber;
    public GameObject mainMenu;

    /// <summary>
    /// Sets the selected pack each time this submenu opens, which LevelItemController.Start and
    /// onClick rely on.
    /// </summary>
    void OnEnable()
    {
        LevelManager.instance.setSelectedPackNumber(packNumber);
    }

    /// <summary>
    /// Clears the active submenu so that MainMenuController.OnEnable does not reopen it.
    /// </summary>
    public void backButton()
    {
        GameStateManager.instance.setActiveChildMenu(null);
        this.gameObject.SetActive(false);
        mainMenu.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                backButton();
            }
        }
    }
}
