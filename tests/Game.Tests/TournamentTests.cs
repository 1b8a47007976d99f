/*
 * Covers the training and online tournament screens, what happens on return from a match, and the
 * level, medal and season rules. Save and Progress write the player and tournament 1 progress
 * before a start. Back stands in for the return from a match by putting a result code in
 * ScreenManager.Args and starting the menu, which reads the code and clears Args. The code decides
 * which screen, reward and counters follow.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using Xunit;

public class TournamentTests : GameTest {
	private static void Save(System.Action<PlayerDefinition> change) {
		change(Player);
		PreferencesManager.SavePlayerDefinition();
	}

	/// <summary>
	/// Saves tournament 1 progress as entered and played once, with the given wins and games
	/// played.
	/// </summary>
	private static MultiplayerTournamentProgress Progress(int won, int played = 0) {
		MultiplayerTournamentProgress p = new MultiplayerTournamentProgress(1) { entered = true, tournamentPlayedTimes = 1, gamesWon = won, gamesPlayed = played };
		PreferencesManager.SaveMultiplayerTournamentProgress(p);
		return p;
	}

	private static void Back(int code) {
		ScreenManager.Args = new object[] { code };
		Start();
	}

	private static bool ShowsStart(string text) { return GUI.LastPass.Any(c => c.Text.StartsWith(text)); }

	[Fact]
	public void TrainingArenaArrowsGoOverTheLevelsArenasAndSaveTheChoice() {
		Save(p => p.lvl = 2);
		Start();
		Click("Training");
		Assert.True(Control("i_left").Off);
		Click("i_right");
		Click("i_right");
		Assert.True(Shows(Text("tournament3")));
		Assert.True(Control("i_right").Off);
		Assert.Equal(2, PreferencesManager.LoadPlayerDefinition().lastSelectedTraining);
	}

	[Fact]
	public void TrainingFightLoadsTheArenaWithBothFightersAndTheTournament() {
		// The saved arena index 1 loads GamePlayLevel2 with tournament 2, and "hard" gives the
		// computer difficulty 3.
		Save(p => { p.nick = "Brawler"; p.lvl = 1; p.lastSelectedTraining = 1; });
		Start();
		Click("Training");
		Click(Text("fight_computer"));
		Click(Text("hard"));
		Click(Text("fight"));

		Assert.Equal("GamePlayLevel2", Application.loadedLevelName);
		Assert.Equal(Mode.SINGLEPLAYER, (Mode)ScreenManager.Args[0]);
		Assert.Equal("Brawler", ((GLPlayer)ScreenManager.Args[1]).Name);
		Assert.Equal(3, ((Dictionary<int, GLPlayer>)ScreenManager.Args[2])[2].DifficultyLvl);
		Assert.Equal(2, ((GLTournament)ScreenManager.Args[4]).TournamentId);
		Assert.NotNull(GameObject.Find("ScriptsSingleplayer(Clone)"));
	}

	[Fact]
	public void QuickMatchWaitsInItsRoomAndCancelGoesBackWithCode1() {
		Start();
		Click("Training");
		Click(Text("fight_quick"));
		Engine.RunSeconds(1);
		Assert.Equal("LoadingScreenMultiplayer", Application.loadedLevelName);
		Assert.True(PhotonNetwork.inRoom);
		Assert.True(ShowsStart(Text("room_created")));
		Assert.True(Shows(Text("players_notified")));
		Engine.RunSeconds(60);
		Assert.True(Shows(Text("screen_turned_on")));
		Assert.True(PhotonNetwork.room.open);

		Click(Text("cancel"));
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, ScreenManager.Args[0]);
		Assert.False(PhotonNetwork.inRoom);
	}

	[Fact]
	public void FriendMatchAsksToLogInThenInvitesAndStaysOnTheMenu() {
		Start();
		PlayGamesPlatform.Instance.SignOut();
		Click("Training");
		Click(Text("fight_friend"));
		Assert.True(Shows("Login"));
		Click("Log in");
		Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
		Assert.False(Shows("Login"));

		Assert.Contains("PlayGames: inviting 1-1 opponents, variant 0", Logged(() => Click(Text("fight_friend"))));
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(FriendConnectionManager.Instance.InvitationSent);
		Assert.True(Shows(Text("fight_computer")));
	}

	[Fact]
	public void TournamentChoiceShowsEachTournamentAndLocksThoseAboveTheLevel() {
		MultiplayerTournamentProgress p = Progress(0);
		p.tournamentMedalTimes = 2;
		PreferencesManager.SaveMultiplayerTournamentProgress(p);
		Start();
		Click("Online tournament");
		Assert.True(Shows(Text("tournament1_msg")));
		Assert.True(Shows("2 "));
		Assert.True(Shows(" -"));
		Assert.True(Shows(" 10"));
		Assert.False(Control(Text("enter_tournament")).Off);

		Click("i_right");
		Assert.True(Shows(Text("tournament2")));
		Assert.True(Shows(" 15"));
		Assert.True(Shows(Text("reach_level_unlock").Replace("??", "1")));
		Assert.False(Shows(" -"));
		Assert.True(Control(Text("enter_tournament")).Off);
		Assert.Equal(1, PreferencesManager.LoadPlayerDefinition().lastSelectedTournament);
	}

	[Fact]
	public void TournamentProgressStartsSeasonOneListsTheHistoryAndPlaysTheNextMatch() {
		MultiplayerTournamentProgress overall = new MultiplayerTournamentProgress(0);
		overall.gamesReports = new[] { Report(1, 1, "Ann"), Report(2, 1, "Bob"), Report(1, 2, "Cid") };
		PreferencesManager.SaveMultiplayerTournamentProgress(overall);
		Start();
		Click("Online tournament");
		Click(Text("enter_tournament"));
		Assert.True(Shows(Text("season") + " 1"));
		Assert.True(Shows("7"));
		MultiplayerTournamentProgress saved = PreferencesManager.LoadMultiplayerTournamentProgress(1);
		Assert.True(saved.entered);
		Assert.Equal(1, saved.tournamentPlayedTimes);

		Click("i_history");
		string[] names = { "Season 1:", "Season 2:", "Ann", "Bob", "Cid" };
		Assert.Equal(new[] { "Season 2:", "Cid", "Season 1:", "Ann" }, GUI.LastPass.Select(c => c.Text).Where(names.Contains));
		Click("i_back");

		Click(Text("play_next_match"));
		Assert.Equal("LoadingScreenMultiplayer", Application.loadedLevelName);
		Assert.Equal(1, ((GLTournament)ScreenManager.Args[0]).TournamentId);
		Assert.True(((MultiplayerTournamentProgress)ScreenManager.Args[1]).entered);
	}

	private static GameReport Report(int tournament, int season, string opponent) {
		return new GameReport { tournamentId = tournament, season = season, opponentsName = opponent, won = true };
	}

	[Fact]
	public void BackFromATournamentMedalAddsXpRaisesTheLevelAndSubmitsIt() {
		Save(p => { p.ptsXP = 140; p.signedInGPS = true; });
		Progress(3);
		// The player came from the menu, which activated Google Play Games.
		Start();
		Back(4);
		Assert.True(Shows(Text("medal_tournament_msg")));
		Assert.True(Shows(" +30"));
		Assert.True(Shows(Text("reached_level") + " " + Text("level 1")));
		Assert.True(Shows(Text("unlocked_tournament_msg")));
		Assert.Equal(170f, Player.ptsXP);
		Assert.Equal(1, Player.lvl);
		Assert.Equal(1, PreferencesManager.LoadMultiplayerTournamentProgress(0).tournamentMedalTimes);
		Assert.True(PreferencesManager.LoadLastAchievementState().medalWon);
	}

	[Theory]
	[InlineData(2, 3)]
	[InlineData(80, 4)]
	public void TheLevelOpensTournamentsAndAtMostFourArenas(int lvl, int open) {
		Save(p => p.lvl = lvl);
		Start();
		Click("Online tournament");
		for (int i = 0; i < 4; i++) {
			Assert.Equal(i >= open, Control(Text("enter_tournament")).Off);
			Click("i_right");
		}
		Click("i_back");
		Click("Training");
		int arenas = 1;
		for (; !Control("i_right").Off; arenas++) Click("i_right");
		Assert.Equal(open, arenas);
	}

	[Theory]
	[InlineData("Training", "Quick online fight")]
	[InlineData("Online tournament", "Enter tournament", "Play next match")]
	public void WithoutInternetAnOnlineMatchShowsTheNoConnectionWindow(params string[] clicks) {
		Start();
		Application.internetReachability = NetworkReachability.NotReachable;
		foreach (string text in clicks) Click(text);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Shows(Text("no_connection")));
	}

	[Theory]
	[InlineData(0, 4, "Thing")]
	[InlineData(1, 6, "Ego")]
	[InlineData(2, 9, "Moloch")]
	[InlineData(3, 12, "Rythm")]
	public void TheComputerFightersSkillFollowsTheDifficulty(int difficulty, int skill, string name) {
		Save(p => { p.hitLvl = 5; p.defenseLvl = 6; p.kickLvl = 7; p.specialLvl = 8; });
		Start();
		ScreenManager.LoadLevelWithLoadingScreenSingleplayer("GamePlayLevel2", new object[] { difficulty, Menu.Instance.Tournaments[1] });
		Engine.RunSeconds(0.1f);
		Assert.Equal("GamePlayLevel2", Application.loadedLevelName);
		GLPlayer computer = ((Dictionary<int, GLPlayer>)ScreenManager.Args[2])[2];
		Assert.Equal(new[] { skill, skill, skill, skill }, new[] { computer.HitLvl, computer.DefenseLvl, computer.SpeedLvl, computer.SpecialLvl });
		Assert.Equal(name, computer.Name);
	}

	[Fact]
	public void StartingANewSeasonResetsTheSeasonAndKeepsTheTotals() {
		MultiplayerTournamentProgress p = Progress(4, 7);
		p.medal = p.completed = true;
		p.tournamentMedalTimes = 1;
		p.gamesLost = p.gamesWonInRow = 3;
		p.gamesReports = new[] { Report(1, 1, "Ann") };
		PreferencesManager.SaveMultiplayerTournamentProgress(p);
		Start();
		Click("Online tournament");
		Click(Text("enter_tournament"));
		Click(Text("start_season"));

		p = PreferencesManager.LoadMultiplayerTournamentProgress(1);
		Assert.Equal(new[] { 2, 0, 0, 0, 0, 1 }, new[] { p.tournamentPlayedTimes, p.gamesPlayed, p.gamesWon, p.gamesLost, p.gamesWonInRow, p.tournamentMedalTimes });
		Assert.False(p.medal || p.completed);
		Assert.Empty(p.gamesReports);
		Assert.True(Shows(Text("season") + " 2"));
		Assert.True(Shows(Text("play_next_match")));
	}

	[Theory]
	[InlineData(2, false, false)]
	[InlineData(5, true, true)]
	public void AMedalAndATitleAreWonOncePerSeason(int won, bool medal, bool title) {
		Start();
		MultiplayerTournamentProgress p = Progress(won), overall = new MultiplayerTournamentProgress(0);
		AccomplishmentWindow window = new AccomplishmentWindow(new Rect(), null, null, null);
		for (int i = 0; i < 2; i++) AchievementsManager.CheckAccomplishement(overall, p, window);

		Assert.Equal(medal || title, window.Showing);
		Assert.Equal(((medal ? 1 : 0) + (title ? 1 : 0)) * 30f, Player.ptsXP);
		Assert.Equal(medal ? 1 : 0, PreferencesManager.LoadMultiplayerTournamentProgress(1).tournamentMedalTimes);
		Assert.Equal(title ? 1 : 0, PreferencesManager.LoadMultiplayerTournamentProgress(0).tournamentWonTimes);
	}

	[Theory]
	[InlineData(0, -1, false, false)]
	[InlineData(2, 0, true, true)]
	[InlineData(3, 0, true, false)]
	public void TheLevelRisesAtTheNextLevelsXpAndUnlocksTheTournamentOfThatLevel(int lvl, int extra, bool up, bool unlocked) {
		Start();
		Player.lvl = lvl;
		Player.ptsXP = GLCostCalculator.calculateNextLevelXp(lvl) + extra;
		LevelUpWindow levelUp = new LevelUpWindow(new Rect(), null, null);
		UnlockedTournamentWindow unlockedWindow = new UnlockedTournamentWindow(new Rect(), null);
		AchievementsManager.CheckLevelUp(levelUp, unlockedWindow);

		Assert.Equal(up ? lvl + 1 : lvl, PreferencesManager.LoadPlayerDefinition().lvl);
		Assert.Equal(up, levelUp.Showing);
		Assert.Equal(unlocked, unlockedWindow.Showing);
	}

	[Theory]
	[InlineData(2, "Fight the computer")]
	[InlineData(4, "Play next match")]
	[InlineData(10, "Play")]
	public void AWonMatchReopensItsScreenAndTheFourthShowsTheRateWindow(int code, string control) {
		Save(p => p.popupsRateCounter = 3);
		Back(code);
		Find(control);
		Assert.True(Shows(Text("rate")));
		Assert.Equal(4, Player.popupsRateCounter);
		Assert.Null(ScreenManager.Args);
	}

	[Theory]
	[InlineData(3, false)]
	[InlineData(5, true)]
	public void ALostOnlineMatchOffersTheBoostWhoseVideoGivesIt(int code, bool offered) {
		// Code 5 offers the boost and code 3 does not. Watching the video sets attack and defense
		// boosts of 2 for 5 matches and counts one offer.
		Save(p => p.adsCounter = 2);
		Back(code);
		Assert.Equal(offered, Shows(Text("boost_skills")));
		if (!offered) return;
		Click(" " + Text("watch"));
		Assert.Equal(new[] { 2, 2, 5, 1 }, new[] { Player.boostAttack, Player.boostDefense, Player.boostRemaining, Player.boostOfferedCounter });
		Assert.False(Shows(Text("boost_skills")));
	}

	[Theory]
	[InlineData(2, 6, 9)]
	[InlineData(2, 8, 8)]
	[InlineData(6, 8, 9)]
	[InlineData(3, 6, 7)]
	[InlineData(7, 8, 9)]
	[InlineData(11, 8, 8)]
	public void AFinishedMatchMovesTheMenuTutorialOn(int code, int stage, int next) {
		Save(p => p.menuTutorialStage = stage);
		Back(code);
		Assert.Equal(next, PreferencesManager.LoadPlayerDefinition().menuTutorialStage);
	}

	[Fact]
	public void ACancelledSearchIsCountedForSharingByTheNextScreen() {
		Back(1);
		Assert.True(Shows("Training"));
		Click("Training");
		Assert.Equal(1, PreferencesManager.LoadPlayerDefinition().popupsShareCounter);
		Assert.Null(ScreenManager.Args);
	}

	[Theory]
	[InlineData("Decline", "PlayGames: declined invitation inv")]
	[InlineData("Accept", "PlayGames: accepting invitation inv")]
	public void AnInvitationShowsOverTheMenuUntilItIsAnswered(string answer, string reached) {
		Start();
		FriendConnectionManager.Instance.OnInvitationReceived(new Invitation("inv", new Participant("p2", "Rival")), false);
		Engine.RunSeconds(0.1f);
		Assert.True(Shows("You have an invitation to a friend online match from Rival."));
		Assert.Contains(reached, Logged(() => Click(answer)));
		Assert.Null(FriendConnectionManager.Instance.PendingInvitation);
		Assert.False(Shows("Invitation to friend match!"));
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
