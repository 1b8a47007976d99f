/*
 * Reports a gameplay error in a multiplayer game. Continue hides the window and then calls
 * CloseGame on the multiplayer controller given to the constructor.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GamePlayErrorWindow : BaseWindow
{
	private GameControllerMultiplayer controller;

	public GamePlayErrorWindow(Rect rect, GameControllerMultiplayer controller)
		: base(rect)
	{
		this.controller = controller;
	}

	public override void drawContent(int windowID)
	{
		caption = Menu.Instance.Lang.GetString("error");
		GUILayout.Space(20f * ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("error_msg"), labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(124f * ratio));
		GUILayout.Space(10f * ratio);
		if (GUILayout.Button(Menu.Instance.Lang.GetString("continue"), GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
			// Showing is cleared before this call, so the window is already hidden even if closing
			// the game throws.
			controller.CloseGame();
		}
	}
}
