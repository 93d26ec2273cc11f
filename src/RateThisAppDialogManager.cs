/*
 * Handles the three rating-dialog choices. Declining or rating sets show_rating_dialog to 0, and
 * rating also opens a store URL, while asking later leaves the preference alone. Each choice then
 * pops out and destroys the dialog.
 */
using UnityEngine;

public class RateThisAppDialogManager : MonoBehaviour {
	public void neverRate() {
        PlayerPrefs.SetInt("show_rating_dialog", 0);
        this.cleanup();
	}

	public void rateNow() {
        PlayerPrefs.SetInt("show_rating_dialog", 0);
		Application.OpenURL ("market://details?id=com.norvoro.stickmanbasketballshootout");
		this.cleanup();
	}

	public void askLater() {
		this.cleanup();
	}

    void cleanup () {
        this.gameObject.GetComponent<Animator>().SetTrigger("PopOut");
        Destroy(this.gameObject);
    }
}
