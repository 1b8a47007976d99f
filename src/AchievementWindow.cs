/*
 * A modal notice that no internet connection is available for an online match, with an OK button
 * that only hides it. The caption and message are fixed English text and are not looked up from
 * the language table.
 */
using UnityEngine;

public class AchievementWindow : BaseWindow {
	public AchievementWindow(Rect rect) : base(rect) {
	}
	
	public override void drawContent(int windowID) {
		caption = "No Internet Connection!";
		GUILayout.Space(20 * ratio);
		GUILayout.Label("Please, connect to the Internet to play online match.", labelStyle, new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(124*ratio)});
		GUILayout.Space(10 * ratio);
		if(GUILayout.Button("OK", new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(57*ratio)})){
			Showing = false;
		}
	}
}
