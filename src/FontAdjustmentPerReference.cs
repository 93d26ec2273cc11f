/*
 * Copies the best-fit font size that the reference Text settled on onto this object's Text. It
 * checks every frame until that size is nonzero, then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FontAdjustmentPerReference : MonoBehaviour {
    public Text reference;

    void Update() {
        var fontSizeUsedForBestFit = reference.cachedTextGenerator.fontSizeUsedForBestFit;
        if (fontSizeUsedForBestFit != 0) {
            gameObject.GetComponent<Text>().fontSize = reference.cachedTextGenerator.fontSizeUsedForBestFit;
            gameObject.GetComponent<FontAdjustmentPerReference>().enabled = false;
        }
    }
}
