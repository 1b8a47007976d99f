/*
 * Shows the localized disconnected title and message above a Continue button that only hides the
 * window and calls nothing further.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class DisconnectedWindow : BaseWindow
{
	public DisconnectedWindow(Rect rect)
		: base(rect)
	{
	}

	public override void drawContent(int windowID)
	{
		caption = Menu.Instance.Lang.GetString("disconnected");
		GUILayout.Space(20f * ratio);
		// The 124-unit label matches two 57-unit buttons plus a 10-unit gap, which leaves room for
		// wrapped text.
		GUILayout.Label(Menu.Instance.Lang.GetString("disconnected_msg"), labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(124f * ratio));
		GUILayout.Space(10f * ratio);
		if (GUILayout.Button(Menu.Instance.Lang.GetString("continue"), GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
		}
	}
}
