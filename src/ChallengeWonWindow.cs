/*
 * Shows a localized challenge-won notice with the completed-challenges icon. Its single button
 * hides the window and then asks the GameController passed to the constructor to close the game.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ChallengeWonWindow : BaseWindow
{
	private GameController controller;

	public ChallengeWonWindow(Rect rect, GameController controller)
		: base(rect)
	{
		this.controller = controller;
	}

	public override void drawContent(int windowID)
	{
		caption = Menu.Instance.Lang.GetString("challenge_won");
		GUILayout.Space(20f * ratio);
		GUILayout.Label(Images.Instance.i_completed_challenges, iconStyle, GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.Label(Menu.Instance.Lang.GetString("challenge_won_msg"), labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.Space(20f * ratio);
		// GUILayout.Button returns true only in the GUI pass where the click lands, so hiding and
		// closing run once per click.
		if (GUILayout.Button(Menu.Instance.Lang.GetString("continue"), GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
			controller.CloseGame();
		}
	}
}
