/*
 * Offers two ways out of a lost challenge. Restart asks the game controller to restart and then
 * hides the window. Menu hides the window and then asks the controller to close the game.
 */
using UnityEngine;

public class ChallengeLostWindow : BaseWindow {
	GameController controller;
	public ChallengeLostWindow(Rect rect,GameController controller) : base(rect) {
		this.controller = controller;
	}
	
	public override void drawContent(int windowID) {
		caption = Menu.Instance.Lang.GetString("challenge_lost");
		GUILayout.Space(20 * ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("challenge_lost_msg"), labelStyle, new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(57*ratio)});
		GUILayout.Space(20 * ratio);
		// Both buttons hide the window, so it does not stay open after either choice.
		if(GUILayout.Button(Menu.Instance.Lang.GetString("restart"), new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(57*ratio)})){
			controller.RestartGame();
			Showing = false;
		}
		
		GUILayout.Space(10 * ratio);
		
		if(GUILayout.Button(Menu.Instance.Lang.GetString("menu"), new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(57*ratio)})){
			Showing = false;
			controller.CloseGame();
		}
	}
}
