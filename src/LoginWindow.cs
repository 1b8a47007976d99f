/*
 * Asks the player to sign in with a Google Games account. Log in starts
 * Social.localUser.Authenticate, and only a successful callback initializes friend connections,
 * sets and saves the signed-in flag, and hides the window.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LoginWindow : BaseWindow
{
	public LoginWindow(Rect rect)
		: base(rect)
	{
	}

	public override void drawContent(int windowID)
	{
		caption = "Login";
		GUILayout.Space(20f * ratio);
		GUILayout.Label("To continue please log in via Google Games account.", labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(124f * ratio));
		GUILayout.Space(10f * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.Space(10f * ratio);
		if (GUILayout.Button(new GUIContent("Log in"), Menu.Instance.yellowButtonStyle, GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Social.localUser.Authenticate(delegate(bool success)
			{
				// On failure nothing changes, so the window stays open and the player can retry or
				// cancel.
				if (success)
				{
					FriendConnectionManager.Instance.Initialize();
					PreferencesManager.PlayerDefinition.signedInGPS = true;
					PreferencesManager.SavePlayerDefinition();
					Showing = false;
				}
			});
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(10f * ratio);
		if (GUILayout.Button("Cancel", GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
		}
	}
}
