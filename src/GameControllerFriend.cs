/*
 * Runs a friend match on top of GameControllerMultiplayer. Awake reads match settings from
 * ScreenManager.Args by position, and the tournament's rules can only switch features off. The
 * finish RPC ends the game once the local player is dead or at most one player remains. It then
 * reports the result, shows the finish window and leaves the friend room through
 * FriendConnectionManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameControllerFriend : GameControllerMultiplayer {

	/// <summary>
	/// Arg positions: 1 power-ups enabled and 2 specials enabled (both negated into "disabled"
	/// flags), 3 local player, 4 opponent, 5 players by id, 6 level name, 7 tournament, 8 game
	/// version. Args[0] is not read here.
	/// </summary>
	public override void Awake () { 
		powerUpsDisabled = !(bool)ScreenManager.Args[1];
		specialsDisabled = !(bool)ScreenManager.Args[2];
		player = (GLPlayer)ScreenManager.Args[3];
		opponent = (GLPlayer)ScreenManager.Args[4];
		levelName = (string)ScreenManager.Args[6];

		report = new GameReport();

		overallProgress = PreferencesManager.LoadMultiplayerOverallTournamentProgress();
		players = (Dictionary<int,GLPlayer>) ScreenManager.Args[5];
		playersGameObjects = new Dictionary<int, GameObject>();

		// The view id is fixed so that both clients address the same view when sending RPCs.
		photonView.viewID = 1;
		tournament = (GLTournament) ScreenManager.Args[7];
		gameVersion = (int)ScreenManager.Args[8];

		globalRulesActive = true;
		// Rules only ever set flags to true. Example: args enabling specials plus a NO_SPECIALS
		// rule still ends with specialsDisabled true.
		foreach (GLTournament.TournamentRule rule in tournament.Rules) {
			if (rule == GLTournament.TournamentRule.NO_SPECIALS) {
				specialsDisabled = true;
			}
			if (rule == GLTournament.TournamentRule.NO_KICKS) {
				kicksDisabled = true;
			}
			if (rule == GLTournament.TournamentRule.NO_PUWER_UPS) {
				powerUpsDisabled = true;
			}
		}
    }

	/// <summary>
	/// base.Start runs first. The window is 550x278 scaled by ratio and centred on the screen.
	/// </summary>
	public override void Start() {
		base.Start ();
		finishWindow = new TrainingFinishWindow (new Rect (Screen.width / 2 - 275 * ratio, Screen.height / 2 - 139 * ratio, 550 * ratio, 278 * ratio), this);
	}

	/// <summary>
	/// Runs for each finish report. The state guard makes the end-of-game block run only once. The
	/// game counts as won only if the local player is still alive and the finish was not a
	/// disconnect.
	/// </summary>
	[PunRPC]
	public override void RPCGameFinished(int playerId, bool disconnected){
		report.won = false;
		report.duration = Time.time - playingStartTime;
		finishedCount++; 

		alivePlayers.Remove(playerId);
		if (((Player.Life <= 0) || (alivePlayers.Count <= 1))) {
			if ((state != GameState.FINISHED && state != GameState.DISCONNECTED)) {
				state = GameState.FINISHED;
				
				if (player.Life > 0 && !disconnected) {
					report.won = true;
				}
				
				// damage sums the life lost by every other player, e.g. one opponent with 0.25
				// life remaining adds 0.75.
				this.damage = 0;
				foreach (GLPlayer p in players.Values) {
					if (p.PlayerId != this.player.PlayerId) {
						this.damage += ( 1 - p.LifeRatioRemaining );
					}
				}
				
				// The player definition is saved before the result is reported.
				PreferencesManager.SavePlayerDefinition();
				if (report.won){

					InfinarioController.Instance.ReportWonFriendGame(levelName, 
					                                           player.Level, 
					                                           player.HitLvl,
					                                           player.DefenseLvl,
					                                           player.SpecialLvl,
					                                           player.SpeedLvl,
					                                           player.SpecialSkillId, 
					                                           opponent.Level,
					                                           opponent.HitLvl,
					                                           opponent.DefenseLvl,
					                                           opponent.SpecialLvl,
					                                           opponent.SpeedLvl,
					                                           opponent.SpecialSkillId,
					                                           player.LifeRatioRemaining,
					                                           disconnected);

				} else {

					InfinarioController.Instance.ReportLostFriendGame(levelName, 
					                                           player.Level, 
					                                           player.HitLvl,
					                                           player.DefenseLvl,
					                                           player.SpecialLvl,
					                                           player.SpeedLvl,
					                                           player.SpecialSkillId, 
					                                           opponent.Level,
					                                           opponent.HitLvl,
					                                           opponent.DefenseLvl,
					                                           opponent.SpecialLvl,
					                                           opponent.SpeedLvl,
					                                           opponent.SpecialSkillId,
					                                           player.LifeRatioRemaining,
					                                           disconnected);

				}

				// A disconnect loss also shows the disconnect window; the finish window is shown
				// in every case.
				if (report.won){
					finishWindow.Showing = true;
				} else {
					if (disconnected) {
						diconnectedWindow.Showing = true;
					}
					finishWindow.Showing = true;
				}

				FriendConnectionManager.Instance.Disconnect();
			}
		}
	}
}
