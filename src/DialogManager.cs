/*
 * Records which of up to three dialog buttons was pressed. It then triggers the pop-out animation,
 * passes itself to the optional callback so the flags can be read, and destroys the dialog object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DialogManager : MonoBehaviour {
	public Text firstBtnText;
	public Text secondBtnText;
	public Text thirdBtnText;
	public Text messageText;

    public DialogCallback dialogCallback;

	public bool firstBtn { get; set; }
	public bool secondBtn { get; set; }
	public bool thirdBtn { get; set; }

	public void firstButtonClicked() {
		this.firstBtn = true;
		this.cleanup();
	}

	public void secondButtonClicked() {
		this.secondBtn = true;
        this.cleanup();
	}

	public void thirdButtonClicked() {
		this.thirdBtn = true;
        this.cleanup();
	}

    /// <summary>
    /// Each button handler sets its flag before calling this, so the callback sees the choice.
    /// </summary>
    void cleanup () {
        this.gameObject.GetComponent<Animator>().SetTrigger("PopOut");
        if (dialogCallback != null) {
            dialogCallback(this);
        }
        Destroy(this.gameObject);
    }
}
