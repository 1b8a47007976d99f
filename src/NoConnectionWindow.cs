/*
 * Tells the player there is no network connection using a localized title and message. The literal
 * OK button only hides the window.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class NoConnectionWindow : BaseWindow
{
	public NoConnectionWindow(Rect rect)
		: base(rect)
	{
	}

	public override void drawContent(int windowID)
	{
		caption = Menu.Instance.Lang.GetString("no_connection");
		GUILayout.Space(20f * ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("no_connection_msg"), labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(124f * ratio));
		GUILayout.Space(10f * ratio);
		if (GUILayout.Button("OK", GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
		}
	}
}
