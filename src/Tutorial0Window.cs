/*
 * First tutorial message: a fixed caption, a localized text and a centred Continue button that
 * only hides the window.
 */
using UnityEngine;

public class Tutorial0Window : BaseWindow {
	GameController controller;
	public Texture2D image;
	string text;
	string objective;

	public Tutorial0Window(Rect rect, GameController controller) : base(rect){
		labelStyle.alignment = TextAnchor.MiddleLeft;
		this.controller = controller;
	}

	public override void drawContent (int windowID) {
		caption = "Street fighting 2";
		GUILayout.Space(20 * ratio);
		GUILayout.Label(controller.Lang.GetString("tutorial0"), labelStyle, GUILayout.Width (260 * ratio), GUILayout.Height (124 * ratio));
		GUILayout.Space(10 * ratio);
		GUILayout.BeginHorizontal();
		// Flexible spaces on both sides of the button centre it in the horizontal row.
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(controller.Lang.GetString("continue"), GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio))) {
			Showing = false;
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	}
}
