using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleplayer controller: the local player is always id 1 and every other entry in the players
/// dictionary is spawned as a computer opponent.
/// </summary>
public class GameControllerSingleplayer : GameController {        
				
	private SingleplayerPauseWindow pauseWindow;
				
	public GameControllerSingleplayer() : base() {}
    
    //awake
    public override void Awake() {
    	// ScreenManager.Args must be filled by the caller in this order: [1] the player, [2] the
    	// players dictionary, [3] the level name, [4] the tournament. A wrong cast here throws
    	// before anything else is set up.
    	this.player = (GLPlayer) ScreenManager.Args[1];
		this.report = new GameReport();
		
		//load overall report - the stats
		this.overallProgress = PreferencesManager.LoadSingleplayerOverallProgress();
				
		this.players = (Dictionary<int, GLPlayer>) ScreenManager.Args[2];
		this.playersGameObjects = new Dictionary<int, GameObject>();  
		
		this.levelName = (string) ScreenManager.Args[3];
		this.tournament = (GLTournament) ScreenManager.Args[4];
		
		// Rules only ever switch flags on. A tournament can list several rules, and each one
		// disables its feature independently.
		this.globalRulesActive = true;
		//check if special power is permitted via tournament rule
		foreach (GLTournament.TournamentRule tRule in tournament.Rules) {
			if (tRule == GLTournament.TournamentRule.NO_SPECIALS) {
				specialsDisabled = true;
			} else if (tRule == GLTournament.TournamentRule.NO_KICKS) {
				kicksDisabled = true;
			} else if (tRule == GLTournament.TournamentRule.NO_PUWER_UPS) {
				powerUpsDisabled = true;
			} //rules can be combined, the all names have to be select in the tournament definition
		}
    }
    
    //start
    public override void Start() {
    	// base.Start() must run first because it computes ratio, which every window rectangle
    	// below is scaled by.
    	base.Start();	//get the ratio calculated - base.Start()
	    // Ready() spawns playerGameObject, so it has to come before the GetComponent call that
	    // reads the special skill from it.
	    this.Ready();   
	    //get the player specialSkill    
	    SpecialSkillScript spScript = this.playerGameObject.GetComponent<SpecialSkillScript>();
		// This can be null when the skill id has no activator; Recharge checks for that before
		// using it.
		this.specialSkill = spScript.SpecialSkillActivator;
		
		//add Won window
		this.wonWindow = new WonWindow(new Rect(Screen.width/2 - 275f*this.ratio, Screen.height/2 - 172f*this.ratio, 550f*this.ratio, 345f*this.ratio), this);
		//add Lost window
		this.lostWindow = new LostWindow(new Rect(Screen.width/2 - 275f*this.ratio, Screen.height/2 - 172f*this.ratio, 550f*this.ratio, 345f*this.ratio), this, true);
				
		this.pauseWindow = new SingleplayerPauseWindow(new Rect(Screen.width/2 - 140f*this.ratio, Screen.height/2 - 145f*this.ratio, 280f*this.ratio, 290f*this.ratio), this);
    }
	
	public override void RestartGame() {
		// The stored difficulty is 1-based while the level loader takes it 1 lower, so a restart
		// replays the same difficulty.
		ScreenManager.LoadLevelWithLoadingScreenSingleplayer("GamePlayLevel" + this.tournament.TournamentId, new object[] {this.opponent.DifficultyLvl - 1, this.tournament});
	}
    
	//ready
    public override void Ready() {
    	// The player with id 1 must be spawned before any computer, or a computer would get a null
    	// OpponentGameObject. Iteration order over the dictionary is not guaranteed to do that.
    	foreach (GLPlayer play in this.players.Values) {
    		//player on this level, that case the number 1 victim
    		ongoingInstantiationPlayerId = play.PlayerId;
    		
	        if (play.PlayerId == 1) {
		        // Spawn x spacing is 3 units per id. With 2 players, id 1 lands at 3-3-1.5 = -1.5
		        // and id 2 at 1.5.
		        this.playerGameObject = (GameObject) GameObject.Instantiate(Resources.Load("RagdollPhotonPlayer4", typeof(GameObject)), new Vector3(play.PlayerId * 3 - players.Count*1.5f - 1.5f, 0, 9f), new Quaternion());
		        // The tag holds the player id as text; the power-up handlers parse it back with
		        // int.Parse, so it must stay numeric.
		        playerGameObject.tag = play.PlayerId.ToString();
		        playerGameObject.SendMessage("SetPlayer", play);
	        
		        RagdollScript ragScript = playerGameObject.GetComponent<RagdollScript>();
				ragScript.PlayerId = play.PlayerId;   			
	        //all other are computer this time
	        } else {
	        	GameObject computerGameObject = (GameObject) GameObject.Instantiate(Resources.Load("RagdollPhotonComputer4", typeof(GameObject)), new Vector3(play.PlayerId * 3 - players.Count*1.5f - 1.5f, 0, 9f), new Quaternion());
	       		computerGameObject.tag = play.PlayerId.ToString();
	        	computerGameObject.SendMessage("SetPlayer", play);
	        	
	        	RagdollScript ragdoll = computerGameObject.GetComponent<RagdollScript>();
				ragdoll.PlayerId = play.PlayerId;
	        	
	        	//set also ComputerScript
	        	ComputerScript script = computerGameObject.GetComponent<ComputerScript>();
	        	// The computer targets the local player's object, which is why the local player
	        	// has to be spawned first.
	        	script.OpponentGameObject = this.playerGameObject;
	        	script.PlayerGameObject = computerGameObject;
	        	script.Player = play;
	        	script.Opponent = this.Player; 	
	        } //else other
        } //for each	
	        
	    this.state = GameController.GameState.PLAYING;    
    }
    
    //game finish
    public override void GameFinished(int playerId) {
    	// Guard so that repeated finish calls, such as several deaths in one frame, do not count
    	// the game or pay the reward twice.
    	if (this.state == GameController.GameState.FINISHED) {
    		return;
    	}
    		
    	this.state = GameController.GameState.FINISHED;
    	//measure the time
		this.report.duration = Time.time - this.playingStartTime;
    	
		//save game report
    	//did you win?
		if (player.Life > 0) {	//player was not hit by dmg it is in different way
    		report.won = true;
    	}
		//player life remaining, even if you lose there is damage that you noticed
    	report.healthRemaining = player.Life;
		
		
    	//add object to array
    	List<GameReport> reports = new List<GameReport>();
		//load game reports for current game, only for this level? this time all
    	
    	this.progress = overallProgress;
    	
    	//add object to array
    	if (progress.gamesReports == null) {
    		// A null history becomes an empty array, so the stored reports start with this one.
    		progress.gamesReports = new GameReport[0];
    	}
    	reports.AddRange(progress.gamesReports);
    	reports.Add(report);
    	//replace the stored reports
    	progress.gamesReports = reports.ToArray();
    	
    	
    	//add number of games
    	//did you win?
    	if (report.won) {
    		this.progress.gamesWon++;
    		
    		// The reward equals the opponent difficulty level, and XP is three times that. For
    		// example, difficulty 3 gives 3 money and 9 XP.
    		this.reward = 1 * opponent.DifficultyLvl;
		    PreferencesManager.PlayerDefinition.money += reward;
		    PreferencesManager.PlayerDefinition.moneyTotal += reward;		    
		    this.xpPoints = reward * 3;
	    	PreferencesManager.PlayerDefinition.ptsXP += xpPoints;
    		
    		//was the last game won as well
    		if (progress.lastGameWon) {
    			this.progress.gamesWonInRow++;
    		} else {
    			// A win after a loss restarts the streak at 1, not 0, because this game counts
    			// toward it.
    			this.progress.gamesWonInRow = 1;
    		}
    		//update to the last game result
    		this.progress.lastGameWon = true;
    		    		
    		soundScript.PlayWonSound();
    		
    		// The win report sends the player's remaining life, while the loss report sends the
    		// opponent's.
    		InfinarioController.Instance.ReportWonTrainingGame(opponent.DifficultyLvl, this.levelName, player.LifeRatioRemaining, !this.SpecialsDisabled, player.SpecialSkillId, !this.powerUpsDisabled);
    	} else {
    		this.progress.gamesLost++;
    		
    		//was the last game lost as well
    		if (!progress.lastGameWon) {
    			this.progress.gamesLostInRow++;
    		} else {	//it was not
    			this.progress.gamesLostInRow = 1;
    		}    		
     		//update to the last game result
    		this.progress.lastGameWon = false;
    		soundScript.PlayLostSound();
    		
    		InfinarioController.Instance.ReportLostTrainingGame(opponent.DifficultyLvl, this.levelName, opponent.LifeRatioRemaining, !this.SpecialsDisabled, player.SpecialSkillId, !this.powerUpsDisabled);
    	}
		progress.gamesPlayed++;
    	progress.gamesPlayedFinished++;
    	
    	//save to file
		PreferencesManager.SaveSingleplayerOverallProgress(progress);
		//save the player's money
		PreferencesManager.SavePlayerDefinition();
    	
	    //show finish screen
    	if (report.won) {
			wonWindow.Showing = true;
    	} else {
    		lostWindow.Showing = true;
    	}    	
    }
    
    //closeGame
    public override void CloseGame() {
		if (report.won) {
			// The menu argument tells the menu which result screen to open: 2 after a win, 3 after
			// a loss.
			ScreenManager.LoadLevel("Menu", new object[] {2});
		} else {
			ScreenManager.LoadLevel("Menu", new object[] {3});
		}
    }
  
    
    //IncommingHit
    public override void IncommingHit(int playerId, Vector2 position, bool kick) {
    	//play effects
    	base.IncommingHit(playerId, position, kick);
    	
    	GameObject playerGameObject = null;
		//if all players are in this dictionary           
		playersGameObjects.TryGetValue(playerId, out playerGameObject);
    	// Id 1 is the local player, whose hit effects come from base.IncommingHit, so only
    	// computer objects get the message.
    	if (playerId != 1 && playerGameObject != null) {
	    	playerGameObject.SendMessage("IncommingHit");
	    }
    }
   
    
    //OutgoingHit
    public override void OutgoingHit(int playerId, Vector2 position, bool kick) {
    	//play effects
    	base.OutgoingHit(playerId, position, kick);
    	
    	GameObject playerGameObject = null;
		//if all players are in this dictionary           
		playersGameObjects.TryGetValue(playerId, out playerGameObject);
    	if (playerId != 1 && playerGameObject != null) {
	    	playerGameObject.SendMessage("OutgoingHit");
	    }
    }
    
    //clockwise
    public override void MakeKickClockwise() {
		//am I in charge?
		if (!player.isKickCharged()) {
			//can not make another kick
			return;
		}
		
		// The charge is consumed even when control is disabled, so a blocked kick still costs the
		// recharge.
		player.kickDeltaTime = 0;	        
		player.IsKicking = true;
   
    	//can I move?
    	if (player.ControlEnabled) {
	        //update player
	        playerGameObject.SendMessage("MakeKickClockwise");
	        //sound
	        soundScript.PlayKickSound();
        }
    }
    
    //counterclockwise
    public override void MakeKickCounterClockwise() {
		//am I in charge?
		if (!player.isKickCharged()) {
			//can not make another kick
			return;
		}
		
		player.kickDeltaTime = 0;	        
		player.IsKicking = true;
    	
    	//can I move?
    	if (player.ControlEnabled) {
	        //update player
	        playerGameObject.SendMessage("MakeKickCounterClockwise");
	        //sound
	        soundScript.PlayKickSound();
        }
    }
    
    //ignite specialskill
    public override void FireSpecialSkill() {
    	//can I move?
    	if (player.ControlEnabled) {
	        //update player
	        playerGameObject.SendMessage("FireSpecialSkill");      
        }
    }
    
    //RecoverLife
    public override void RecoverLife(GLPlayer player) {
		// Heals 20% of full life, capped at full. For example, with LifeFull 10 and Life 9, Life
		// becomes 10 and not 11.
		player.Life = Mathf.Min(player.Life + 0.2f * player.LifeFull, player.LifeFull);
		    	
    	GameObject playerGameObject = null;
		//if all players are in this dictionary           
		playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
		
    	// This throws if the id is missing from playersGameObjects, because TryGetValue leaves the
    	// object null.
    	playerGameObject.SendMessage("LifeChanged", 1 - (player.Life / player.LifeFull));
	    //if is player of of client do sound effects
	    if (this.IsPlayerOfClient(player)) {
	        //sound
	        soundScript.PlayPowerUpGreenSound();
	    }
    }
    
    //Recharge
    public override void Recharge(GLPlayer player) {
    	//can you fire kicking strokes?
		player.kickDeltaTime = 10;
		
		//can you fire special skill?
	   	if (specialSkill != null) {
	    	specialSkill.Enabled = true;
    	}
    	
    	//if is player of of client do sound effects
	    if (this.IsPlayerOfClient(player)) {
	        //sound
	        soundScript.PlayPowerUpGreenSound();
	    }
    }
		
	//SetHeavy
    public override void SetHeavy(GLPlayer player, bool others) {
    	//am I on effect of other player?
    	if (others) {
    		foreach (GameObject objects in playersGameObjects.Values) {
    			//do not set "HEAVY" of the same player
    			if (int.Parse(objects.tag) != player.PlayerId) {
    				objects.SendMessage("SetHeavy");
    			}
    		}
    		
		    //if is player of of client do sound effects
		    if (this.IsPlayerOfClient(player)) {
		        //sound
		        soundScript.PlayPowerUpGreenSound();
		    } else {
		    	//bad situation for other player than player of the client
		    	soundScript.PlayPowerUpRedSound();
		    }
    		
    	} else {
    		GameObject playerGameObject = null;
			//if all players are in this dictionary           
			playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
	        playerGameObject.SendMessage("SetHeavy");
	        
		    //if is player of of client do sound effects
		    if (this.IsPlayerOfClient(player)) {
		        //sound
		        soundScript.PlayPowerUpRedSound();
		    }
	    	
    	}
    }
    
    //SetFlexible
    public override void SetFlexible(GLPlayer player, bool others) {
    	//am I on effect of other player?
    	if (others) {
    		foreach (GameObject objects in playersGameObjects.Values) {
    			//do not set "FLEXIBLE" of the same player
    			if (int.Parse(objects.tag) != player.PlayerId) {
    				objects.SendMessage("SetFlexible");
    			}
    		}
    		
		    //if is player of of client do sound effects
		    if (this.IsPlayerOfClient(player)) {
		        //sound
		        soundScript.PlayPowerUpGreenSound();
		    } else {
		    	//bad situation for other player than player of the client
		    	soundScript.PlayPowerUpRedSound();
		    }
    		
    	} else {
    		GameObject playerGameObject = null;
			//if all players are in this dictionary           
			playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
	        playerGameObject.SendMessage("SetFlexible");
	        
		    //if is player of of client do sound effects
		    if (this.IsPlayerOfClient(player)) {
		        //sound
		        soundScript.PlayPowerUpRedSound();
		    }
    	}
    }
    
    //SetBig
    public override void SetBig(GLPlayer player, bool others) {
        	//am I on effect of other player?
    	if (others) {
    		foreach (GameObject objects in playersGameObjects.Values) {
    			//do not set "BIG" of the same player
    			if (int.Parse(objects.tag) != player.PlayerId) {
    				objects.SendMessage("SetBig");
    			}
    		}
    	} else {
    		GameObject playerGameObject = null;
			//if all players are in this dictionary           
			playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
	        playerGameObject.SendMessage("SetBig");
	        
	        //change the dmg that player will give off
	        foreach (GameObject objects in playersGameObjects.Values) {
    			//hurting other player
    			if (int.Parse(objects.tag) != player.PlayerId) {
    				// While a player is big, everyone else gets hit multiplier 3; UnsetBig puts
    				// them back to 1.
    				objects.BroadcastMessage("SetHitMultiplier", 3f);
    			}
    		}
    	}
    }
        
    //SetSmall
    public override void SetSmall(GLPlayer player, bool others) {
	    //am I on effect of other player?
    	if (others) {
    		foreach (GameObject objects in playersGameObjects.Values) {
    			//do not set "SMALL" of the same player
    			if (int.Parse(objects.tag) != player.PlayerId) {
    				objects.SendMessage("SetSmall");
    			}
    		}
    		
    	    //if is player of of client do sound effects
		    if (this.IsPlayerOfClient(player)) {
		        //sound
		        soundScript.PlayPowerUpGreenSound();
		    } else {
		    	//bad situation for other player than player of the client
		    	soundScript.PlayPowerUpRedSound();
		    }
    	} else {
    		GameObject playerGameObject = null;
			//if all players are in this dictionary           
			playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
	        playerGameObject.SendMessage("SetSmall");
    	}
    }
    
    //UnsetBig
    public override void UnsetBig(GLPlayer player) {
    	GameObject playerGameObject = null;
		//if all players are in this dictionary           
		playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
        playerGameObject.SendMessage("UnsetBig");
        
    	//change the dmg back, that player will give off
        foreach (GameObject objects in playersGameObjects.Values) {
			//set back dmg for other player
			if (int.Parse(objects.tag) != player.PlayerId) {
				// This resets the multiplier to 1 unconditionally, so it would also cancel any
				// other multiplier that was active.
				objects.BroadcastMessage("SetHitMultiplier", 1f);
			}
		}        
    }
    
    //AttackUpgrade
    public override void AttackUpgrade(GLPlayer player) {
        player.HitLvlPowerUp = player.HitLvlPowerUp + 1;
	    //if is player of of client do sound effects
	    if (this.IsPlayerOfClient(player)) {
	        //sound
	        soundScript.PlayPowerUpGreenSound();
	        
	        GameObject playerGameObject = null;
			//if all players are in this dictionary           
			playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
			
			// The shown number is the new, already incremented power-up level.
			playerGameObject.SendMessage("ShowPowerUpInfo", "+ " + player.HitLvlPowerUp + " " + this.lang.GetString("strength"));	        
	        
	    }	
    }
    
    //DefenseUpgrade
    public override void DefenseUpgrade(GLPlayer player) {
        player.DefenseLvlPowerUp = player.DefenseLvlPowerUp + 1;
	    //if is player of of client do sound effects
	    if (this.IsPlayerOfClient(player)) {
	        //sound
	        soundScript.PlayPowerUpGreenSound();
	        
	        GameObject playerGameObject = null;
			//if all players are in this dictionary           
			playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
			
	        playerGameObject.SendMessage("ShowPowerUpInfo", "+ " + player.DefenseLvlPowerUp + " " + this.lang.GetString("endurance"));	        
	    }	
    }
    
    //KickUpgrade
    public override void KickUpgrade(GLPlayer player) {
        player.SpeedLvlPowerUp = player.SpeedLvlPowerUp + 1;
	    //if is player of of client do sound effects
	    if (this.IsPlayerOfClient(player)) {
	        //sound
	        soundScript.PlayPowerUpGreenSound();
	        
	        GameObject playerGameObject = null;
			//if all players are in this dictionary           
			playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
			
	        playerGameObject.SendMessage("ShowPowerUpInfo", "+ " + player.SpeedLvlPowerUp + " " + this.lang.GetString("kick"));	        	        
	        }
    }
    
    //SetSwitchedControl
    public override void SetSwitchedControl(GLPlayer player, bool others) {
	    if (others) {
    		foreach (GameObject objects in playersGameObjects.Values) {
    			//do not set "SWITCHED" of the same player
    			if (int.Parse(objects.tag) != player.PlayerId) {
    				objects.SendMessage("SetSwitchedControl");
    			}
    		}
    	} else {
    		GameObject playerGameObject = null;
			//if all players are in this dictionary           
			playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
	        playerGameObject.SendMessage("SetSwitchedControl");
    	}
    }
    
    //FirePowerBall
    //return the power ball object (because it is not synched => created on every device)
    public override GameObject FirePowerBall(GLPlayer player) {
    	// The ball is created only on this device and is not synchronised, so the caller owns it
    	// and has to destroy it through DestroyPowerBall.
    	GameObject powerBallGameObject = (GameObject) GameObject.Instantiate(Resources.Load("PowerBall", typeof(GameObject)), player.Position, new Quaternion());
    	//send message to the player - to display the animation - playerId is the local id of player
    	GameObject playerGameObject = null;
		//if all players are in this dictionary           
		playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
        playerGameObject.SendMessage("PowerBallBlown", powerBallGameObject);
        
        return powerBallGameObject;
    }
    
    //destroyPowerBall
    public override void DestroyPowerBall(GameObject powerBall) {
		UnityEngine.Object.Destroy(powerBall);
    }
        	
    //OnGUI
    public override void OnGUI() {
    	base.OnGUI();
    	
    	//rounds
		GUI.Label(new Rect(Screen.width - 110*ratio, Screen.height - 65*ratio, 134*ratio, 70*ratio), string.Empty, labelRightStyle);
		
		//pause button
    	if (GUI.Button(new Rect(Screen.width - 67*ratio, Screen.height - 58*ratio, 57*ratio, 48*ratio), this.i_pause)) {
    		//pause the game
    		state = GameController.GameState.PAUSED;
			// A time scale of 0 freezes physics and Time-based logic until the pause window
			// restores it.
			Time.timeScale = 0f;
			pauseWindow.Showing = true;
    	}    	

		//panels
    	//show window if something to be shown
    	if (this.pauseWindow != null && this.pauseWindow.Showing) {
    		this.pauseWindow.drawOnGUI();
    	}
    }
    
    //Update
    public override void Update() {
    	base.Update();
    }
    
    //toxic //make a bad oponent that messes with the other players
	public override void ToxicFinished() {
		//remove the toxic player
		toxicPlayer = null;
		// toxicDelta is reset to 0 so that ToxicStart waits again before the next toxic spawn.
		UnityEngine.Object.Destroy(toxicPlayerObject);
		toxicDelta = 0;
	}
	
	public override void ToxicStart() {
		//some pause than another toxic
		if (toxicDelta < 2) {
			return;
		}
		
		//so It's the toxic level, and the game is on, and there is not toxic in this game
		if (tournament.TournamentId == 4 && this.state == GameController.GameState.PLAYING && this.ToxicPlayer == null) {
			GLPlayer toxicPlayerHelper = new GLPlayer(0, 2, 0, 10, -100, new Color(0,1,0), new Color(0,1,0), -1, 0, 0, 0, 0, string.Empty);
			toxicPlayerHelper.DifficultyLvl = 3;
			toxicPlayerHelper.LifeFull = 10;
			toxicPlayerHelper.Life = 10;
			toxicPlayerHelper.LifeLast = 10;
			toxicPlayerHelper.ControlEnabled = true;
			
			// The spawn point sits off to the side, away from the regular player spawn row.
			GameObject computerGameObject = (GameObject) GameObject.Instantiate(Resources.Load("RagdollPhotonToxic"  , typeof(GameObject)), new Vector3(-7, -6, 9f), new Quaternion());
			// The tag comes from the id given to the GLPlayer constructor. It is not added to
			// playersGameObjects, so the power-up loops skip the toxic player.
			computerGameObject.tag = toxicPlayerHelper.PlayerId.ToString();
			
	       	ComputerScript script = computerGameObject.GetComponent<ComputerScript>();
	       	script.OpponentGameObject = this.playerGameObject;
	       	script.PlayerGameObject = computerGameObject;
	       	script.Player = toxicPlayerHelper;
	       	script.Opponent = this.Player;
	       	
	       	this.toxicPlayer = toxicPlayerHelper;
	       	toxicPlayerObject = computerGameObject;
		}
	}	
}
