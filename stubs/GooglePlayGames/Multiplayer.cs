// Stand-in for Google Play Games (Unity plugin): real-time multiplayer. No peer can be reached, so every room
// fails to connect and no message goes anywhere.
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer {

	public interface RealTimeMultiplayerListener {
		void OnRoomSetupProgress(float percent);
		void OnRoomConnected(bool success);
		void OnLeftRoom();
		void OnParticipantLeft(Participant participant);
		void OnPeersConnected(string[] participantIds);
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}

	public class Participant {
		public readonly string ParticipantId;
		public readonly string DisplayName;

		public Participant(string participantId, string displayName) {
			ParticipantId = participantId;
			DisplayName = displayName;
		}
	}

	public class Invitation {
		public readonly string InvitationId;
		public readonly Participant Inviter;

		public Invitation(string invitationId, Participant inviter) {
			InvitationId = invitationId;
			Inviter = inviter;
		}
	}

	public class RealTimeMultiplayerClient {
		// The listener of the last room asked for; LeaveRoom tells it the room is left.
		RealTimeMultiplayerListener roomListener;

		public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) {
			Debug.Log("PlayGames: quick game for " + minOpponents + "-" + maxOpponents + " opponents, variant " + variant);
			FailRoom(listener);
		}

		public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) {
			Debug.Log("PlayGames: inviting " + minOpponents + "-" + maxOpponents + " opponents, variant " + variant);
			FailRoom(listener);
		}

		public void AcceptFromInbox(RealTimeMultiplayerListener listener) {
			Debug.Log("PlayGames: invitation inbox is empty");
			FailRoom(listener);
		}

		public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener) {
			Debug.Log("PlayGames: accepting invitation " + invitationId);
			FailRoom(listener);
		}

		public void DeclineInvitation(string invitationId) {
			Debug.Log("PlayGames: declined invitation " + invitationId);
		}

		public void ShowWaitingRoomUI() {
			Debug.Log("PlayGames: waiting room shown");
		}

		public void LeaveRoom() {
			RealTimeMultiplayerListener listener = roomListener;
			roomListener = null;
			if (listener != null) {
				Debug.Log("PlayGames: left room");
				listener.OnLeftRoom();
			}
		}

		public void SendMessageToAll(bool reliable, byte[] data) {
			// No participant is connected: the message goes nowhere.
		}

		// Null: the local player is never in a connected room.
		public Participant GetSelf() {
			return null;
		}

		public List<Participant> GetConnectedParticipants() {
			return new List<Participant>();
		}

		void FailRoom(RealTimeMultiplayerListener listener) {
			roomListener = listener;
			Debug.Log("PlayGames: no peer can be reached, room not connected");
			listener.OnRoomConnected(false);
		}
	}
}
