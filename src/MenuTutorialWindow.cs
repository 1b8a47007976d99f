/*
 * Shows a tutorial hint whose caption and text are fixed at construction. Unlike the other
 * windows, drawContent never resets the caption, and Continue only hides the window.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MenuTutorialWindow : BaseWindow
{
	private string description;

	public MenuTutorialWindow(Rect rect, string caption, string description)
		: base(rect)
	{
		this.caption = caption;
		this.description = description;
	}

	public override void drawContent(int windowID)
	{
		GUILayout.Space(20f * ratio);
		GUILayout.Label(description, labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(124f * ratio));
		GUILayout.Space(10f * ratio);
		if (GUILayout.Button(Menu.Instance.Lang.GetString("continue"), GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
		}
	}
}
