/*
 * Plays the "click_negative" MasterAudio sound whenever the Button on this same GameObject is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DarkTonic.MasterAudio;

public class ClickNegative : MonoBehaviour {

	void Awake () {
        gameObject.GetComponent<Button>().onClick.AddListener(delegate() {
            MasterAudio.PlaySound("click_negative");
        });
	}

}
