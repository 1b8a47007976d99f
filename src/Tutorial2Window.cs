/*
 * Closing tutorial message with a localized caption and text. Continue hides the window and loads
 * the "LoadingScreenTutorial" scene through ScreenManager.
 */
using UnityEngine;

public class Tutorial2Window : BaseWindow {
	GameController controller;
	public Texture2D image;
	string text;
	string objective;

	public Tutorial2Window(Rect rect, GameController controller) : base(rect){
		labelStyle.alignment = TextAnchor.MiddleLeft;
		this.controller = controller;
	}

	public override void drawContent (int windowID) {
		caption = controller.Lang.GetString("tutorial5");
		GUILayout.Space(20 * ratio);
		GUILayout.Label(controller.Lang.GetString("tutorial5_msg"), labelStyle, GUILayout.Width (260 * ratio), GUILayout.Height (124 * ratio));
		GUILayout.Space(10 * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(controller.Lang.GetString("continue"), GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio))) {
			// The window is hidden before the scene load is requested, so it does not draw again
			// meanwhile.
			Showing = false;
			ScreenManager.LoadLevel("LoadingScreenTutorial");
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	}
}
