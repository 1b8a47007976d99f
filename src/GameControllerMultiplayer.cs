/*
 * Runs one networked match between two or more clients over Photon PUN, layered on the shared
 * GameController flow. Awake reads the match setup from ScreenManager.Args. Ready then exchanges
 * RPCReady until every client has checked in, and the client whose player id is 1 spawns all
 * ragdolls over the network. From then on, gameplay calls either broadcast RPCs or forward them to
 * that host, which alone drives ragdoll physics. Update sends and watches heartbeats to detect a
 * lost opponent or a lost connection. RPCGameFinished writes the report, tournament progress,
 * rewards and XP once, then the connection is closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Most RPC handlers below look up the player and ragdoll by id in players and playersGameObjects,
/// so the id must already be registered in both dictionaries when the RPC arrives.
/// </summary>
public class GameControllerMultiplayer : GameController {

	/// <summary>
	/// Seconds since the last heartbeat RPC was sent; reset at 0.5 s in Update.
	/// </summary>
	private float lastAliveInfoSent;
	private float lastAliveInfoReceived;
	/// <summary>
	/// Photon socket timestamp captured in Start, used by Update to estimate the current peer time
	/// in milliseconds.
	/// </summary>
	private int firstTimestamp;
	private GamePlayErrorWindow errorWindow;
	/// <summary>
	/// Seconds spent in FINISHED; Update closes the connection once this passes 1.
	/// </summary>
	private float closingConnectionDelta;
	/// <summary>
	/// Counts RPCReady calls, including this client's own, against Players.Count.
	/// </summary>
	private int PlayersReadyCount; 
	private int playersLoadedCount;
	
	/// <summary>
	/// Ping is sampled about once per second into pingSum and pingCount, and their average is
	/// reported when the match ends.
	/// </summary>
	float lastSecondPing;
	int pingCount;
	float pingSum;

	public override void Awake () {
		// Args[0] is not read here; slots 1 to 7 hold tournament, progress, local player,
		// opponent, player map, level name and game version. A null progress marks a match outside
		// tournament play.
		tournament = (GLTournament) ScreenManager.Args[1];
		progress = (MultiplayerTournamentProgress) ScreenManager.Args[2];
		player = (GLPlayer) ScreenManager.Args[3];
		opponent = (GLPlayer) ScreenManager.Args[4];

		levelName = (string) ScreenManager.Args[6];

		report = new GameReport();
		overallProgress = PreferencesManager.LoadMultiplayerOverallTournamentProgress();

		players = (Dictionary<int, GLPlayer>)ScreenManager.Args[5];

		playersGameObjects = new Dictionary<int, GameObject>();

		// PUN routes RPCs by view id, so giving this view the same fixed id on every client lets
		// each controller receive the RPCs sent by its counterpart.
		photonView.viewID = 1;

		globalRulesActive = true;
		gameVersion = (int)ScreenManager.Args[7];

		// Every matching rule sets its flag; rules not listed here leave the flags unchanged.
		foreach (GLTournament.TournamentRule rule in tournament.Rules) {
			if (rule == GLTournament.TournamentRule.NO_SPECIALS) specialsDisabled = true;
			if (rule == GLTournament.TournamentRule.NO_KICKS) kicksDisabled = true;
			if (rule == GLTournament.TournamentRule.NO_PUWER_UPS) powerUpsDisabled = true;
			if (rule == GLTournament.TournamentRule.NO_PUWER_UPS_SPECIAL) powerUpsSpecialDisabled = true;
		}
	}		
	
	public override void Start () {
		base.Start ();
		// Every client starts in WAITING, and the ready window stays up until Ready moves it to
		// READY.
		state = GameState.WAITING;

		readyWindow = new ReadyWindow (
			new Rect(Screen.width / 2 - 140 * ratio, Screen.height / 2 - 172 * ratio, 280 * ratio, 345 * ratio),
			this.player,	this.opponent, this
		);
		
		if (progress != null) {
			wonWindow = new WonWindow(
				new Rect(Screen.width / 2 - 275 * ratio, Screen.height / 2 - 172 * ratio, 550 * ratio, 345 * ratio),
				this	
			);
			lostWindow = new LostWindow(
				new Rect(Screen.width / 2 - 275 * ratio, Screen.height / 2 - 172 * ratio, 550 * ratio, 345 * ratio),
				this, false	
			);
		} else {
			wonWindow = new WonWindow(
				new Rect(Screen.width / 2 - 275 * ratio, Screen.height / 2 - 172 * ratio, 550 * ratio, 345 * ratio),
				this	
			);
			lostWindow = new LostWindow(
				new Rect(Screen.width / 2 - 275 * ratio, Screen.height / 2 - 172 * ratio, 550 * ratio, 345 * ratio),
				this, false	
			);
		}
		diconnectedWindow = new DisconnectedWindow(
			new Rect(Screen.width / 2 - 140 * ratio, Screen.height / 2 - 139 * ratio, 280 * ratio, 278 * ratio)	
		);
		errorWindow = new GamePlayErrorWindow(
			new Rect(Screen.width / 2 - 140 * ratio, Screen.height / 2 - 139 * ratio, 280 * ratio, 278 * ratio),
			this	
		);
		
		// Pairs with Time.timeSinceLevelLoad in Update to estimate how long ago the socket last
		// received data.
		firstTimestamp = PhotonNetwork.networkingPeer.TimestampOfLastSocketReceive;
    	// Keeps the device screen awake for the whole match.
    	Screen.sleepTimeout = SleepTimeout.NeverSleep;   
	}

	public override void Ready() {
		Debug.Log("state " + state);
		// The guard makes repeated taps send only one ready signal per client.
		if (state == GameState.WAITING) {
			state = GameState.READY;
			// Counting locally first and then sending to Others means each client's counter
			// reaches Players.Count once every client has called Ready.
			RPCReady();
			photonView.RPC("RPCReady", PhotonTargets.Others);
		}
	}
    
    public override void GameStarted() {
    	base.GameStarted();

		GameObject playerObject;
		// The local ragdoll may not be registered yet; the special-skill activator is only read
		// when it was found.
		playersGameObjects.TryGetValue(this.player.PlayerId, out playerObject);
		this.playerGameObject = playerObject;
		if (playerObject != null) {
			SpecialSkillScript spScript = playerObject.GetComponent<SpecialSkillScript>();
			specialSkill = spScript.SpecialSkillActivator;
		}

		//set init lifes for players
		foreach(GLPlayer p in players.Values) {
			GameObject pGameObject;
			playersGameObjects.TryGetValue(p.PlayerId, out pGameObject);
			if (pGameObject != null) {
				// LifeChanged gets the fraction of life lost: Life 75 of LifeFull 100 sends 0.25.
				pGameObject.SendMessage("LifeChanged", 1f - p.Life / p.LifeFull);
			}
		}
    }
	
	public override void GameFinished(int playerId) {
		// The finish is sent to the other clients and also handled locally, so every client runs
		// RPCGameFinished for this playerId.
		photonView.RPC("RPCGameFinished", PhotonTargets.Others, playerId, false);
		RPCGameFinished(playerId, false);
	}
	
	public override void CloseGame() {
		PhotonNetwork.Disconnect();
		// The menu arguments depend on the outcome and on whether this was a tournament match: 4
		// or 5 with progress, 6 or 7 without.
		if (this.report.won)
		{
			object[] menuArgs = new object[1];
			if (this.progress != null)
			{
				menuArgs[0] = 4;
			}
			else
			{
				menuArgs[0] = 6;
			}
			ScreenManager.LoadLevel("Menu", menuArgs);
		}
		else
		{
			object[] menuArgs = new object[1];
			if (this.progress != null)
			{
				menuArgs[0] = 5;
			}
			else
			{
				menuArgs[0] = 7;
			}
			ScreenManager.LoadLevel("Menu", menuArgs);
		}
	}
	
	public override void MakeKickClockwise() {
		// Nothing is sent unless the kick is charged; resetting kickDeltaTime starts the next
		// charge.
		if (!player.isKickCharged()) return;
		player.kickDeltaTime = 0;
		player.IsKicking = true;
		// All also runs the handler on this client, so every client plays the sound, and the host,
		// whichever client it is, applies the kick.
		photonView.RPC("RPCMakeKickClockwise", PhotonTargets.All, player.PlayerId);
		soundScript.PlayKickSound();
	}
	
	public override void MakeKickCounterClockwise() {
		if (!player.isKickCharged()) return;
		player.kickDeltaTime = 0;
		player.IsKicking = true;
		photonView.RPC("RPCMakeKickCounterClockwise", PhotonTargets.All, player.PlayerId);
		soundScript.PlayKickSound();
	}
	
	public override void UpdatePlayerLife(int playerId, float lifeOpp) {
		base.UpdatePlayerLife(playerId, lifeOpp);
		// The base applies the life locally, and the RPC copies the same value to the other
		// clients.
		photonView.RPC("RPCUpdatePlayerLife", PhotonTargets.Others, playerId, lifeOpp);
	}
	
	public override void UpdatePlayerCombo(int playerId, int combo) {
		// Only the other clients receive the combo; the local value is left to the caller.
		photonView.RPC("RPCUpdatePlayerCombo", PhotonTargets.Others, playerId, combo);
	}
	
	public override void FireSpecialSkill() {
		// The local ragdoll fires straight away when control is enabled. The RPC then reaches the
		// host, which fires the skill on the sender's ragdoll.
		if (player.ControlEnabled)
			playerGameObject.SendMessage("FireSpecialSkill");
		photonView.RPC("RPCFireSpecialSkill", PhotonTargets.All, player.PlayerId);
	}
	
	public override void DefenseHit (Vector2 position) {
		// These hit events go to All, so each client, the sender included, runs the base effect
		// through the RPC handler.
		photonView.RPC("RPCDefenseHit", PhotonTargets.All, position);
	}
	
	public override void IncommingHit (int playerId, Vector2 position, bool kick) {
		photonView.RPC("RPCIncommingHit", PhotonTargets.All, playerId, position, kick);
	}
	
	public override void OutgoingHit (int playerId, Vector2 position, bool kick)
	{
		photonView.RPC("RPCOutgoingHit", PhotonTargets.All, playerId, position, kick);
	}
	
	[PunRPC]
	public virtual void RPCGameFinished (int playerId, bool disconnected)
	{
		// finishedCount rises on every call, even after the match is over.
		finishedCount++;
		// Removing an id that is not in alivePlayers does nothing, so repeated calls for the same
		// player are harmless.
		alivePlayers.Remove(playerId);
		
		// The match ends when the local player is out of life or at most one player is left. In a
		// two-player match, one removal is enough.
		if (Player.Life <= 0 || alivePlayers.Count <= 1)
		{
			// Only the first call that passes this check writes the report and rewards. Later
			// calls, including the ones Update keeps making after a timeout, return here.
			if (state == GameState.FINISHED || state == GameState.DISCONNECTED) return;
			state = GameState.FINISHED;
			report.duration = Time.time - playingStartTime;
			// A disconnect never counts as a win, even with life left.
			if (player.Life > 0 && !disconnected) report.won = true;
			report.healthRemaining = player.LifeRatioRemaining * 100f;
			report.opponentsHealthRemaining = opponent.LifeRatioRemaining * 100f;
			report.date = DateTime.Today.ToShortDateString();
			report.time = DateTime.Now.ToShortTimeString();
			
			if (progress != null)
			{
				report.opponentsName = opponent.Name;
				report.tournamentId = tournament.TournamentId;
				report.season = progress.tournamentPlayedTimes;
				
				// Tournament progress is saved first. The same report is then added again to
				// overallProgress below, so a tournament match is recorded in both.
				UpdateTournamentProgress(progress, report, tournament);
				
				PreferencesManager.PlayerDefinition.remainingMatches--;
				PreferencesManager.PlayerDefinition.remainingMatchesOld = PreferencesManager.PlayerDefinition.remainingMatches;
				PreferencesManager.PlayerDefinition.dateOld = DateTime.Today.Date.ToShortDateString();
				PreferencesManager.PlayerDefinition.boostRemaining--;
				if (PreferencesManager.PlayerDefinition.boostRemaining == 0) {
					PreferencesManager.PlayerDefinition.boostAttack = 0;
					PreferencesManager.PlayerDefinition.boostDefense = 0;
				}
				// Health drops by the life lost scaled to 10, then by the minutes played. For
				// example, Life 40 of 100 gives 6, and 150 s gives RoundToInt(2.5) = 2 under
				// Mathf's round-half-to-even.
				PreferencesManager.PlayerDefinition.health -= Mathf.RoundToInt((1f - Player.Life / Player.LifeFull) * 10f);
				PreferencesManager.PlayerDefinition.health -= Mathf.RoundToInt(playingDelta / 60f);
			}

			UpdateTournamentProgress(overallProgress, report, null);
			
			if (report.won) {
				reward = GLRewardCalculator.calculateReward(tournament.TournamentId, report.duration,
					player.LifeRatioRemaining, player.MaxCombo, player.Kicks);
				PreferencesManager.PlayerDefinition.money += reward;
				PreferencesManager.PlayerDefinition.moneyTotal += reward;
			}

			// calculate damage
			damage = 0;
			foreach (GLPlayer opp in players.Values) {
				// Damage adds up the fraction of life every other player lost. An opponent left at
				// 0.25 of its life adds 0.75.
				if (opp.PlayerId != player.PlayerId) damage += 1f - opp.LifeRatioRemaining;
			}

			// calculate XP points
			xpPoints = GLRewardCalculator.calculateXpPoints(tournament.TournamentId, report.duration,
				player.LifeRatioRemaining, damage, player.MaxCombo, player.Kicks);
			// A disconnected finish earns no XP, whatever the calculator returned.
			if (disconnected)
				xpPoints = 0;
			PreferencesManager.PlayerDefinition.ptsXP += xpPoints;

	    	PreferencesManager.SavePlayerDefinition();

			if (report.won) {
				InfinarioController.Instance.ReportWonOnlineGame(levelName,
						player.Level, player.HitLvl, player.DefenseLvl, player.SpecialLvl, player.SpeedLvl, player.SpecialSkillId,
						opponent.Level, opponent.HitLvl, opponent.DefenseLvl, opponent.SpecialLvl, opponent.SpeedLvl, opponent.SpecialSkillId,
						player.LifeRatioRemaining, disconnected);
			} else {
				InfinarioController.Instance.ReportLostOnlineGame(levelName, player.Level, player.HitLvl, player.DefenseLvl,
						player.SpecialLvl, player.SpeedLvl, player.SpecialSkillId,
						opponent.Level, opponent.HitLvl, opponent.DefenseLvl, opponent.SpecialLvl, opponent.SpeedLvl, opponent.SpecialSkillId,
						player.LifeRatioRemaining, disconnected);
			}

			// Reports the average of the per-second ping samples collected in Update.
			InfinarioController.Instance.ReportPing(pingSum / pingCount);
			
			if (report.won)
				wonWindow.Showing = true;
			else {
				// A disconnected loss shows the disconnected window on top of the lost window.
				if (disconnected) {
					diconnectedWindow.Showing = true;
				}
				lostWindow.Showing = true;
			}

			// Closes right away once two finishes have been counted by the time this block runs.
			// Otherwise Update closes the connection after one second in FINISHED.
			if (finishedCount == 2) {
				CloseConnection();
			}	
		}
	}

	/// <summary>
	/// The progress and tournament parameters hide the fields of the same names. The comparison
	/// with overallProgress below is what tells the two calls from RPCGameFinished apart.
	/// </summary>
	private void UpdateTournamentProgress(MultiplayerTournamentProgress progress, GameReport report, GLTournament tournament) {
		List<GameReport> gReportsList = new List<GameReport>();
		// A fresh progress may have no report array yet; an empty one lets AddRange work.
		if (progress.gamesReports == null) progress.gamesReports = new GameReport[0];
		gReportsList.AddRange(progress.gamesReports);
		gReportsList.Add(report);
		// The report is added by rebuilding the array with the new entry appended at the end.
		progress.gamesReports = gReportsList.ToArray();
		if (report.won)
		{
			progress.gamesWon++;
			// A win after a win extends the streak; a win after a loss restarts it at 1. Losses
			// below follow the same pattern.
			if (progress.lastGameWon) progress.gamesWonInRow++;
			else progress.gamesWonInRow = 1;
			progress.lastGameWon = true;
			// The result sound plays only for the overall progress, so it sounds once even when a
			// tournament progress is also updated.
			if (progress == overallProgress) soundScript.PlayWonSound();
		}
		else
		{
			progress.gamesLost++;
			if (!progress.lastGameWon) progress.gamesLostInRow++;
			else progress.gamesLostInRow = 1;
			progress.lastGameWon = false;
			if (progress == overallProgress) soundScript.PlayLostSound();
		}
		// Both counters rise together on every finished match recorded here.
		progress.gamesPlayed++;
		progress.gamesPlayedFinished++;
		PreferencesManager.SaveMultiplayerTournamentProgress(progress);
	}
	
	[PunRPC]
	public void RPCUpdatePlayerLife(int playerId, float lifeOpp) {
		GLPlayer player = null;
		GameObject playerGameObject = null;
		players.TryGetValue(playerId, out player);
		player.Life = lifeOpp;
		playersGameObjects.TryGetValue(playerId, out playerGameObject);
		// The ragdoll receives the fraction of life lost, matching GameStarted and RecoverLife.
		playerGameObject.SendMessage("LifeChanged", 1f - player.Life / player.LifeFull);

	}
	
	[PunRPC]
	public void RPCUpdatePlayerCombo(int playerId, int combo) {
		GLPlayer player = null;
		players.TryGetValue(playerId, out player);
		player.Combo = combo;
	}

	[PunRPC]
	public void RPCReady()
	{
		PlayersReadyCount ++;
		Debug.Log("count " + PlayersReadyCount + " " + Players.Count);
		
		// The host, with player id 1, waits until every client has checked in, then spawns one
		// network ragdoll per player. The other clients only switch to PLAYING and receive those
		// ragdolls through Photon.
		if (IsGameServer ()) {
			if (PlayersReadyCount != Players.Count)
				return;
			
			state = GameState.PLAYING;
			foreach(GLPlayer player in players.Values) {	
				// instantiating and setting things up
				Debug.Log("instantiating player "  + player.PlayerId);
				// The instantiation data holds 7 entries: player id, then fill RGB, then outline
				// RGB.
				object[] data = new object[7];
				data[0] = player.PlayerId;
				data[1] = player.ColorFill.r;
				data[2] = player.ColorFill.g;
				data[3] = player.ColorFill.b;
				data[4] = player.ColorOutline.r;
				data[5] = player.ColorOutline.g;
				data[6] = player.ColorOutline.b;
				ongoingInstantiationPlayerId = player.PlayerId;
				GameObject go;
				// The player with id 1 gets the player prefab and becomes the host's
				// playerGameObject; all others get the opponent prefab.
				if (player.PlayerId == 1) {
					// Spawn x is PlayerId * 3 - 3, so id 1 spawns at 0 and id 2 at 3.
					go = PhotonNetwork.Instantiate("RagdollPhotonPlayer4", new Vector3(player.PlayerId * 3 - 3, 0, 9), Quaternion.identity, 0, data);
					playerGameObject = go;
					playerGameObject.name = player.PlayerId.ToString();
				}
				else
					go = PhotonNetwork.Instantiate("RagdollPhotonOpponent4", new Vector3(player.PlayerId * 3 - 3, 0, 9), Quaternion.identity, 0, data);
				
				// The tag must be the numeric id, because the power-up code parses tags back into
				// player ids with int.Parse.
				go.tag = player.PlayerId.ToString();
				go.name = player.PlayerId.ToString();
				go.SendMessage("SetPlayer", player);
				RagdollScript script = (RagdollScript)(go.GetComponent(typeof(RagdollScript)));
				script.SetupBodyPartsTags(player.PlayerId);
			}
			
		} else {

			// Non-host clients spawn nothing here; they only leave READY once every ready signal
			// has arrived.
			if (PlayersReadyCount == Players.Count)
				//done at all clients
				state = GameState.PLAYING;
		}
	} 

	[PunRPC]
	public void RPCLoaded () {
		playersLoadedCount++;
		// Uses >= so extra loaded signals still leave playersLoaded true.
		if (playersLoadedCount >= Players.Count) playersLoaded = true;
	}
	
	[PunRPC]
	public void RPCMakeKickClockwise (int playerId) {
		// Every client plays the sound, but only the host updates the kicker's state and moves its
		// ragdoll.
		soundScript.PlayKickSound();
		if (!IsGameServer()) return;
		GameObject playerGameObject;
		playersGameObjects.TryGetValue(playerId, out playerGameObject);
		GLPlayer player = null;
		players.TryGetValue(playerId, out player);
		player.kickDeltaTime = 0;
		player.IsKicking = true;
		playerGameObject.SendMessage("MakeKickClockwise");
	}
	
	[PunRPC]
	public void RPCMakeKickCounterClockwise (int playerId) 
	{
		soundScript.PlayKickSound();
		if (!IsGameServer()) return;
		GameObject playerGameObject;
		playersGameObjects.TryGetValue(playerId, out playerGameObject);
		GLPlayer player = null;
		players.TryGetValue(playerId, out player);
		player.kickDeltaTime = 0;
		player.IsKicking = true;
		playerGameObject.SendMessage("MakeKickCounterClockwise");
	}
	
	[PunRPC]
	public void RPCFireSpecialSkill (int playerId) {
		Debug.Log("special RPC " + playerId);
		// Only the host forwards the skill to the ragdoll named by playerId.
		if (!IsGameServer()) return;
		GameObject playerGameObject;
		playersGameObjects.TryGetValue(playerId, out playerGameObject);
		playerGameObject.SendMessage("FireSpecialSkill");
	}
	
	public override bool IsGameServer() {
		// Host role is fixed by id: the client whose local player has id 1 acts as the game
		// server.
		return player.PlayerId == 1;
	}
	
	public override void SetInvisible(GLPlayer player)
	{
		// Each of these pairs applies the effect locally through the base and sends it to Others.
		// The remote handlers then apply it on their own copies.
		base.SetInvisible(player);
		photonView.RPC("RPCSetInvisible", PhotonTargets.Others, player.PlayerId);
	}

	public override void UnsetInvisible(GLPlayer player)
	{
		base.UnsetInvisible(player);
		photonView.RPC("RPCUnsetInvisible", PhotonTargets.Others, player.PlayerId);
	}

	public override void SetUntouchable(GLPlayer player)
	{
		base.SetUntouchable(player);
		photonView.RPC("RPCSetUntouchable", PhotonTargets.Others, player.PlayerId);
	}
	
	public override void UnsetUntouchable(GLPlayer player)
	{
		base.UnsetUntouchable(player);
		photonView.RPC("RPCUnsetUntouchable", PhotonTargets.Others, player.PlayerId);
	}

	public override void SetFireArms(GLPlayer player) {
		base.SetFireArms(player);
		photonView.RPC("RPCSetFireArms", PhotonTargets.Others, player.PlayerId);
	}
	
	public override void UnsetFireArms(GLPlayer player) {
		base.UnsetFireArms(player);
		photonView.RPC("RPCUnsetFireArms", PhotonTargets.Others, player.PlayerId);
	}

	public override void SetHeavy(GLPlayer player, bool others)
	{
		// With others true, the effect goes to every player except the given one. Heavy RPCs go to
		// All, but only the host's handler acts.
		if (others) {
			foreach (GameObject playerGameObject in playersGameObjects.Values) {
				if (int.Parse(playerGameObject.tag) != player.PlayerId) {
					photonView.RPC("RPCSetHeavy", PhotonTargets.All, int.Parse(playerGameObject.tag));
				}
			}
			// A green sound plays when the power-up belongs to this client's player, and a red one
			// when it hits this client as someone else's effect.
			if (IsPlayerOfClient(player)) soundScript.PlayPowerUpGreenSound();
			else soundScript.PlayPowerUpRedSound();
		} else {
			photonView.RPC("RPCSetHeavy", PhotonTargets.All, player.PlayerId);
			// When the collector makes itself heavy, only that collector's client hears the red
			// sound.
			if (IsPlayerOfClient(player)) soundScript.PlayPowerUpRedSound();
		}
	}
	
	public override void UnsetHeavy(GLPlayer player)
	{
		base.UnsetHeavy(player);	
		photonView.RPC("RPCUnsetHeavy", PhotonTargets.Others, player.PlayerId);
	}
	
	public override void SetFlexible(GLPlayer player, bool others)
	{
		if (others) {
			foreach (GameObject playerGameObject in playersGameObjects.Values) {
				if (int.Parse(playerGameObject.tag) != player.PlayerId) {
					photonView.RPC("RPCSetFlexible", PhotonTargets.All, int.Parse(playerGameObject.tag));
				}
			}
		} else {
			photonView.RPC("RPCSetFlexible", PhotonTargets.All, player.PlayerId);
		}
	}
	
	public override void UnsetFlexible(GLPlayer player)
	{
		// Unset has no base call here; the RPC to Others only reaches the host's handler when the
		// host is not the sender.
		photonView.RPC("RPCUnsetFlexible", PhotonTargets.Others, player.PlayerId);
	}
	
	public override void SetBig(GLPlayer player, bool others)
	{
		// Unlike Heavy and Flexible, Big is applied locally by the base and sent to Others, and
		// its handler runs on every client.
		base.SetBig(player, others);
		
		if (others) {
			foreach (GameObject playerGameObject in playersGameObjects.Values) {
				if (int.Parse(playerGameObject.tag) != player.PlayerId) {
					photonView.RPC("RPCSetBig", PhotonTargets.Others, int.Parse(playerGameObject.tag));
				}
			}
		} else {
			photonView.RPC("RPCSetBig", PhotonTargets.Others, player.PlayerId);
		}
	}

	public override void UnsetBig(GLPlayer player)
	{
		base.UnsetBig(player);
		photonView.RPC("RPCUnsetBig", PhotonTargets.Others, player.PlayerId);
	}
	
public override void SetSmall(GLPlayer player, bool others)
	{
		base.SetSmall(player, others);
		
		if (others) {
			foreach (GameObject playerGameObject in playersGameObjects.Values) {
				if (int.Parse(playerGameObject.tag) != player.PlayerId) {
					photonView.RPC("RPCSetSmall", PhotonTargets.Others, int.Parse(playerGameObject.tag));
				}
			}
			if (IsPlayerOfClient(player)) soundScript.PlayPowerUpGreenSound();
			else soundScript.PlayPowerUpRedSound();
		} else {
			photonView.RPC("RPCSetSmall", PhotonTargets.Others, player.PlayerId);
		}
	}

	public override void UnsetSmall(GLPlayer player)
	{
		base.UnsetSmall(player);
		photonView.RPC("RPCUnsetSmall", PhotonTargets.Others, player.PlayerId);
	}
	
	/// <summary>
	/// Upgrades are sent only to the other clients; the local change is left to the base or the
	/// caller.
	/// </summary>
	public override void AttackUpgrade(GLPlayer p)
	{
		photonView.RPC("RPCAttackUpgrade", PhotonTargets.Others, p.PlayerId);
	}
	
	public override void DefenseUpgrade(GLPlayer p)
	{
		photonView.RPC("RPCDefenseUpgrade", PhotonTargets.Others, p.PlayerId);
	}
	
	public override void KickUpgrade(GLPlayer p)
	{
		photonView.RPC("RPCKickUpgrade", PhotonTargets.Others, p.PlayerId);
	}
	
	public override void SetSwitchedControl(GLPlayer player, bool others) {
		if (others) {
			foreach (GameObject playerGameObject in playersGameObjects.Values) {
				if (int.Parse(playerGameObject.tag) != player.PlayerId) {
					photonView.RPC("RPCSetSwitchedControl", PhotonTargets.Others, int.Parse(playerGameObject.tag));
				}
			}
		} else {
			photonView.RPC("RPCSetSwitchedControl", PhotonTargets.Others, player.PlayerId);
		}
	}
	
	public override void UnsetSwitchedControl(GLPlayer player)
	{
		photonView.RPC("RPCUnsetSwitchedControl", PhotonTargets.Others, player.PlayerId);
	}
	
	public override void UseTeleport(int teleportId, int playerId) {
		// Teleports run only on the host; other clients ignore these calls.
		if (!IsGameServer()) return;
		base.UseTeleport(teleportId, playerId);
	}
	
	public override void EndTeleport(int teleportId, int playerId) {
		if (!IsGameServer()) return;
		base.EndTeleport(teleportId, playerId);
	}
	
	[PunRPC]
	public void RPCSetInvisible(int playerId) {
		GLPlayer p = null;
		players.TryGetValue(playerId, out p);
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("SetInvisible");
		// The invisibility effect is placed at the player's position with z fixed at -5.
		GameObject fxObject = CFX_SpawnSystem.GetNextObject(invisibilityEffect, true);
		fxObject.transform.position = new Vector3(p.Position.x, p.Position.y, -5);
	}
	
	[PunRPC]
	public void RPCUnsetInvisible(int playerId) {
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("UnsetInvisible");
	}
	
	[PunRPC]
	public void RPCSetUntouchable(int playerId) {
		GLPlayer p = null;
		players.TryGetValue(playerId, out p);
		p.untouchable = true;
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("SetUntouchable");
	}
	
	[PunRPC]
	public void RPCUnsetUntouchable(int playerId) {
		GLPlayer p = null;
		players.TryGetValue(playerId, out p);
		p.untouchable = false;
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("UnsetUntouchable");
	}
	
	[PunRPC]
	public void RPCSetFireArms(int playerId) {
		GLPlayer p = null;
		players.TryGetValue(playerId, out p);
		p.FireArms = true;
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("SetFireArms");
	}
	
	[PunRPC]
	public void RPCUnsetFireArms(int playerId) {
		GLPlayer p = null;
		players.TryGetValue(playerId, out p);
		p.FireArms = false;
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("UnsetFireArms");
	}
	
	[PunRPC]
	public void RPCDefenseHit (Vector2 position)
	{
		base.DefenseHit(position);
	}
	
	[PunRPC]
	public void RPCOutgoingHit (int playerId, Vector2 position, bool kick)
	{
		base.OutgoingHit(playerId, position, kick);
	}
	
	[PunRPC]
	public void RPCIncommingHit (int playerId, Vector2 position, bool kick)
	{
		base.IncommingHit(playerId, position, kick);
	}
	
	[PunRPC]
	public void RPCSetHeavy(int playerId) {
		// Heavy and Flexible handlers act only on the host, which applies them to the named
		// ragdoll.
		if (!IsGameServer()) return;
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("SetHeavy");
	}
	
	[PunRPC]
	public void RPCUnsetHeavy(int playerId) {
		if (!IsGameServer()) return;
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("UnsetHeavy");
	}
	
	[PunRPC]
	public void RPCSetFlexible(int playerId) {
		if (!IsGameServer()) return;
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("SetFlexible");
	}
	
	[PunRPC]
	public void RPCUnsetFlexible(int playerId) {
		if (!IsGameServer()) return;
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("UnsetFlexible");
	}
	
	[PunRPC]
	public void RPCSetBig(int playerId) {
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("SetBig");
		
		// While a player is big, every other ragdoll gets a hit multiplier of 3; RPCUnsetBig puts
		// it back to 1.
		foreach (GameObject other in playersGameObjects.Values) {
			if (int.Parse(other.tag) != playerId) {
				other.BroadcastMessage("SetHitMultiplier", 3f);
			}
		}
	}
	
	[PunRPC]
	public void RPCUnsetBig(int playerId) {
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("UnsetBig");
	
		foreach (GameObject other in playersGameObjects.Values) {
			if (int.Parse(other.tag) != playerId) {
				other.BroadcastMessage("SetHitMultiplier", 1f);
			}
		}		
	}
	
	[PunRPC]
	public void RPCSetSmall(int playerId) {
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("SetSmall");
	}

	[PunRPC]
	public void RPCUnsetSmall(int playerId) {
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("UnsetSmall");
	}
	
	[PunRPC]
	public void RPCSetSwitchedControl(int playerId) {
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("SetSwitchedControl");
	}
	
	[PunRPC]
	public void RPCUnsetSwitchedControl(int playerId) {
		GameObject playerObject = null;
		playersGameObjects.TryGetValue(playerId, out playerObject);
		playerObject.SendMessage("UnsetSwitchedControl");
	}
	
	[PunRPC]
	public void RPCAttackUpgrade(int playerId) {
		GLPlayer player = null;
		players.TryGetValue(playerId, out player);
		player.HitLvlPowerUp++;
		// The info text appears only on the client whose player received the upgrade, and it reads
		// this client's own level.
		if (IsPlayerOfClient(player)) {
			soundScript.PlayPowerUpGreenSound();
			GameObject playerObject = null;
			playersGameObjects.TryGetValue(this.player.PlayerId, out playerObject);
			playerObject.SendMessage("ShowPowerUpInfo", "+ " + this.player.HitLvlPowerUp + " " + lang.GetString("strength"));
		}
	}
	
	[PunRPC]
	public void RPCDefenseUpgrade(int playerId) {
		GLPlayer player = null;
		players.TryGetValue(playerId, out player);
		player.DefenseLvlPowerUp++;
		if (IsPlayerOfClient(player)) {
			soundScript.PlayPowerUpGreenSound();
			GameObject playerObject = null;
			playersGameObjects.TryGetValue(this.player.PlayerId, out playerObject);
			playerObject.SendMessage("ShowPowerUpInfo", "+ " + this.player.DefenseLvlPowerUp + " " + lang.GetString("endurance"));
		}
	}
	
	[PunRPC]
	public void RPCKickUpgrade(int playerId) {
		GLPlayer player = null;
		players.TryGetValue(playerId, out player);
		player.SpeedLvlPowerUp++;
		if (IsPlayerOfClient(player)) {
			soundScript.PlayPowerUpGreenSound();
			GameObject playerObject = null;
			playersGameObjects.TryGetValue(this.player.PlayerId, out playerObject);
			playerObject.SendMessage("ShowPowerUpInfo", "+ " + this.player.SpeedLvlPowerUp + " " + lang.GetString("kick"));
		}
	}

	public override void RecoverLife(GLPlayer player) {
		if (IsPlayerOfClient(player)) {
			// Restores 20% of LifeFull, capped at full. With LifeFull 100 and Life 90, the sum is
			// 110, so Life becomes 100.
			player.Life = Mathf.Min(player.Life + 0.2f * player.LifeFull, player.LifeFull);

			GameObject playerGameObject;
			playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
			playerGameObject.SendMessage("LifeChanged", 1f - player.Life / player.LifeFull);
			
			soundScript.PlayPowerUpGreenSound();
			// UpdatePlayerLife applies the new value through the base and sends it to the other
			// clients.
			UpdatePlayerLife(player.PlayerId, player.Life);
		}
	}
	
	public override void Recharge(GLPlayer player) {
		if (IsPlayerOfClient(player)) {
			// Only the owning client sets the kick timer to 10 and re-enables the special skill,
			// if there is one.
			player.kickDeltaTime = 10;
			if (specialSkill != null) specialSkill.Enabled = true;
			soundScript.PlayPowerUpGreenSound();
		}
	}

	public override GameObject FirePowerBall(GLPlayer player) {
		// Only the host spawns the ball that is handed to the ragdoll; non-host clients get null.
		if (IsGameServer()) {
			// Other clients receive only a position and spawn a local copy of the ball through
			// RPCPowerBallBlown.
			photonView.RPC("RPCPowerBallBlown", PhotonTargets.Others, player.Position.x, player.Position.y);
			GameObject blownPowerBall = (GameObject) GameObject.Instantiate(Resources.Load("PowerBall", typeof(GameObject)), player.Position, new Quaternion());
			GameObject playerGameObject;
			playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
			playerGameObject.SendMessage("PowerBallBlown", blownPowerBall);
			return blownPowerBall;
		}
		return null;
	}
	
	[PunRPC]
	public void RPCPowerBallBlown(float x, float y) {
		soundScript.PlayPowerBallSound();
		// Uses plain Instantiate, not PhotonNetwork, so this ball exists only on the receiving
		// client.
		Instantiate(Resources.Load("PowerBall", typeof(GameObject)), new Vector2(x, y), new Quaternion());
	}
	
	public override void DestroyPowerBall(GameObject powerBall)
	{
		// The ball is a local object, so a plain Destroy removes it on this client only.
		Destroy(powerBall);
	}
	
	public override void OnGUI () {
		base.OnGUI();

		// The ready window stays showing for as long as the state is WAITING.
		if (state == GameState.WAITING)
			readyWindow.Showing = true;

		if (state == GameState.READY)
			GUI.Label(new Rect(Screen.width * 0.5f - 150, Screen.height * 0.5f - 25, 300, 57), "Waiting for the opponent");

		GUI.Label(new Rect(Screen.width - 110 * ratio, Screen.height - 65 * ratio, 134 * ratio, 70 * ratio), string.Empty,
			labelRightStyle);
		GUI.Label(new Rect(Screen.width - 100 * ratio, Screen.height - 58 * ratio, 100 * ratio, 48 * ratio),
			"Ping: " + PhotonNetwork.GetPing());

		if (errorWindow != null && errorWindow.Showing) errorWindow.drawOnGUI ();
	}
	
	public override void Update() {
		base.Update();
		
		// Estimates the peer's current timestamp from the Start snapshot plus local elapsed ms.
		// For example, 100000 + 12300 = 112300, and a last receive at 110000 gives 2300 ms.
		int now = Mathf.RoundToInt(Time.timeSinceLevelLoad * 1000) + firstTimestamp; 
		
		int msSinceLastReceive = Mathf.Abs(now - PhotonNetwork.networkingPeer.TimestampOfLastSocketReceive);
		
		//send alive info 
		if (state == GameState.PLAYING || state == GameState.READY || state == GameState.WAITING)
			lastAliveInfoSent += Time.deltaTime;
		if (lastAliveInfoSent >= .5) {
			lastAliveInfoSent = 0;
			photonView.RPC("RPCAliveInfo", PhotonTargets.Others, player.PlayerId);
		}
		foreach (GLPlayer opp in opponents.Values) {
			if (state == GameState.PLAYING || state == GameState.READY || state == GameState.WAITING)
				opp.LastAliveInfoReceivedTime += Time.deltaTime;
			
			// After more than 7 s without a heartbeat, the code checks who lost the link. If
			// internet is available and data arrived within 5 s, the opponent is finished.
			// Otherwise this client finishes itself as disconnected.
			if (opp.LastAliveInfoReceivedTime > 7) {
				if (InternetChecker.InternetAllowed() && msSinceLastReceive < 5000) {
					alivePlayers.Remove(opp.PlayerId);
					RPCGameFinished(opp.PlayerId, false);
				} else {
					RPCGameFinished(player.PlayerId, true);
				}
			}
		}

		if (state == GameState.FINISHED) {
			closingConnectionDelta += Time.deltaTime;
			// Gives one second in FINISHED for the final RPCs to go out before disconnecting.
			if (closingConnectionDelta > 1) {
				CloseConnection();
			}
		}
		
		// Takes a ping sample at most once per second of level time.
		if (Time.timeSinceLevelLoad > lastSecondPing + 1) {
			lastSecondPing = Time.timeSinceLevelLoad;
			pingCount ++;
			pingSum += PhotonNetwork.GetPing();
		}
	}
	
	public override void ToxicFinished() {
		toxicPlayer = null;
		// The toxic ragdoll was created with PhotonNetwork.Instantiate, so it is removed with
		// PhotonNetwork.Destroy.
		PhotonNetwork.Destroy(toxicPlayerObject);
		// Resetting toxicDelta keeps ToxicStart idle until it is back at 2.
		toxicDelta = 0;
	}
	
	public override void ToxicStart() {
		if (toxicDelta < 2) return;

		// The toxic bot spawns only on the host, only in tournament 4, only while playing, and
		// only when none exists.
		if (IsGameServer() && tournament.TournamentId == 4
				&& state == GameState.PLAYING && ToxicPlayer == null) {
			GLPlayer toxic = new GLPlayer(0, 2, 0, 10, -100, new Color(0, 1, 0), new Color(0, 1, 0),
				-1, 0, 0, 0, 0, string.Empty);
			toxic.DifficultyLvl = 3;
			toxic.LifeFull = 10;
			toxic.Life = 10;
			toxic.LifeLast = 10;
			toxic.ControlEnabled = true;
			
			object[] data = new object[7];
			data[0] = toxic.PlayerId;
			data[1] = toxic.ColorFill.r;
			data[2] = toxic.ColorFill.g;
			data[3] = toxic.ColorFill.b;
			data[4] = toxic.ColorOutline.r;
			data[5] = toxic.ColorOutline.g;
			data[6] = toxic.ColorOutline.b;
			
			GameObject go = PhotonNetwork.Instantiate("RagdollPhotonToxic", new Vector3(-7, -6, 9), Quaternion.identity, 0, data);

			go.tag = toxic.PlayerId.ToString();
			// The bot script targets the host's ragdoll and player as its opponent.
			ComputerScript script = go.GetComponent<ComputerScript>();
			script.OpponentGameObject = playerGameObject;
			script.PlayerGameObject = go;
			script.Player = toxic;
			script.Opponent = Player;

			this.toxicPlayer = toxic;
			this.toxicPlayerObject = go;
		}
	}
	
	[PunRPC]
	public void RPCAliveInfo(int playerId) {
		GLPlayer player = null;
		// Heartbeats are looked up in opponents, so the sender id must be one of this client's
		// opponents.
		opponents.TryGetValue(playerId, out player);
		player.LastAliveInfoReceivedTime = 0;
	}

	public void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
			// Going to the background counts as a disconnected loss for the local player before
			// the network is dropped.
			RPCGameFinished(Player.PlayerId, true);
			PhotonNetwork.Disconnect();
		}
    }
    
	public void CloseConnection() {
		// Setting DISCONNECTED first makes repeat calls return early, and it also blocks any later
		// report in RPCGameFinished.
		if (state == GameState.DISCONNECTED) return;
		state = GameState.DISCONNECTED;
		PhotonNetwork.Disconnect();
		// The host created the player ragdolls, so it is the one that destroys them across the
		// network.
		if (IsGameServer()) {
			foreach (GameObject go in playersGameObjects.Values) {
				PhotonNetwork.Destroy(go);
			}
		}
	}
}
