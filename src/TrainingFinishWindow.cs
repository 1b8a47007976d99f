/*
 * Result screen after a training fight. Both the caption and the second stat row branch on whether
 * the player's life is above zero: a win shows the life remaining, and a loss shows
 * controller.Damage. Two columns list the duration, that row, the max combo and the kick count.
 * Continue hides the window and calls CloseGame.
 */
using UnityEngine;

public class TrainingFinishWindow : BaseWindow {

	GameController controller;

	public TrainingFinishWindow(Rect rect, GameController controller) : base(rect){
		this.controller = controller;
		// Left alignment is set once on the label style, so stat names line up at the left of
		// their 160-wide cells.
		labelStyle.alignment = TextAnchor.MiddleLeft;
	}
	
	public override void drawContent (int windowID) {
		// A life of exactly 0, or below, counts as a loss.
		if (controller.Player.Life > 0) {
			caption = controller.Lang.GetString("won");
		} else {
			caption = controller.Lang.GetString("lost");
		}
		
		// Left column at x 10 and right column at x 300, both scaled by ratio; in each row a
		// flexible space pushes the 70-wide value to the column's right edge.
		GUILayout.BeginArea(new Rect(10 * ratio,67 * ratio,240 * ratio,412 * ratio));
		GUILayout.BeginHorizontal();
		GUILayout.Label(controller.Lang.GetString("duration"), labelStyle, GUILayout.Width (160 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.FlexibleSpace();
		GUILayout.Label(FormattedDuration(controller.PlayingDelta), controller.frameLabelStyle, GUILayout.Width (70 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.EndHorizontal();
		GUILayout.Space(10 * ratio);
		if (controller.Player.Life > 0) {
			GUILayout.BeginHorizontal();
			GUILayout.Label(controller.Lang.GetString("life_remaining"), labelStyle, GUILayout.Width (160 * ratio), GUILayout.Height (57 * ratio));
			GUILayout.FlexibleSpace();
			// The remaining ratio becomes a rounded percentage; for example, 0.456 shows "46%".
			GUILayout.Label(Mathf.RoundToInt (controller.Player.LifeRatioRemaining * 100) + "%", controller.frameLabelStyle, GUILayout.Width (70 * ratio), GUILayout.Height (57 * ratio));
			GUILayout.EndHorizontal();
		} else {
			GUILayout.BeginHorizontal();
			GUILayout.Label(controller.Lang.GetString("damage"), labelStyle, GUILayout.Width (160 * ratio), GUILayout.Height (57 * ratio));
			GUILayout.FlexibleSpace();
			// Damage is scaled the same way, so a value of 0.8 shows "80%".
			GUILayout.Label(Mathf.RoundToInt (controller.Damage * 100) + "%", controller.frameLabelStyle, GUILayout.Width (70 * ratio), GUILayout.Height (57 * ratio));
			GUILayout.EndHorizontal();
		}
		GUILayout.EndArea();
		GUILayout.BeginArea(new Rect(300 * ratio,67 * ratio,240 * ratio,412 * ratio));
		GUILayout.BeginHorizontal();
		GUILayout.Label(controller.Lang.GetString("max_combo"), labelStyle, GUILayout.Width (160 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.FlexibleSpace();
		// Appending string.Empty turns the count into the label's text.
		GUILayout.Label(controller.Player.MaxCombo + string.Empty, controller.frameLabelStyle, GUILayout.Width (70 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.EndHorizontal();
		GUILayout.Space(10 * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.Label(controller.Lang.GetString("kicks"), labelStyle, GUILayout.Width (160 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.FlexibleSpace();
		GUILayout.Label(controller.Player.Kicks + string.Empty, controller.frameLabelStyle, GUILayout.Width (70 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.EndHorizontal();
		GUILayout.EndArea();

		GUILayout.BeginArea(new Rect(145 * ratio,211 * ratio,260 * ratio,57 * ratio));
		if (GUILayout.Button(controller.Lang.GetString("continue"), GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio))) {
			Showing = false;
			controller.CloseGame();
		}
		GUILayout.EndArea ();
	}
}
