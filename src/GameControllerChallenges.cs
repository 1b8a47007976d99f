/*
 * Runs a single-player challenge match. Awake reads the local player, the id-keyed players, the
 * level name and the challenge from ScreenManager.Args. It turns the challenge rules into
 * disabled-feature flags and gathers every player other than id 1 as a computer opponent. Start
 * spawns the ragdolls through Ready, binds the special skill and builds the result, pause and
 * instructions windows. Each frame Update tests the challenge goal and calls GameFinished, which
 * settles the shared completed flag, fills the report, saves progress and shows the won or lost
 * window. The power-up methods route effects to spawned objects by player id, and OnGUI draws the
 * pause button and the goal counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameControllerChallenges : GameController {

    private SingleplayerPauseWindow pauseWindow;

    private ChallengeInstructionsWindow instructionsWindow;

    /// <summary>
    /// Starts true. Only the goal checks in Update and GameFinished set it to false, so a match
    /// that ends without any check clearing it counts as won.
    /// </summary>
    private bool completed = true;

    /// <summary>
    /// The challenge taken from Args slot 5. Its type decides which goal checks run in Update,
    /// GameFinished and OnGUI. Its tournamentId picks the restart scene, and its orderId is the
    /// progress value saved on a win.
    /// </summary>
    private GLChallenge challenge;

	public GameControllerChallenges() {

	}

	public override void Awake() {

        // Args slot 1 holds the local player, slot 2 the players keyed by id, slot 3 the level
        // name and slot 5 the challenge; slots 0 and 4 are not read here.
        player = (GLPlayer)ScreenManager.Args[1];
        report = new GameReport();

        overallProgress = PreferencesManager.LoadSingleplayerOverallProgress();
        
        players = (Dictionary<int, GLPlayer>)ScreenManager.Args[2];
        
        playersGameObjects = new Dictionary<int, GameObject>();

        levelName = (string)ScreenManager.Args[3];

        this.challenge = (GLChallenge)ScreenManager.Args[5];
        // Each matching rule only switches its feature off. Nothing here turns a feature back on,
        // so a repeated rule has no further effect.
        foreach (GLTournament.TournamentRule rule in challenge.rules)
        {
            if (rule == GLTournament.TournamentRule.NO_SPECIALS)
            {
                specialsDisabled = true;
            }
            if (rule == GLTournament.TournamentRule.NO_KICKS)
            {
                kicksDisabled = true;
            }
            if (rule == GLTournament.TournamentRule.NO_PUWER_UPS)
            {
                powerUpsDisabled = true;
            }
        }

        // Every player whose id is not 1 becomes an opponent and is moved to clan 2. Id 1 is
        // treated as the local human throughout, for example in Ready and in the hit forwarding
        // below.
        opponents = new Dictionary<int, GLPlayer>();
        foreach (GLPlayer p in players.Values)
        {
            if (p.PlayerId != 1)
            {
                opponents.Add(p.PlayerId, p);
                p.Clan = 2;
            }
        }
	}

    public override void Start()
    {
        base.Start();

        // Ready must run before the special skill lookup, because Ready is what assigns
        // playerGameObject.
        Ready();

        SpecialSkillScript spScript = playerGameObject.GetComponent<SpecialSkillScript>();
        specialSkill = spScript.SpecialSkillActivator;
        
        // Each window is 280 by 290 units scaled by ratio and centred: its left edge sits
        // 140*ratio left of screen centre and its top 145*ratio above it.
        wonWindow = new ChallengeWonWindow(new Rect(Screen.width / 2 - 140 * ratio, Screen.height / 2 - 145 * ratio, 280 * ratio, 290 * ratio), this);
        lostWindow = new ChallengeLostWindow(new Rect(Screen.width / 2 - 140 * ratio, Screen.height / 2 - 145 * ratio, 280 * ratio, 290 * ratio), this);
        pauseWindow = new SingleplayerPauseWindow(new Rect(Screen.width / 2 - 140 * ratio, Screen.height / 2 - 145 * ratio, 280 * ratio, 290 * ratio), this);
        instructionsWindow = new ChallengeInstructionsWindow(new Rect(Screen.width / 2 - 140 * ratio, Screen.height / 2 - 145 * ratio, 280 * ratio, 290 * ratio), this, challenge);
        instructionsWindow.Showing = true;
        showingOpponentStatus = false;
        // playingStartTime is the reference for the countdown in OnGUI, the time goals in Update
        // and report.duration in GameFinished.
        playingStartTime = Time.time;
    }

	/// <summary>
	/// Spawns one ragdoll per player, each inside its own PlayerHolder placed at the same point. Id
	/// 1 gets the human prefab and is stored in playerGameObject. Every other id gets the computer
	/// prefab, wired to the human as its target.
	/// </summary>
	public override void Ready() {
        // The loop variable shadows the player field, so inside the loop player means the one
        // being spawned. Player on the opponent branch is the base member, not this variable.
        foreach (GLPlayer player in players.Values) {
            ongoingInstantiationPlayerId = player.PlayerId;

            if (player.PlayerId == 1) {
                // Spawn x is id*3 - count*1.5 - 1.5, which spreads players 3 units apart around
                // zero. With two players, id 1 lands at -1.5 and id 2 at 1.5; with three, they
                // land at -3, 0 and 3.
                this.playerGameObject = (GameObject)GameObject.Instantiate(Resources.Load("RagdollPhotonPlayer4", typeof(GameObject)), new Vector3(player.PlayerId * 3 - players.Count * 1.5f - 1.5f, 0f, 9f), new Quaternion());
                // The tag carries the id as text; the power-up methods read it back with int.Parse
                // to tell the spawned objects apart.
                playerGameObject.tag = player.PlayerId.ToString();
                playerGameObject.SendMessage("SetPlayer", player);
                RagdollScript ragdollScript = playerGameObject.GetComponent<RagdollScript>();
                ragdollScript.PlayerId = player.PlayerId;

                GameObject playerHolder = (GameObject)GameObject.Instantiate(Resources.Load("PlayerHolder", typeof(GameObject)), new Vector3(player.PlayerId * 3 - players.Count * 1.5f - 1.5f, 0f, 9f), new Quaternion());
                   
                playerGameObject.transform.parent = playerHolder.transform;
            }
            else {
                GameObject opponentGameObject = (GameObject)GameObject.Instantiate(Resources.Load("RagdollPhotonComputer4", typeof(GameObject)), new Vector3(player.PlayerId * 3 - players.Count * 1.5f - 1.5f, 0f, 9f), new Quaternion());
                opponentGameObject.tag = player.PlayerId.ToString();
                opponentGameObject.name = "opponent" + player.PlayerId.ToString();
                opponentGameObject.SendMessage("SetPlayer", player);
                RagdollScript ragdollScript = opponentGameObject.GetComponent<RagdollScript>();
                ragdollScript.PlayerId = player.PlayerId;

                ComputerScript computerScript = opponentGameObject.GetComponent<ComputerScript>();
                // The computer's target is whatever playerGameObject holds at this moment, so
                // player 1 has to be spawned before the opponents for this link to be set.
                computerScript.OpponentGameObject = playerGameObject;
                computerScript.PlayerGameObject = opponentGameObject;
                computerScript.Player = player;
                computerScript.Opponent = Player;

                GameObject playerHolder = (GameObject)GameObject.Instantiate(Resources.Load("PlayerHolder", typeof(GameObject)), new Vector3(player.PlayerId * 3 - players.Count * 1.5f - 1.5f, 0f, 9f), new Quaternion());
               
                opponentGameObject.transform.parent = playerHolder.transform;
            }
        }
	}
	
	/// <summary>
	/// Reloads the scene named GamePlayLevel followed by the challenge's tournamentId, passing the
	/// challenge as the only argument.
	/// </summary>
	public override void RestartGame() {
        object[] args = new object[1];
        args[0] = challenge;
        ScreenManager.LoadLevelWithLoadingScreenChallenges("GamePlayLevel" + challenge.tournamentId, args);
    }
	
	public override void GameFinished(int playerId) {

        // Update keeps calling GameFinished every frame while a goal condition holds. This guard
        // ensures the result is reported, saved and shown only once.
        if (this.state == GameState.FINISHED)
        {
            return;
        }
        else if (playerId == this.Player.PlayerId)
        {
            // The local player finishing ends the match at once.
            this.state = GameState.FINISHED;
        }
        else {
            // Check if there is an opponent remaining
            bool opponentRemaining = false;
            // An opponent's finish ends the match only when no opponent has life ratio left. With
            // an empty opponent set, the match ends immediately.
            foreach (GLPlayer opponent in this.opponents.Values)
            {
                if (opponent.LifeRatioRemaining > 0f)
                {
                    opponentRemaining = true;
                }
            }

            if (!opponentRemaining)
            {
                this.state = GameState.FINISHED;
            }
            else {
                return;
            }

        }

        // The checks below adjust completed by challenge type. For DEMAGE with a limit of 3, a
        // finish at 2 incoming hits keeps it true, while a 4th hit has already failed it in
        // Update.
        if (challenge.type == GLChallenge.ChallengeType.DEMAGE && player.IncommingHits <= challenge.demage)
        {
            this.completed = true;
        }

        if (challenge.type == GLChallenge.ChallengeType.NO_KICKS && player.Life > 0)
        {
            this.completed = true;
        }

        if (challenge.type == GLChallenge.ChallengeType.KICKS && player.Kicks < challenge.kicks)
        {
            this.completed = false;
        }

        if (challenge.type == GLChallenge.ChallengeType.POWER_BALL && player.Life > 0)
        {
            this.completed = true;
        }

        // HOLD_ON fails if the local player's life ratio is used up at the finish, even after the
        // timeout in Update set completed to true.
        if (challenge.type == GLChallenge.ChallengeType.HOLD_ON && Player.LifeRatioRemaining <= 0)
        {
            this.completed = false;
        }

        // For TIMER, any finish under the local player's id fails, including the timeout raised by
        // Update. Only a finish through the opponents leaves completed as it was.
        if (challenge.type == GLChallenge.ChallengeType.TIMER && playerId == Player.PlayerId)
        {
            this.completed = false;
        }

        // COMBO fails if the match ends below target, for example at a combo of 3 of 5 when the
        // local player goes down.
        if (challenge.type == GLChallenge.ChallengeType.COMBO && player.Combo < challenge.combo)
        {
            this.completed = false;
        }

            // report.won is only set to true here and is never reset, so it mirrors completed on a
            // win.
            report.duration = Time.time - this.playingStartTime;
            
            if (completed)
                report.won = true;

            report.healthRemaining = player.Life;

            if (report.won) {
                // Max keeps the furthest challenge reached. Winning an earlier one again, such as
                // orderId 2 when 5 is stored, leaves 5 in place.
                PreferencesManager.PlayerDefinition.challengesCompleted = Mathf.Max(PreferencesManager.PlayerDefinition.challengesCompleted, challenge.orderId);
                soundScript.PlayWonSound();
            }
            else soundScript.PlayLostSound();

            // The player definition is saved on both outcomes, after any progress update.
            PreferencesManager.SavePlayerDefinition();

            if (report.won)
            {
                wonWindow.Showing = true;
                InfinarioController.Instance.ReportChallengeCompleted(challenge.orderId);
            }
            else
            {
                lostWindow.Showing = true;
                InfinarioController.Instance.ReportChallengeFailed(challenge.orderId);
            }
    }

    /// <summary>
    /// Returns to the Menu scene with one argument: 10 after a win, 11 otherwise.
    /// </summary>
    public override void CloseGame() {
        if (report.won) {
            object[] args = new object[1];
            args[0] = 10;
            ScreenManager.LoadLevel("Menu", args);
        }
        else {
            object[] args = new object[1];
            args[0] = 11;
            ScreenManager.LoadLevel("Menu", args);
        }
    }

    public override void IncommingHit(int playerId, Vector2 position, bool kick)
    {
        base.IncommingHit(playerId, position, kick);
        // Send a message to player about the hit result type ( transfered )
        GameObject playerGameObject = null;
        // TryGetValue and the null check let a hit on an id without a stored object pass quietly.
        // Only ids other than 1 are messaged, so the local player's object is not notified here.
        playersGameObjects.TryGetValue(playerId, out playerGameObject);
        if (playerId != 1 && playerGameObject != null)
        {
            playerGameObject.SendMessage("IncommingHit");
        }
    }

    public override void OutgoingHit(int playerId, Vector2 position, bool kick)
    {
        base.OutgoingHit(playerId, position, kick);
        // Send a message to player about the hit result type ( transfered )
        
        GameObject playerGameObject = null;
        playersGameObjects.TryGetValue(playerId, out playerGameObject);
        if (playerId != 1 && playerGameObject != null)
        {
            playerGameObject.SendMessage("OutgoingHit");
        }
    }
    
    public override void MakeKickClockwise() {
        // An uncharged kick is ignored entirely.
        if (!player.isKickCharged()) return;

        // The charge is spent and IsKicking is set even when control is disabled; in that case no
        // kick message or sound follows.
        player.kickDeltaTime = 0f;
        player.IsKicking = true;
        if (player.ControlEnabled)
        {
            playerGameObject.SendMessage("MakeKickClockwise");
            soundScript.PlayKickSound();
        }
    }

    public override void MakeKickCounterClockwise() {
        // Same flow as the clockwise kick, sending the counter-clockwise message instead.
        if (!player.isKickCharged()) return;

        player.kickDeltaTime = 0f;
        player.IsKicking = true;
        if (player.ControlEnabled)
        {
            playerGameObject.SendMessage("MakeKickCounterClockwise");
            soundScript.PlayKickSound();
        }
    }

    public override void FireSpecialSkill() {
        // Fires only while the local player has control; no charge check is made here.
        if (player.ControlEnabled)
        {
            playerGameObject.SendMessage("FireSpecialSkill");
        }
    }

    public override void RecoverLife(GLPlayer player) 
    {    
        // Increase the Life
        player.Life = Mathf.Min(player.Life + 0.2f * player.LifeFull, player.LifeFull);
        
        GameObject playerGameObject = null;
        playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
        // LifeChanged receives the lost fraction, 1 - Life/LifeFull. That is 0 at full life and
        // 0.4 at 60 of 100.
        playerGameObject.SendMessage("LifeChanged", 1 - player.Life / player.LifeFull);

        if (IsPlayerOfClient(player))
        {
            soundScript.PlayPowerUpGreenSound();
        }
    }

    public override void Recharge(GLPlayer player) 
    {
        // Sets kickDeltaTime to 10, where a kick resets it to 0.
        player.kickDeltaTime = 10f;

        // Enables the local player's special skill bound in Start, whichever player picked up the
        // recharge.
        if (specialSkill != null)
        {
            specialSkill.Enabled = true;
        }

        if (IsPlayerOfClient(player))
        {
            soundScript.PlayPowerUpGreenSound();
        }
    }

    public override void SetHeavy(GLPlayer player, bool others) 
    {
        // With others set, every stored object whose parsed tag differs from the picker is
        // affected. The client hears green for its own pick and red when another player's pick
        // hits it.
        if (others)
        {
            foreach (GameObject o in playersGameObjects.Values)
            {
                if (int.Parse(o.tag) != player.PlayerId)
                {
                    o.SendMessage("SetHeavy");
                }
            }

            if (IsPlayerOfClient(player))
            {
                soundScript.PlayPowerUpGreenSound();
            }
            else
            {
                soundScript.PlayPowerUpRedSound();
            }
        }
        else
        {
            // Without others, only the picker is affected, and the client hears red if the picker
            // is its own player.
            GameObject playerGameObject = null;

            playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
            playerGameObject.SendMessage("SetHeavy");

            if (IsPlayerOfClient(player))
            {
                soundScript.PlayPowerUpRedSound();
            }
        }
    }

    public override void SetFlexible(GLPlayer player, bool others) 
    {
        // Same targeting and sound pattern as SetHeavy.
        if (others)
        {
            foreach (GameObject o in playersGameObjects.Values)
            {
                if (int.Parse(o.tag) != player.PlayerId)
                {
                    o.SendMessage("SetFlexible");
                }
            }

            if (IsPlayerOfClient(player))
            {
                soundScript.PlayPowerUpGreenSound();
            }
            else
            {
                soundScript.PlayPowerUpRedSound();
            }
        }
        else
        {
            GameObject playerGameObject = null;
            playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
            playerGameObject.SendMessage("SetFlexible");

            if (IsPlayerOfClient(player))
            {
                soundScript.PlayPowerUpRedSound();
            }
        }
    }

    public override void SetBig(GLPlayer player, bool others) 
    {
        // With others set, no sound plays; on self, only the client's own pick plays green.
        if (others)
        {
            foreach (GameObject o in playersGameObjects.Values)
            {
                if (int.Parse(o.tag) != player.PlayerId)
                {
                    o.SendMessage("SetBig");
                }
            }
        }
        else
        {
            GameObject playerGameObject = null;
            playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
            playerGameObject.SendMessage("SetBig");
            if (IsPlayerOfClient(player))
            {
                soundScript.PlayPowerUpGreenSound();
            }
        }
    }

    public override void SetSmall(GLPlayer player, bool others) 
    {
        // Same targeting and sound pattern as SetHeavy.
        if (others)
        {
            foreach (GameObject o in playersGameObjects.Values)
            {
                if (int.Parse(o.tag) != player.PlayerId)
                {
                    o.SendMessage("SetSmall");
                }
            }

            if (IsPlayerOfClient(player))
            {
                soundScript.PlayPowerUpGreenSound();
            }
            else
            {
                soundScript.PlayPowerUpRedSound();
            }
        }
        else
        {
            GameObject playerGameObject = null;
            playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
            playerGameObject.SendMessage("SetSmall");

            if (IsPlayerOfClient(player))
            {
                soundScript.PlayPowerUpRedSound();
            }
        }
    }

    public override void SetSwitchedControl(GLPlayer player, bool others) 
    { 
        // Targets like the other effects but plays no sound in either branch.
        if (others)
        {
            foreach (GameObject o in playersGameObjects.Values)
            {
                if (int.Parse(o.tag) != player.PlayerId)
                {
                    o.SendMessage("SetSwitchedControl");
                }
            }
        }
        else
        {
            GameObject playerGameObject = null;
            playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
            playerGameObject.SendMessage("SetSwitchedControl");
        }
    }
    public override GameObject FirePowerBall(GLPlayer player) 
    {
        // The ball spawns at the picker's position and is handed to the picker's object. It is
        // returned so the caller can later pass it to DestroyPowerBall.
        GameObject powerBall = (GameObject)GameObject.Instantiate(Resources.Load("PowerBall", typeof(GameObject)), player.Position, new Quaternion());
        
        GameObject playerGameObject = null;
        playersGameObjects.TryGetValue(player.PlayerId, out playerGameObject);
       
        playerGameObject.SendMessage("PowerBallBlown", powerBall);
        
         return powerBall;
    }
    public override void DestroyPowerBall(GameObject powerBall) 
    {
        GameObject.Destroy(powerBall);
    }

    public override void OnGUI()
    {
        base.OnGUI();

        GUI.Label(new Rect(Screen.width - 110 * ratio, Screen.height - 65 * ratio, 134 * ratio, 70 * ratio), string.Empty, labelRightStyle);

        // Setting Time.timeScale to 0 also stops Time.time. The countdown in OnGUI and the time
        // goals in Update therefore do not advance while paused.
        if (GUI.Button(new Rect(Screen.width - 67 * ratio, Screen.height - 58 * ratio, 57 * ratio, 48 * ratio), i_pause)) {
            this.state = GameState.PAUSED;
            Time.timeScale = 0;
            pauseWindow.Showing = true;
        }

        if (this.challenge.type == GLChallenge.ChallengeType.TIMER || this.challenge.type == GLChallenge.ChallengeType.HOLD_ON)
        {
            // An empty label in the default style draws a backdrop in the same rect before the
            // styled text is drawn over it.
            GUI.Label(new Rect(Screen.width / 2 - 57 * ratio, 10 * ratio, 100f * ratio, 48f * ratio), string.Empty);
            int seconds = this.challenge.seconds;
            if (state == GameState.PLAYING)
            {
                // With 30 seconds set and 12.4 elapsed, this shows RoundToInt(17.6) = 18. Outside
                // PLAYING, the full seconds are shown, and after the finish 0 is shown.
                seconds = Mathf.RoundToInt(this.challenge.seconds - (Time.time - this.playingStartTime));
            }

            if (state == GameState.FINISHED) seconds = 0;

            GUI.Label(new Rect(Screen.width / 2 - 57 * ratio, 10 * ratio, 100f * ratio, 48f * ratio), string.Empty + seconds, Styles.Instance.emptyBigWhiteStyle);
        }

        if (this.challenge.type == GLChallenge.ChallengeType.COMBO)
        {
            GUI.Label(new Rect(Screen.width / 2 - 57 * ratio, 10 * ratio, 100f * ratio, 48f * ratio), string.Empty);

            // Shows progress as current over target, for example 3 / 5.
            GUI.Label(new Rect(Screen.width / 2 - 57 * ratio, 10 * ratio, 100f * ratio, 48f * ratio), player.Combo + " / " + this.challenge.combo, Styles.Instance.emptyBigWhiteStyle);
        }

        if (this.challenge.type == GLChallenge.ChallengeType.KICKS)
        {
            GUI.Label(new Rect(Screen.width / 2 - 57 * ratio, 10 * ratio, 100f * ratio, 48f * ratio), string.Empty);

            GUI.Label(new Rect(Screen.width / 2 - 57 * ratio, 10 * ratio, 100f * ratio, 48f * ratio), player.Kicks + " / " + this.challenge.kicks, Styles.Instance.emptyBigWhiteStyle);
        }

        // The windows are drawn after the HUD so they appear on top of it.
        if (pauseWindow != null && pauseWindow.Showing) {
            pauseWindow.drawOnGUI();
        }

        if (instructionsWindow != null && instructionsWindow.Showing) {
            instructionsWindow.drawOnGUI();
        }
    }

    /// <summary>
    /// Tests the goal of the current challenge type each frame. Reaching a target or running out of
    /// time ends the match through GameFinished under the local player's id.
    /// </summary>
    public override void Update() {
        base.Update();

        if (this.challenge.type == GLChallenge.ChallengeType.KICKS && this.player.Kicks >= this.challenge.kicks)
        {
            this.completed = true;
            GameFinished(this.player.PlayerId);
        }

        // The limit itself is allowed: with a DEMAGE limit of 3, three hits pass and the fourth
        // fails.
        if (challenge.type == GLChallenge.ChallengeType.DEMAGE && this.player.IncommingHits > this.challenge.demage)
        {
            this.completed = false;
            GameFinished(this.player.PlayerId);
        }

        if (this.challenge.type == GLChallenge.ChallengeType.COMBO && this.player.Combo >= this.challenge.combo)
        {
            this.completed = true;
            GameFinished(this.player.PlayerId);
        }

        // HOLD_ON is won by outlasting the set seconds.
        if (this.challenge.type == GLChallenge.ChallengeType.HOLD_ON && (Time.time - this.playingStartTime) > this.challenge.seconds)
        {
            this.completed = true;
            GameFinished(this.player.PlayerId);
        }

        // TIMER is lost when the set seconds run out before the opponents are beaten.
        if (this.challenge.type == GLChallenge.ChallengeType.TIMER && (Time.time - this.playingStartTime) > this.challenge.seconds)
        {
            this.completed = false;
            GameFinished(this.player.PlayerId);
        }
    }
}
