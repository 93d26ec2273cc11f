/*
 * On each OnGUI pass, scales immediate-mode GUI from an 800×480 reference to the current screen.
 * It then applies the assigned skin with 24-point centered labels.
 */
using UnityEngine;

public class loading_txt : MonoBehaviour {

	public GUISkin newSkin;
	
	void OnGUI () {
		AutoResize(800, 480);
		GUI.skin = newSkin;
		GUI.skin.label.fontSize = 24;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
	}

	static void AutoResize(int screenWidth, int screenHeight)
	{

		Vector2 resizeRatio = new Vector2((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
		// A 1600×960 screen gives scale (2, 2, 1).
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
	}
}
