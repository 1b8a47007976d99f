/*
 * Prompts the player about a pending friend-match invitation, read from the
 * FriendConnectionManager on every GUI pass. Accept or Decline hides the window and forwards the
 * choice to the manager's shared Instance.
 */
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class InvitationWindow : BaseWindow
{
	private FriendConnectionManager friendConnectionManager;

	public InvitationWindow(Rect rect, FriendConnectionManager friendConnectionManager)
		: base(rect)
	{
		this.friendConnectionManager = friendConnectionManager;
	}

	public override void drawContent(int windowID)
	{
		Invitation pendingInvitation = friendConnectionManager.PendingInvitation;
		// With no pending invitation, the window is marked hidden, but this pass still draws the
		// rest, so the message below falls back to a generic name.
		if (pendingInvitation == null)
		{
			Showing = false;
		}
		caption = "Invitation to friend match!";
		GUILayout.Space(20f * ratio);
		// A missing link anywhere (invitation, inviter or display name) yields "someone" instead
		// of putting null into the message.
		string inviterName = ((pendingInvitation != null && pendingInvitation.Inviter != null && pendingInvitation.Inviter.DisplayName != null) ? pendingInvitation.Inviter.DisplayName : "someone");
		GUILayout.Label("You have an invitation to a friend online match from " + inviterName + ".", labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(124f * ratio));
		GUILayout.Space(10f * ratio);
		if (GUILayout.Button("Accept", Menu.Instance.yellowButtonStyle, GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
			FriendConnectionManager.Instance.AcceptInvitation();
		}
		GUILayout.Space(10f * ratio);
		if (GUILayout.Button("Decline", GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
			FriendConnectionManager.Instance.DeclineInvitation();
		}
	}
}
