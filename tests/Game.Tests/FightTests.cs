/*
 * Tests the fight flow end to end: the loading screens that choose the scene and fight arguments,
 * the fighters' damage, kick-charge and death rules, hit counting inside a running singleplayer
 * controller, and what each kind of match pays, saves and returns when it ends. Controller<T>
 * builds a minimal scene and sets ScreenManager.Args before the controller is created, so the
 * controller starts with the test's fight arguments. The Ready overrides put plain tagged objects
 * in place of the ragdoll prefabs. Results are read back from ScreenManager.Args, the saved
 * preferences and the standard-error text that Logged captures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : GameTest {
	// The fight scenes' prefabs are engine assets: a controller made here has the scene objects it
	// finds by name, and its fighters' ragdolls are stood in by plain objects tagged with the ids.
	class Singleplayer : GameControllerSingleplayer {
		public override void Ready() { playerGameObject = Ragdolls(players, playersGameObjects); }
	}

	class Challenges : GameControllerChallenges {
		public override void Ready() { playerGameObject = Ragdolls(players, playersGameObjects); }
	}

	/// <summary>
	/// Creates one object per fighter id, named and tagged with that id and carrying a
	/// SpecialSkillScript, and stores it in the controller's map. It returns the object for id 1,
	/// so any fighter map passed to these controllers must contain id 1, or the lookup throws
	/// KeyNotFoundException.
	/// </summary>
	static GameObject Ragdolls(Dictionary<int, GLPlayer> players, Dictionary<int, GameObject> objects) {
		foreach (int id in players.Keys) {
			GameObject go = new GameObject(id.ToString());
			go.tag = id.ToString();
			go.AddComponent<SpecialSkillScript>();
			objects[id] = go;
		}
		return objects[1];
	}

	// A ragdoll stand-in that records the power-up effects it is sent.
	class Ragdoll : MonoBehaviour {
		public List<string> effects = new List<string>();
		/// <summary>
		/// These are private and never called here, so the controller can reach them only by name;
		/// each call leaves its effect in the list that the power-up test reads.
		/// </summary>
		void SetHeavy() { effects.Add("heavy"); }
		void SetFlexible() { effects.Add("flexible"); }
	}

	class PowerUps : PowerUpsGeneratorMultiplayer {
		public void Create(PowerUpType type) { CreatePowerUpObjects(type, 0f, 0f); }
	}

	/// <summary>
	/// Only the id, hit and defense levels, the kick level, the hat and shorts ids and the last
	/// value (health) vary between fighters; every other constructor argument is fixed. Tests
	/// change any other stat through properties after construction, as they do with SpecialLvl and
	/// DifficultyLvl. The kick-charge test passes its speed level through the kick parameter, and
	/// the name comes out as "P1" for id 1.
	/// </summary>
	static GLPlayer Fighter(int id, int hit, int defense, int kick = 3, int hat = 0, int shorts = 0, float health = 1f) {
		return new GLPlayer(id, hit, defense, kick, 3, Color.white, Color.black, 0, hat, shorts, 0, 0, "P" + id, 1, 0, 0, health);
	}

	/// <summary>
	/// Creates the camera and sound objects that the controllers look up by name, then creates the
	/// controller itself on a "Scripts" object that also carries a PhotonView. It then runs 0.1 s
	/// of engine time so the controller's start-up has finished before the test uses it.
	/// </summary>
	static T Controller<T>(params object[] args) where T : GameController {
		Engine.SceneObject("Main Camera", typeof(AudioSource));
		// Reusing an existing SoundsGameplay object means a second call in the same test does not
		// add a second one.
		GameObject sounds = GameObject.Find("SoundsGameplay") ?? Engine.SceneObject("SoundsGameplay", typeof(SoundsScript));
		SoundsScript script = sounds.GetComponent<SoundsScript>();
		script.audioSource = sounds.AddComponent<AudioSource>();
		// Gives every public AudioClip[] field of SoundsScript, found by reflection, a one-clip
		// array, so no sound list is empty, and a newly added clip field needs no change here.
		foreach (var clipsField in typeof(SoundsScript).GetFields().Where(f => f.FieldType == typeof(AudioClip[]))) clipsField.SetValue(script, new[] { new AudioClip() });
		// Set before the controller object exists, so the controller reads this test's arguments
		// when it starts.
		ScreenManager.Args = args;
		T controller = Engine.SceneObject("Scripts", typeof(T), typeof(PhotonView)).GetComponent<T>();
		Engine.RunSeconds(0.1f);
		return controller;
	}

	static Dictionary<int, GLPlayer> Players(params GLPlayer[] players) {
		// Keyed by PlayerId; two fighters with the same id make ToDictionary throw
		// ArgumentException.
		return players.ToDictionary(p => p.PlayerId);
	}

	/// <summary>
	/// Stages 1 and 3 load Tutorial1 and stage 5 returns to Menu. The arguments from index 3 on are
	/// {stage != 3, true, stage, stage &lt; 2}: stage 1 gives {true, true, 1, true} and stage 3
	/// gives {false, true, 3, false}. The tutorial fighter has 3 in all four levels.
	/// </summary>
	[Theory]
	[InlineData(1, "Tutorial1")]
	[InlineData(3, "Tutorial1")]
	[InlineData(5, "Menu")]
	public void TutorialLoaderSendsThePlayerByStage(int stage, string scene) {
		Player.tutorialStage = stage;
		PreferencesManager.SavePlayerDefinition();
		Start("LoadingScreenTutorial");
		Engine.RunSeconds(0.5f);

		Assert.Equal(scene, Application.loadedLevelName);
		if (scene == "Menu") return;
		Assert.Equal(Mode.TUTORIAL, (Mode)ScreenManager.Args[0]);
		GLPlayer fighter = (GLPlayer)ScreenManager.Args[1];
		Assert.Equal(new[] { 3, 3, 3, 3 }, new[] { fighter.HitLvl, fighter.DefenseLvl, fighter.SpeedLvl, fighter.SpecialLvl });
		Assert.Equal(new object[] { stage != 3, true, stage, stage < 2 }, ScreenManager.Args.Skip(3));
		Assert.NotNull(GameObject.Find("ScriptsTutorial(Clone)"));
	}

	/// <summary>
	/// With two challenges completed, the return code 11 in Args opens the challenges page at
	/// challenge 3, whose right arrow is off. The left arrow steps back to challenge 2 and the
	/// right arrow returns to 3. Play then loads GamePlayLevel1 with challenge 3 at Args[5] and a
	/// fighter map whose defense levels are 2, 10 and 10.
	/// </summary>
	[Fact]
	public void ChallengesScreenPlaysTheChosenChallenge() {
		Player.challengesCompleted = 2;
		PreferencesManager.SavePlayerDefinition();
		ScreenManager.Args = new object[] { 11 };
		Start("Menu");
		Assert.True(Shows("Challenge 3"));
		Assert.True(Control("i_right").Off);
		Click("i_left");
		Assert.True(Shows("Challenge 2"));
		Click("i_right");
		Click("Play");
		Engine.RunSeconds(0.5f);

		Assert.Equal("GamePlayLevel1", Application.loadedLevelName);
		Assert.Equal(Mode.CHALLENGE, (Mode)ScreenManager.Args[0]);
		Assert.Equal(3, ((GLChallenge)ScreenManager.Args[5]).orderId);
		Dictionary<int, GLPlayer> players = (Dictionary<int, GLPlayer>)ScreenManager.Args[2];
		Assert.Equal(new[] { 2, 10, 10 }, players.Values.Select(p => p.DefenseLvl));
		Assert.NotNull(GameObject.Find("ScriptsChallenges(Clone)"));
	}

	[Fact]
	public void AfterTheLastChallengePlayOnTheMoreSoonPageDoesNothing() {
		Player.challengesCompleted = 5;
		PreferencesManager.SavePlayerDefinition();
		ScreenManager.Args = new object[] { 11 };
		Start("Menu");
		Assert.True(Shows("More challenges comming soon..."));
		Assert.DoesNotContain("Exception", Logged(() => { Click("Play"); Engine.RunSeconds(0.5f); }));
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void FriendLoadingJoinsTheSentRoomOrCreatesOneAndLoadsTheFight() {
		Start("Menu");
		FriendConnectionManager.Instance.Disconnect();
		FriendConnectionManager.Instance.OnRealTimeMessageReceived(true, "host", System.Text.Encoding.UTF8.GetBytes("rRoom7"));
		FriendConnectionManager.Instance.OnRoomConnected(true);
		Engine.RunSeconds(0.5f);
		Assert.Equal("LoadingScreenFriend", Application.loadedLevelName);
		Assert.Equal(ClientState.JoinedLobby, PhotonNetwork.connectionStateDetailed);
		Assert.False(PhotonNetwork.inRoom);

		FriendConnectionManager.Instance.Disconnect();
		ScreenManager.Args = new object[] { true, null, false, true, "GamePlayLevel2" };
		Start("LoadingScreenFriend");
		Engine.RunSeconds(0.5f);
		Assert.True(PhotonNetwork.inRoom);
		Assert.StartsWith("StreetFightingRoom", FriendConnectionManager.Instance.RoomId);
		GameObject.Find("LoadingScreenFriendScript").GetComponent<PhotonView>().RPC("SetupFriendFight", PhotonTargets.All,
			"response", 2, 4, 4, 4, 4, Vector3.zero, Vector3.zero, 0, 0, 0, 0, 0, "Friend", 3, 1, 1, 23, 1f, 0, 0, 0);
		Engine.RunSeconds(0.1f);
		Assert.Equal("GamePlayLevel2", Application.loadedLevelName);
		Assert.Equal(Mode.FRIEND, (Mode)ScreenManager.Args[0]);
		Assert.Equal("Friend", ((GLPlayer)ScreenManager.Args[4]).Name);
		Assert.NotNull(GameObject.Find("ScriptsFriend(Clone)"));
	}

	/// <summary>
	/// The attacker has hit 3 and defense 2, and the damage is the drop from LifeLast to Life. A
	/// hit level of 5 does 16. Compared with that, a kick gives ×1.5 (24), firearms ×2 (32) and
	/// combo 2 ×1.4 (22.4). Gloves 10 worn together with hat 1010 give 18.4, and a hit level of 1
	/// does 8.9.
	/// </summary>
	[Theory]
	[InlineData(5, 0, 0, false, false, 0, 16f)]
	[InlineData(5, 0, 0, true, false, 0, 24f)]
	[InlineData(5, 0, 0, false, true, 0, 32f)]
	[InlineData(5, 2, 0, false, false, 0, 22.4f)]
	[InlineData(5, 0, 10, false, false, 1010, 18.4f)]
	[InlineData(1, 0, 0, false, false, 0, 8.9f)]
	public void DamageComesFromTheLevelsKickFirearmsComboAndEquipment(int hit, int combo, float gloves, bool kick, bool firearm, int hat, float damage) {
		GLPlayer p = Fighter(1, 3, 2, hat: hat);
		p.applyDamage(hit, 1f, combo, gloves, kick, firearm);
		Assert.Equal(damage, p.LifeLast - p.Life, 3);
	}

	[Fact]
	public void AFighterDiesAtZeroAndTakesNoMoreHits() {
		GLPlayer p = Fighter(1, 3, 2);
		p.ControlEnabled = true;
		p.Life = 10;
		p.applyDamage(5, 1f, 0, 0, false, false);
		Assert.Equal(0f, p.Life);
		Assert.False(p.ControlEnabled);
		p.Life = 5;
		p.applyDamage(5, 1f, 0, 0, false, false);
		Assert.Equal(5f, p.Life);
		Assert.Equal(10f, p.LifeLast);
	}

	/// <summary>
	/// Speed 3 charges in 3.65 s, speed 12 in 0.5 s, and speed 10 with shorts 3000 in 0.475 s.
	/// isKickCharged becomes true exactly at the charge time and is still false 0.01 s before it.
	/// </summary>
	[Theory]
	[InlineData(3, 0, 3.65f)]
	[InlineData(12, 0, 0.5f)]
	[InlineData(10, 3000, 0.475f)]
	public void KickChargeTimeFallsWithSpeedAndShorts(int speed, int shorts, float seconds) {
		GLPlayer p = Fighter(1, 3, 3, speed, shorts: shorts);
		Assert.Equal(seconds, p.kickChargeTime(), 4);
		p.kickDeltaTime = seconds - 0.01f;
		Assert.False(p.isKickCharged());
		p.kickDeltaTime = seconds;
		Assert.True(p.isKickCharged());
	}

	[Fact]
	public void HitsSkipTheDeadCountAKickOncePerHalfSecondAndBuildCombos() {
		GLPlayer me = Fighter(1, 3, 3), opp = Fighter(2, 5, 3);
		Singleplayer c = Controller<Singleplayer>(Mode.SINGLEPLAYER, me, Players(me, opp), "GamePlayLevel1", TournamentsManager.AvailableTournaments()[0]);
		HitManager hits = Engine.SceneObject("HitManager", typeof(HitManager)).GetComponent<HitManager>();
		Rigidbody2D mine = new GameObject("Body").AddComponent<Rigidbody2D>(), arm = new GameObject("Arm").AddComponent<Rigidbody2D>();
		Action<bool, Rigidbody2D> hit = (kick, part) => hits.SendMessage("Hit", new object[] { mine, new Vector2(0f, 1f), 100f, kick, 1, 2, part });
		Engine.RunSeconds(0.5f);

		hit(true, mine);
		hit(true, mine);
		Assert.Equal(151f, me.Life);
		Assert.Equal(1, opp.Combo);
		Engine.RunSeconds(0.6f);
		hit(true, mine);
		Assert.Equal(151f - 14f * 1.2f, me.Life, 3);
		Assert.Equal(2, opp.Combo);
		Assert.Equal(0, me.Combo);

		hit(false, mine);
		hit(false, arm);
		Assert.Equal(new[] { 1, 1, 2 }, new[] { c.Report.outgoingHits, c.Report.defenseHits, c.Report.incommingHits });

		me.Life = 0;
		Engine.RunSeconds(0.6f);
		hit(true, mine);
		Assert.Equal(2, opp.Combo);
	}

	/// <summary>
	/// With level 4, 60 s and the fixed values 3 and 2, the reward is always 25 and the medal
	/// reward is 5 × 4 + 5 = 25. XP depends on the outcome: life 0.9 gives 75, and with life 0,
	/// damage 0.5 gives 45 and damage 0.4 gives 25.
	/// </summary>
	[Theory]
	[InlineData(4, 0.9f, 0f, 25, 75)]
	[InlineData(4, 0f, 0.5f, 25, 45)]
	[InlineData(4, 0f, 0.4f, 25, 25)]
	public void RewardComesFromTheLevelAndXpFromTheOutcome(int level, float life, float damage, int reward, int xp) {
		Assert.Equal(reward, GLRewardCalculator.calculateReward(level, 60f, life, 3, 2));
		Assert.Equal(xp, GLRewardCalculator.calculateXpPoints(level, 60f, life, damage, 3, 2));
		Assert.Equal(5 * level + 5, GLRewardCalculator.calculateRewardMedal(level));
	}

	/// <summary>
	/// The opponent is set to difficulty 3 and the loser's life is set to 0. A win pays 3 coins and
	/// 9 XP, adds one win and a won report to the singleplayer progress, and returns code 2; a loss
	/// pays nothing and returns code 3. Listing the player last in the map checks that the outcome
	/// does not depend on map order.
	/// </summary>
	[Theory]
	[InlineData(true, 2, false)]
	[InlineData(false, 3, false)]
	[InlineData(true, 2, true)]
	public void TrainingEndPaysTheDifficultyAndSavesTheReport(bool won, int code, bool playerListedLast) {
		GLPlayer me = Fighter(1, 3, 3), opp = Fighter(2, 3, 3);
		opp.DifficultyLvl = 3;
		Singleplayer c = Controller<Singleplayer>(Mode.SINGLEPLAYER, me, playerListedLast ? Players(opp, me) : Players(me, opp), "GamePlayLevel1", TournamentsManager.AvailableTournaments()[0]);
		(won ? opp : me).Life = 0;
		string log = Logged(() => c.GameFinished(won ? 2 : 1));
		c.CloseGame();

		Assert.Contains("match_training {result=" + (won ? "won" : "lost"), log);
		PlayerDefinition saved = PreferencesManager.LoadPlayerDefinition();
		Assert.Equal(won ? 3 : 0, saved.money - new PlayerDefinition().money);
		Assert.Equal(won ? 9 : 0, saved.ptsXP);
		MultiplayerTournamentProgress progress = PreferencesManager.LoadSingleplayerOverallProgress();
		Assert.Equal(won ? 1 : 0, progress.gamesWon);
		Assert.Equal(won, progress.gamesReports.Last().won);
		Assert.Equal(code, ScreenManager.Args[0]);
	}

	/// <summary>
	/// A win pays 15 coins and 45 XP and a loss pays 15 XP. Codes: 6 for a won match outside a
	/// tournament, 4 for a won tournament match, 7 for a lost match. Tournament progress is passed,
	/// and checked for a won report, only in the tournament case.
	/// </summary>
	[Theory]
	[InlineData(false, true, 6)]
	[InlineData(true, true, 4)]
	[InlineData(false, false, 7)]
	public void OnlineEndPaysTheTournamentRewardAndSavesProgress(bool tournament, bool won, int code) {
		GLTournament t = TournamentsManager.AvailableTournaments()[1];
		GLPlayer me = Fighter(1, 3, 3), opp = Fighter(2, 3, 3);
		MultiplayerTournamentProgress progress = tournament ? PreferencesManager.LoadMultiplayerTournamentProgress(t.TournamentId) : null;
		GameControllerMultiplayer c = Controller<GameControllerMultiplayer>(Mode.MULTIPLAYER, t, progress, me, opp, Players(me, opp), "GamePlayLevel2", 23);
		Assert.True(Shows("Ready to fight?"));
		(won ? opp : me).Life = 0;
		string log = Logged(() => c.RPCGameFinished(won ? 2 : 1, false));
		c.CloseGame();

		Assert.Contains("match_online {result=" + (won ? "won" : "lost"), log);
		PlayerDefinition saved = PreferencesManager.LoadPlayerDefinition();
		Assert.Equal(won ? 15 : 0, saved.money - new PlayerDefinition().money);
		Assert.Equal(won ? 45 : 15, saved.ptsXP);
		Assert.Equal(won ? 1 : 0, PreferencesManager.LoadMultiplayerOverallTournamentProgress().gamesWon);
		if (tournament) Assert.True(PreferencesManager.LoadMultiplayerTournamentProgress(t.TournamentId).gamesReports.Last().won);
		Assert.Equal(code, ScreenManager.Args[0]);
	}

	[Fact]
	public void OnlinePowerUpsTakeEffectOnTheHostAndSkullsReachEveryPlayer() {
		GLPlayer me = Fighter(1, 3, 3), opp = Fighter(2, 3, 3);
		GameControllerMultiplayer c = Controller<GameControllerMultiplayer>(Mode.MULTIPLAYER, TournamentsManager.AvailableTournaments()[1], null, me, opp, Players(me, opp), "GamePlayLevel2", 23);
		foreach (GLPlayer p in new[] { me, opp }) {
			c.PlayersGameObjects[p.PlayerId] = new GameObject(p.Name) { tag = p.PlayerId.ToString() };
			c.PlayersGameObjects[p.PlayerId].AddComponent<Ragdoll>();
		}
		c.SetHeavy(me, false);
		c.SetFlexible(me, true);
		Assert.Equal(new[] { "heavy" }, c.PlayersGameObjects[1].GetComponent<Ragdoll>().effects);
		Assert.Equal(new[] { "flexible" }, c.PlayersGameObjects[2].GetComponent<Ragdoll>().effects);

		Engine.SceneObject("PowerUps", typeof(PowerUps)).GetComponent<PowerUps>().Create(PowerUpsGenerator.PowerUpType.Skull1);
		Assert.NotEqual(0, GameObject.Find("PowerUpSkull1(Clone)").GetComponent<PhotonView>()?.viewID ?? 0);
	}

	/// <summary>
	/// Starting from one completed challenge, a passed challenge stores its order id as the
	/// completed count (1 → 4 for challenge 4) and returns code 10. Challenge 5 fails with these
	/// stats, leaves the count at 1 and returns code 11. The stats are set before 0.1 s of play so
	/// the controller checks them against the goal.
	/// </summary>
	[Theory]
	[InlineData(2, 2, 10, "completed")]
	[InlineData(4, 4, 10, "completed")]
	[InlineData(5, 1, 11, "failed")]
	public void ChallengeEndFollowsItsTypeAndSavesProgress(int orderId, int completed, int code, string reported) {
		Player.challengesCompleted = 1;
		PreferencesManager.SavePlayerDefinition();
		Start("Menu");
		GLChallenge challenge = ChallengesManager.AvailableChallenges()[orderId - 1];
		GLPlayer me = Fighter(1, 3, 3);
		Dictionary<int, GLPlayer> players = Players(new[] { me }.Concat(ChallengesManager.BuildOpponents(orderId)).ToArray());
		Challenges c = Controller<Challenges>(Mode.CHALLENGE, me, players, "GamePlayLevel1", null, challenge);
		me.Kicks = 5;
		me.Combo = 3;
		me.IncommingHits = 1;
		string log = Logged(() => Engine.RunSeconds(0.1f));
		c.CloseGame();

		Assert.Contains("challenge {event=" + reported + ", id=" + orderId, log);
		Assert.Equal(completed, PreferencesManager.LoadPlayerDefinition().challengesCompleted);
		Assert.Equal(code, ScreenManager.Args[0]);
	}

	[Fact]
	public void DamageChallengeInstructionsGiveItsHitLimit() {
		Start("Menu");
		GLPlayer me = Fighter(1, 3, 3), opp = Fighter(2, 3, 3);
		GLChallenge challenge = new GLChallenge(5, 1, 2f, 0, 1, 7, 0, GLChallenge.ChallengeType.DEMAGE, 1);
		Controller<Challenges>(Mode.CHALLENGE, me, Players(me, opp), "GamePlayLevel1", null, challenge);
		Assert.True(Shows("Win the fight taking no more than 2 hits."));
	}

	[Fact]
	public void SpecialFiresAfterItsLockoutLastsItsTimeAndReloadsByLevel() {
		GLPlayer me = Fighter(1, 3, 3), opp = Fighter(2, 3, 3);
		me.SpecialSkillId = 3;
		me.SpecialLvl = 2;
		me.ControlEnabled = true;
		Singleplayer c = Controller<Singleplayer>(Mode.SINGLEPLAYER, me, Players(me, opp), "GamePlayLevel1", TournamentsManager.AvailableTournaments()[0]);
		GLSpecialSkill skill = c.SpecialSkill;

		c.FireSpecialSkill();
		Assert.False(me.FireArms);
		Engine.RunSeconds(3f);
		c.FireSpecialSkill();
		Assert.True(me.FireArms);
		Engine.RunSeconds(7.1f);
		Assert.False(me.FireArms);
		Assert.False(skill.Enabled);
		Engine.RunSeconds(25.7f - 7.1f + 0.1f);
		Assert.True(skill.Enabled);

		c.FireSpecialSkill();
		c.Recharge(me);
		Assert.True(skill.Enabled);
		Assert.Equal(1f, skill.ReloadRatio());
	}

	[Fact]
	public void AdMobInterstitialIsLoadedWithTheOtherNetworks() {
		Menu.initialized = false;
		string log = Logged(() => Start("Menu"));
		Player.adsCounter = 4;
		log += Logged(() => AdsManager.ShowInstertitialAdDefault(true));
		Assert.Contains("AdMob: interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown", log);
	}
}
