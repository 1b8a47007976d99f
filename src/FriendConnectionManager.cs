/*
 * Runs a lazily created singleton that drives a Google Play Games real-time room for a
 * one-opponent friend match, then hands the match to the loading screen. Initialize must run
 * first, because it registers OnInvitationReceived and activates the platform. Inviting, accepting
 * from the inbox and accepting a pending invitation each authenticate, then pass the singleton to
 * RealTime as the listener. The listener callbacks show the waiting room once and exchange match
 * settings as UTF-8 messages with a one-letter prefix. On connect they load "LoadingScreenFriend".
 * Leaving the room or losing the participant marks the connection failed and disconnects Photon,
 * and Disconnect resets the shared flags.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class FriendConnectionManager : RealTimeMultiplayerListener  {

	private static FriendConnectionManager instance = null;
	
	public static FriendConnectionManager Instance {
		get {
			if (instance == null) {
				instance = new FriendConnectionManager();
			}
			return instance;
		}
	}

	public void Initialize(){
		
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder() 
			.WithInvitationDelegate(OnInvitationReceived)
			.Build();

		PlayGamesPlatform.InitializeInstance(config);

		PlayGamesPlatform.DebugLogEnabled = true;

		PlayGamesPlatform.Activate();
	}

	/// <summary>
	/// Settings are stored before authenticating so they are in place when OnRoomConnected fires.
	/// created marks this side as the room creator and is passed to the loading screen.
	/// CreateWithInvitationScreen(1,1,0,...) asks for a minimum and maximum of one opponent with
	/// variant 0.
	/// </summary>
	public void InviteFriend(int levelId,
	                         bool arcadeMode,
	                         bool specials){

		this.levelId = levelId;
		this.arcadeMode = arcadeMode;
		this.specials = specials;
		this.connectionFailed = false;
		
		InfinarioController.Instance.ReportInvitationSentGame();

		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				PreferencesManager.PlayerDefinition.signedInGPS = true;
				PreferencesManager.SavePlayerDefinition();
				created = true;

				invitationSent = true;
				PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(1,1,0,instance);
			}
		});

	}

	/// <summary>
	/// invitationSent is set only on the inviting side; OnLeftRoom reads it to decide whether to
	/// run the full Disconnect reset.
	/// </summary>
	private bool invitationSent;
	private bool created;
	/// <summary>
	/// roomId and serverLocation keep the first value received (see OnRealTimeMessageReceived).
	/// Disconnect clears roomId but not serverLocation.
	/// </summary>
	private string roomId;

	private string serverLocation;
	private bool arcadeMode;
	private bool specials;

	private bool connectionFailed;

	public void AcceptFromInbox(){

		Social.localUser.Authenticate((bool success) =>  { 
			if (!success) return;
			PreferencesManager.PlayerDefinition.signedInGPS = true;
			PreferencesManager.SavePlayerDefinition();
			PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(instance);
		});

	}

	private bool showingWaitingRoom;

	/// <summary>
	/// The pending invitation is copied and cleared before the asynchronous sign-in, so the
	/// callback still holds the id even if a new invitation arrives meanwhile. Callers need
	/// PendingInvitation to be non-null, since inv is dereferenced in the callback.
	/// </summary>
	public void AcceptInvitation(){
		Invitation inv = pendingInvitation;
		pendingInvitation = null;
		this.connectionFailed = false;
		this.invitationSent = false;
		Social.localUser.Authenticate((bool success) =>  { 
			if (success) {
				InfinarioController.Instance.ReportInvitationAcceptedGame();
				PlayGamesPlatform.Instance.RealTime.AcceptInvitation(inv.InvitationId,instance);
			}
		});
	}

	/// <summary>
	/// On success the level scene name is built from levelId, e.g. 3 gives "GamePlayLevel3". On
	/// failure the room is left and the state reset. showingWaitingRoom is cleared in both cases,
	/// so the next setup shows the waiting UI again.
	/// </summary>
	public void OnRoomConnected(bool success){
		if (success) {
			ScreenManager.LoadLevel ("LoadingScreenFriend", created , 
			                         roomId, arcadeMode, specials, "GamePlayLevel" + levelId);
		} else {
			instance.Disconnect();
		}
		showingWaitingRoom = false;
	}

	private int levelId = 1;

	/// <summary>
	/// Each setting goes out as a reliable message to all: one tag letter followed by the payload.
	/// For example, SendLevelId(4) sends "l4" and SendArcadeMode(true) sends "atrue".
	/// </summary>
	public void SendRoomId(string roomId) {
		this.roomId = roomId;
		byte[] data = System.Text.Encoding.UTF8.GetBytes ("r" + roomId);
		PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, data);
	}
	
	public void SendServerRegion(string loc) {
		serverLocation = loc;
		byte[] data = System.Text.Encoding.UTF8.GetBytes ("s" + loc);
		PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, data);
	}

	public void SendLevelId(int level) {
		this.levelId = level;
		byte[] data = System.Text.Encoding.UTF8.GetBytes ("l" + level.ToString());
		PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, data);
		
	}

	public void SendArcadeMode(bool arcadeMode) {
		this.arcadeMode = arcadeMode;
		byte[] data = System.Text.Encoding.UTF8.GetBytes ("a" + (arcadeMode?"true":"false") );
		PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, data);
		
	}

	public void SendSpecials(bool specials) {
		this.specials = specials;
		byte[] data = System.Text.Encoding.UTF8.GetBytes ("c" + (specials?"true":"false") );
		PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, data);
		
	}
	
	/// <summary>
	/// Dispatches on the first character. Tags 'r' and 's' are taken only while the field is still
	/// null, while 'l', 'a' and 'c' overwrite on every message. After 'a' or 'c', anything other
	/// than exactly "true" counts as false. A non-numeric level makes int.Parse throw.
	/// </summary>
	public void OnRealTimeMessageReceived (bool isReliable, string senderId, byte[] data){
		string receivedData = System.Text.Encoding.UTF8.GetString (data);
		
		if (receivedData[0] == 'r' && roomId == null) {
			roomId = receivedData.Substring(1);
			Debug.Log("ROOM " + roomId);
		}

		if (receivedData[0] == 's' && serverLocation == null) {
			serverLocation = receivedData.Substring(1);
			Debug.Log("SERVER LOCATION " + serverLocation);
		}
		
		if (receivedData[0] == 'l') {
			levelId = int.Parse(receivedData.Substring(1));
		}

		if (receivedData[0] == 'a') {
			if (receivedData.Substring(1).Equals("true")) {
				arcadeMode = true;
			} else {
				arcadeMode = false;
			}
			Debug.Log("ARCADE MODE " + arcadeMode);
		}

		if (receivedData[0] == 'c') {
			if (receivedData.Substring(1).Equals("true")) {
				specials = true;
			} else {
				specials = false;
			}
			Debug.Log("SPECIALS " + specials);
		}

	}

	/// <summary>
	/// Disconnect clears connectionFailed, so it must run before connectionFailed is set to true
	/// here, or the failure flag would be lost.
	/// </summary>
	public void OnLeftRoom(){
		if (invitationSent) {
			instance.Disconnect ();
		}
		this.invitationSent = false;
		this.connectionFailed = true;
		PhotonNetwork.Disconnect();
	}
	
	/// <summary>
	/// Leaves the Google room directly instead of calling Disconnect, so roomId and created are
	/// kept while the failure is flagged.
	/// </summary>
	public void OnParticipantLeft(Participant participant){
		this.invitationSent = false;
		this.connectionFailed = true;
		Social.localUser.Authenticate((bool success) =>  { 
			if (success) {
				PlayGamesPlatform.Instance.RealTime.LeaveRoom();
			}
		});
		PhotonNetwork.Disconnect();
	}
	
	public void OnPeersConnected(string[] peers){
	}
	
	public void OnPeersDisconnected(string[] peers){
	}
	
	private Invitation pendingInvitation;
	
	/// <summary>
	/// With auto-accept, the invitation is accepted inside the sign-in callback and any pending one
	/// is cleared. Otherwise it is stored for PendingInvitation, AcceptInvitation and
	/// DeclineInvitation to use.
	/// </summary>
	public void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept){
		if (shouldAutoAccept) {
			Social.localUser.Authenticate((bool success) =>  { 
				InfinarioController.Instance.ReportInvitationAcceptedGame();
				PlayGamesPlatform.Instance.RealTime.AcceptInvitation (invitation.InvitationId, instance);
				this.pendingInvitation = null;
			});
		} else {
			this.pendingInvitation = invitation;
		}

	}

	public Invitation PendingInvitation {
		get{ return pendingInvitation;}
	}

	/// <summary>
	/// inv is copied so the asynchronous callback keeps the id after the field is cleared below.
	/// With nothing pending, the call only clears the field.
	/// </summary>
	public void DeclineInvitation() {
		if (this.pendingInvitation != null) {
			Invitation inv = this.pendingInvitation;
			Social.localUser.Authenticate((bool success) =>  { 
				InfinarioController.Instance.ReportInvitationDeclinedGame();
				PlayGamesPlatform.Instance.RealTime.DeclineInvitation(inv.InvitationId);
			});
		}
		this.pendingInvitation = null;
	}
	
	/// <summary>
	/// LeaveRoom runs later, inside the sign-in callback, but the local flags are reset right away.
	/// serverLocation, levelId, arcadeMode and specials keep their values.
	/// </summary>
	public void Disconnect(){
		Social.localUser.Authenticate((bool success) =>  { 
			if (success) {
				PlayGamesPlatform.Instance.RealTime.LeaveRoom();
			}
		});
		this.pendingInvitation = null;
		this.invitationSent = false;
		this.showingWaitingRoom = false;
		this.connectionFailed = false;
		this.roomId = null;
		this.created = false;

	}

	/// <summary>
	/// Opens the waiting-room UI on the first progress callback only; the flag is cleared in
	/// OnRoomConnected and Disconnect.
	/// </summary>
	public void OnRoomSetupProgress(float progress){
		if (!showingWaitingRoom) {
			showingWaitingRoom = true;
			PlayGamesPlatform.Instance.RealTime.ShowWaitingRoomUI();
		}
	}

	public string RoomId {
		get{ return roomId;}
	}

	public bool InvitationSent {
		get{ return invitationSent;}
	}

	public bool ArcadeModeEnabled {
		get{ return arcadeMode;}		
		set{ this.arcadeMode = value;}
	}

	public bool SpecialsEnabled {
		get{ return specials;}		
		set{ this.specials = value;}
	}
	
	public bool ConnectionFailed {
		get{ return connectionFailed;}
	} 
}
