using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Store rating request. Both answers are reported to analytics before leaving.
/// </summary>
public class RateWindow : BaseWindow
{
	private Texture2D goldIcon;

	public RateWindow(Rect rect)
		: base(rect)
	{
	}

	public override void drawContent(int windowID)
	{
		caption = Menu.Instance.Lang.GetString("rate");
		GUILayout.Space(20f * ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("rate_msg"), labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(124f * ratio));
		GUILayout.Space(10f * ratio);
		if (GUILayout.Button(new GUIContent(Menu.Instance.Lang.GetString("sure")), GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
			// Report the accept before opening the store, since leaving the app may suspend it.
			InfinarioController.Instance.ReportPopupRateAccept();
			Application.OpenURL("market://details?id=com.sybera.streetfightingmultiplayer");
		}
		GUILayout.Space(10f * ratio);
		if (GUILayout.Button(Menu.Instance.Lang.GetString("no_thanks"), GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
			InfinarioController.Instance.ReportPopupRateReject();
		}
	}
}
