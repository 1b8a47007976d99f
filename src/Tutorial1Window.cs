/*
 * Tutorial step whose caption, text and image all come from the constructor. Pressing OK hides it
 * and calls controller.GameStarted(), so GameStarted runs only once the player dismisses the step.
 */
using UnityEngine;

public class Tutorial1Window : BaseWindow {
	GameController controller;
	public Texture2D image;
	string text;
	string objective;

	public Tutorial1Window(Rect rect, GameController controller, string caption, string text, Texture2D image) : base(rect){
		this.controller = controller;
		labelStyle.alignment = TextAnchor.MiddleLeft;
		this.caption = caption;
		this.text = text;
		this.image = image;
	}

	public override void drawContent (int windowID) {
		GUILayout.Space(30 * ratio);
		// The image and the text each get a 530 by 124 row, which is wider than the 260-wide
		// button below them.
		GUILayout.Label(image, iconStyle, GUILayout.Width (530 * ratio), GUILayout.Height (124 * ratio));
		GUILayout.Label(text, labelStyle, GUILayout.Width (530 * ratio), GUILayout.Height (124 * ratio));
		GUILayout.Space(10 * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button("OK", GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio))) {
			Showing = false;
			controller.GameStarted();
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	}
}
