/*
 * Prompts the player to update the game. OK hides the window and opens the app's store listing
 * with Application.OpenURL, while Cancel only hides it.
 */
using UnityEngine;

public class UpdateWindow : BaseWindow {
	
	Texture2D goldIcon;
	
	public UpdateWindow(Rect rect) : base(rect){}
	
	public override void drawContent (int windowID) {
		caption = Menu.Instance.Lang.GetString("update_title");
		GUILayout.Space(20 * ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("update_game"), labelStyle, GUILayout.Width (260 * ratio), GUILayout.Height (124 * ratio));
		GUILayout.Space(10 * ratio);
		// Both buttons hide the window, so either answer closes the prompt.
		if (GUILayout.Button(new GUIContent(Menu.Instance.Lang.GetString("ok")), Menu.Instance.yellowButtonStyle, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio))){
			Showing = false;
			Application.OpenURL("market://details?id=com.sybera.streetfightingmultiplayer");
		}
		GUILayout.Space(10 * ratio);
		if (GUILayout.Button(Menu.Instance.Lang.GetString("cancel"), GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio))) {
			Showing = false;
		}
	}
}
