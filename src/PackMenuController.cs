using UnityEngine;

/// <summary>
/// The Controller class for the list of packs on the main menu.
/// </summary>
public class PackMenuController : MonoBehaviour {
    public GameObject packs;

    private void Start()
    {
        theResizer();
    }

    private void theResizer()
    {
        // Width is one screen width per pack; for example, 3 packs on a 1080-pixel screen give
        // 3240. Height is half the screen.
        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width*packs.gameObject.transform.childCount);
        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.height / 2);
        for (int i = 0; i < packs.gameObject.transform.childCount; i++)
        {
            packs.gameObject.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}
