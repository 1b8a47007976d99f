/*
 * Runs the waiting screen for a friend match over Photon until both sides have exchanged fighter
 * data, then loads the fight scene. The room creator connects in Start, while the invited side
 * connects in Update once FriendConnectionManager supplies a room id. On joining the lobby, the
 * creator makes a hidden room or the other side joins it by name. OnJoinedRoom builds the local
 * fighter and passes the room settings on. When the room is full, each side sends its fighter
 * through the SetupFriendFight RPC, and the receiver adds it to players. When players holds
 * tournament.Players entries, the state becomes LOADING and Update loads the level. A timeout, a
 * connection failure or an app pause sets failedConnection, which shows a button back to the menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class LoadingScreenFriendScript : Photon.MonoBehaviour{
	/// <summary>
	/// Created room names are this prefix plus a GUID in "N" format, 32 hex digits with no hyphens,
	/// so each room name is unique.
	/// </summary>
	private const string roomName = "StreetFightingRoom";
	public GUISkin Skin;
	public GUIStyle labelStyle;

	private string nextScreen;
	private bool roomJoined = false;
	private int connectedPlayers;
	/// <summary>
	/// A received setup RPC replaces this value, and it is passed to the next scene.
	/// </summary>
	private int gameVersion = 20;
	private RoomInfo[] roomsList;
	private GLPlayer player;
	private GLPlayer opponent;
	private GLTournament tournament;
	private MultiplayerTournamentProgress progress;
	private MultiplayerTournamentProgress overallProgress;
	private Dictionary<int, GLPlayer> players;
	private int newId;
	private bool noPlayers;
	private bool createdRoom;
	private bool specialSkillsEnabled;
	private bool arcadeModeEnabled;
	private float ratio;
	private Lang lang;
	private int levelId;
	/// <summary>
	/// Starts at PENDING, the enum's zero value. It moves to WAITING_FOR_SECOND_PLAYER on joining
	/// the room, to WAITING_FOR_INFO once the room is full and own data is sent, and to LOADING
	/// once players is complete. Only LOADING lets Update load the scene.
	/// </summary>
	private LoadingState state;
	private bool roomRequestJoined;
	private string roomId;
	private bool failedConnection;

	public string msg = "msg";
	public Font plainFont;

	public enum LoadingState{
		PENDING = 0,WAITING_FOR_SECOND_PLAYER = 1, WAITING_FOR_INFO = 2, LOADING = 3,
	}


	// Use this for initialization
	void Awake () {
		// Args layout: [0] created-room flag, [1] room id, [2] arcade mode, [3] specials, [4] next
		// scene name. A missing or mistyped element throws at its cast.
		createdRoom = (bool)ScreenManager.Args [0];
		roomId = (string)ScreenManager.Args [1];
		nextScreen = (string)ScreenManager.Args [4];

		overallProgress = PreferencesManager.LoadMultiplayerOverallTournamentProgress ();
		
		players = new Dictionary<int, GLPlayer> ();

		specialSkillsEnabled = (bool)ScreenManager.Args [3];
		arcadeModeEnabled = (bool)ScreenManager.Args [2];

		// The level id is the scene name's last character, e.g. a name ending in 3 selects
		// tournaments[2]. A non-digit throws FormatException, and 0 or a digit above the count
		// fails the index.
		levelId = Int32.Parse(nextScreen.Substring (nextScreen.Length-1, 1));
		tournament = TournamentsManager.AvailableTournaments()[levelId-1];
	}

	void Start()
	{
		lang = new Lang ((TextAsset)Resources.Load ("lang", typeof(TextAsset)), Application.systemLanguage.ToString());
		ratio = ScreenHelper.GetScreenRatio ();
		labelStyle.fontSize = Mathf.RoundToInt (16 * ratio);
		Skin.label.fontSize = Mathf.RoundToInt (18 * ratio);

		if (lang.Language == "Russian") {
			Skin.font = plainFont;
			labelStyle.font = plainFont;
		}

		if(createdRoom){
			// Disconnecting first makes ConnectUsingSettings start a new connection, whose lobby
			// join then reaches OnJoinedLobby.
			PhotonNetwork.Disconnect();
			PhotonNetwork.NetworkStatisticsEnabled = true;
			PhotonNetwork.ConnectUsingSettings ("1.2");
		}

		players.Clear ();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		float textRatio = 0.8f;
		// These sizes replace the label size set above. With ratio 2 the label becomes round(25.6)
		// = 26 and the button 32.
		Skin.label.fontSize = Mathf.RoundToInt (16 * ScreenHelper.GetScreenRatio () * textRatio);
		Skin.button.fontSize = Mathf.RoundToInt (20 * ScreenHelper.GetScreenRatio () * textRatio);
	}
	
	// Update is called once per frame
	void Update () {

		// The invited side may get its room id only after this scene starts, so it is picked up on
		// any frame where the manager has one.
		if (FriendConnectionManager.Instance.RoomId != null) {
			roomId = FriendConnectionManager.Instance.RoomId;			
		}

		// Runs once, and only for the invited side: it takes arcade and specials from the manager
		// instead of Args, then starts its own connection.
		if (roomId != null && !roomRequestJoined && !createdRoom) {
			roomRequestJoined = true;
			arcadeModeEnabled = FriendConnectionManager.Instance.ArcadeModeEnabled;
			specialSkillsEnabled = FriendConnectionManager.Instance.SpecialsEnabled;
			PhotonNetwork.NetworkStatisticsEnabled = true;
			PhotonNetwork.Disconnect();
			PhotonNetwork.ConnectUsingSettings ("1.2");
			Debug.Log ("CONNECTED PHOTON");
		}

		if (state == LoadingState.LOADING) {
			if (Application.GetStreamProgressForLevel (nextScreen) == 1) {
				// Next-scene args: mode, arcade, specials, own fighter, opponent, all fighters,
				// scene name, tournament, game version.
				ScreenManager.LoadLevel (nextScreen, new object[]{Mode.FRIEND, this.arcadeModeEnabled, this.specialSkillsEnabled, this.player, this.opponent, this.players, nextScreen, this.tournament, gameVersion});
			}
		}

		// The flag is never cleared, so after 30 seconds on this scene the failure text and back
		// button stay.
		if (Time.timeSinceLevelLoad > 30) {
			failedConnection = true;
		}

	}

	public void OnGUI()
	{
		GUI.skin = Skin;

		if (FriendConnectionManager.Instance.ConnectionFailed) {
			failedConnection = true;
		}

		GUI.color =  new Color(1,1,1,1);
		GUILayout.BeginArea (new Rect(Screen.width/2 - 150*ratio, Screen.height/2 - 100*ratio, 300*ratio, 200*ratio));
		string txt = lang.GetString("loading");

		if (failedConnection) {
			GUI.color = new Color(0.93f,1,0,1);
			txt = lang.GetString("connection_failed");
		} else {

			for (int i = (int)Time.realtimeSinceStartup % 3 + 1; i > 0; i--) {
			
				txt += ".";
			}
		}

		GUILayout.Label (txt, GUILayout.Width(260*ratio), GUILayout.Height (67 * ratio));
	
		GUI.color =  new Color(1,1,1,1);

		GUILayout.Space(10*ratio);

		if (failedConnection) {

			// Tears down both the Photon and the friend connection, reports the failed invitation,
			// and returns to Menu.
			if(GUILayout.Button (lang.GetString("back_menu"), GUILayout.Width(260*ratio), GUILayout.Height (57 * ratio))){
				PhotonNetwork.Disconnect();
				FriendConnectionManager.Instance.Disconnect();
				InfinarioController.Instance.ReportInvitationErrorGame();
				ScreenManager.LoadLevel("Menu");
			}
		}

		GUILayout.Space(10*ratio);

		GUILayout.Label (string.Empty, GUILayout.Width(260*ratio), GUILayout.Height (67 * ratio));

		GUILayout.EndArea ();

		Debug.Log (state);
	}

	void OnJoinedLobby()
	{
		Debug.Log("LOBBY JOINED");

		if (createdRoom) {
			// Room size comes from the tournament. An invisible room can be joined only by its
			// exact name, which reaches the other side through FriendConnectionManager.
			byte maxPlayers = (byte)tournament.Players;
			roomId = roomName+Guid.NewGuid().ToString("N");
			RoomOptions roomOptions = new RoomOptions(){
				isVisible = false,
				isOpen = true,
				maxPlayers = maxPlayers
			};
			PhotonNetwork.CreateRoom (roomId, roomOptions, TypedLobby.Default);
			newId = 1;
			
		} else {
			PhotonNetwork.JoinRoom(roomId);
		}
	}

	void OnJoinedRoom()
	{
		Debug.Log("ROOM JOINED");

		roomJoined = true;

		PlayerDefinition player_def = PreferencesManager.PlayerDefinition;

		// PlayerId is the room's player count on joining, local player included, so the creator
		// gets 1 and the next player 2. Hit and defense include boosts.
		player = new GLPlayer (PhotonNetwork.playerList.Length, 
		                       player_def.hitLvl+player_def.boostAttack,
		                       player_def.defenseLvl+player_def.boostDefense, 
		                       player_def.kickLvl, 
		                       player_def.specialLvl, 
		                       player_def.fillClr, 
		                       player_def.outlineClr, 
		                       player_def.specialSkillId, 
		                       player_def.hatEqupId, 
		                       player_def.shortsEqupId, 
		                       player_def.glowesEqupId, 
		                       player_def.bootsEqupId, 
		                       player_def.nick,
		                       player_def.lvl, 
		                       overallProgress.gamesWon,
		                       overallProgress.gamesLost,
		                       1f);

		players.Add (player.PlayerId, player);

		state = LoadingState.WAITING_FOR_SECOND_PLAYER;

		FriendConnectionManager.Instance.SendRoomId (roomId);
		FriendConnectionManager.Instance.SendServerRegion("us");
		FriendConnectionManager.Instance.SendLevelId (this.tournament.TournamentId);
		FriendConnectionManager.Instance.SendArcadeMode (this.arcadeModeEnabled);
		FriendConnectionManager.Instance.SendSpecials (this.specialSkillsEnabled);

		// This is true only for a player who joins an already full room. It sends "response" as
		// the level, so the receiver keeps its own scene. The trailing values fill gameVersion,
		// health, resX, resY and fullscreen in order.
		if (state == LoadingState.WAITING_FOR_SECOND_PLAYER && PhotonNetwork.playerList.Length == tournament.Players) {
			state = LoadingState.WAITING_FOR_INFO;
			Vector3 fillClr = new Vector3 (player.ColorFill.r, player.ColorFill.g, player.ColorFill.b);
			Vector3 outlineClr = new Vector3 (player.ColorOutline.r, player.ColorOutline.g, player.ColorOutline.b);
			photonView.RPC ("SetupFriendFight", 
		                PhotonTargets.Others, 
		                new object[]{"response", player.PlayerId,
				player.HitLvl,
				player.DefenseLvl,
				player.SpeedLvl,
				player.SpecialLvl,
				fillClr,
				outlineClr,
				player.SpecialSkillId, 
				player.hatId,
				player.shortsId,
				player.glovesId,
				player.bootsId,
				player.Name,
				player.Level ,
				overallProgress.gamesWon,
				overallProgress.gamesLost,
				23,
				1f,
				0,
				0,
				0});
		}
	}

	void OnPhotonPlayerConnected(){
		// On the side already in the room, the arrival that fills it sends this side's scene name,
		// which the receiver adopts as its level.
		if (state == LoadingState.WAITING_FOR_SECOND_PLAYER && PhotonNetwork.playerList.Length == tournament.Players) {
			state = LoadingState.WAITING_FOR_INFO;
			Vector3 fillClr = new Vector3 (player.ColorFill.r, player.ColorFill.g, player.ColorFill.b);
			Vector3 outlineClr = new Vector3 (player.ColorOutline.r, player.ColorOutline.g, player.ColorOutline.b);
			photonView.RPC ("SetupFriendFight", 
			                PhotonTargets.Others, 
			                new object[]{
				nextScreen, player.PlayerId,
				player.HitLvl,
				player.DefenseLvl,
				player.SpeedLvl,
				player.SpecialLvl,
				fillClr,
				outlineClr,
				player.SpecialSkillId, 
				player.hatId,
				player.shortsId,
				player.glovesId,
				player.bootsId,
				player.Name,
				player.Level ,
				overallProgress.gamesWon,
				overallProgress.gamesLost,
				23,
				1f, 
				0,
				0,
				0});
		}
	}

	void OnFailedToConnectToPhoton(){
		failedConnection = true;
	}

	void OnConnectionFail()
	{
		failedConnection = true;
	}

	[PunRPC]
	void SetupFriendFight(string level, 
	                      int playerId, 
	                      int hitLvl, 
	                      int defenseLvl, 
	                      int speedLvl, 
	                      int specialLvl, 
	                      Vector3 fillClr, 
	                      Vector3 outlineClr, 
	                      int specialSkillId, 
	                      int hatEqupId, 
	                      int shortsEqupId, 
	                      int glovesEqupId, 
	                      int bootsEqupId, 
	                      string name, 
	                      int lvl,
	                      int wons,
	                      int looses,
	                      int gameVersion,
	                      float health,
	                      int resX,
	                      int resY,
	                      int fullscreen){
		// "response" means keep this side's scene; any other value replaces it with the sender's.
		string screen = nextScreen;
		if (level != "response") {
			screen = level;
		}

		int parsedLevelId;
		// An unusable level name drops the whole RPC, leaving scene, tournament and players
		// unchanged.
		if (!TryGetLevelId (screen, out parsedLevelId)) {
			return;
		}

		nextScreen = screen;

		this.gameVersion = gameVersion;
		
		levelId = parsedLevelId;
		// The tournament is re-derived so the completeness check below uses the adopted level's
		// player count.
		tournament = TournamentsManager.AvailableTournaments()[levelId-1];

		// Any exception is discarded, e.g. Add on a PlayerId already present. The count then stays
		// unchanged and the state does not advance.
		try{
			opponent = new GLPlayer(playerId, 
							hitLvl,
							defenseLvl, 
							speedLvl, 
							specialLvl, 
							new Color(fillClr.x, fillClr.y, fillClr.z), 
							new Color(outlineClr.x, outlineClr.y, outlineClr.z), 
							specialSkillId, 
							hatEqupId, 
							shortsEqupId, 
							glovesEqupId, 
							bootsEqupId, 
							name,
							lvl,
							wons,
							looses,
							1f);
			players.Add (opponent.PlayerId , opponent);
		}catch{}
		
		// With a two-player tournament, own fighter plus opponent gives 2 and loading begins.
		if (players.Count == tournament.Players) {
			state = LoadingState.LOADING;
		}



		
	}

	[PunRPC]
	void SetupFight(string level, 
	                int playerId, 
	                int hitLvl, 
	                int defenseLvl, 
	                int speedLvl, 
	                int specialLvl, 
	                Vector3 fillClr, 
	                Vector3 outlineClr, 
	                int specialSkillId, 
	                int hatEqupId, 
	                int shortsEqupId, 
	                int glovesEqupId, 
	                int bootsEqupId, 
	                string name, 
	                int lvl,
	                int wons,
	                int looses,
	                int gameVersion,
	                int health,
	                int resX,
	                int resY,
	                int fullscreen){
		int parsedLevelId;
		if (!TryGetLevelId (level, out parsedLevelId)) {
			return;
		}

		nextScreen = level;
		this.gameVersion = gameVersion;

		// Once players is complete, a later call still updates scene and version but adds nothing.
		if (players.Count == tournament.Players) {
			return;
		}

		try{
			opponent = new GLPlayer(playerId, 
			                        hitLvl,
			                        defenseLvl, 
			                        speedLvl, 
			                        specialLvl, 
			                        new Color(fillClr.x, fillClr.y, fillClr.z), 
			                        new Color(outlineClr.x, outlineClr.y, outlineClr.z), 
			                        specialSkillId, 
			                        hatEqupId, 
			                        shortsEqupId, 
			                        glovesEqupId, 
			                        bootsEqupId, 
			                        name,
			                        lvl,
			                        wons,
			                        looses,
			                        1f);
			players.Add (opponent.PlayerId , opponent);
		}catch{}

		if (players.Count == tournament.Players) {
			state = LoadingState.LOADING;
		}
	}
	
	/// <summary>
	/// Valid only when the last character is a digit from 1 to the tournament count, e.g. with 4
	/// tournaments a name ending in 3 gives 3, while one ending in 0 fails. Only one digit is read,
	/// so ids above 9 cannot be expressed.
	/// </summary>
	private bool TryGetLevelId(string level, out int id){
		id = 0;
		if (string.IsNullOrEmpty (level)) {
			return false;
		}
		if (!Int32.TryParse (level.Substring (level.Length-1, 1), out id)) {
			return false;
		}
		return id >= 1 && id <= TournamentsManager.AvailableTournaments().Count();
	}
	
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
	}

	[PunRPC]
	public void RPCReady(){
	}

	public void OnApplicationPause(bool pauseStatus){
		// Pausing counts as a failed connection: both connections are dropped and the menu loads.
		if (pauseStatus) {
			failedConnection = true;
			FriendConnectionManager.Instance.Disconnect();
			PhotonNetwork.Disconnect ();
			ScreenManager.LoadLevel ("Menu");
		}
	}
}
