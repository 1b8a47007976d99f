/*
 * Pause dialog for single-player games. Continue hides it, sets the controller state back to
 * PLAYING and restores Time.timeScale to 1. Abort restores the time scale, hides the window and
 * calls CloseGame.
 */
using UnityEngine;

public class SingleplayerPauseWindow : BaseWindow {
	
	GameController controller;
	
	public SingleplayerPauseWindow(Rect rect, GameController controller) : base(rect){
		this.controller = controller;
	}
	
	public override void drawContent (int windowID) {
		caption = controller.Lang.GetString("pause");
		GUILayout.Space(20 * ratio);
		GUILayout.Label(controller.Lang.GetString("pause_msg"), labelStyle, GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.Space(20 * ratio);
		if (GUILayout.Button(controller.Lang.GetString("continue"), GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio))) {
			Showing = false;
			controller.State = GameController.GameState.PLAYING;
			Time.timeScale = 1;
		}
		GUILayout.Space(10 * ratio);
		if (GUILayout.Button(controller.Lang.GetString("abort"), GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio))) {
			// The time scale is reset before CloseGame, because Time.timeScale is global and would
			// otherwise stay at whatever value the pause left.
			Time.timeScale = 1;
			Showing = false;
			controller.CloseGame();
		}
	}
}
