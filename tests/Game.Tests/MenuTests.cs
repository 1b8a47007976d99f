using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void NewPlayerSeesTheMainMenuAndTheFirstStepsHint() {
		Start();

		Assert.Equal("Menu", Application.loadedLevelName);
		// Status labels begin with a space, so the searches include it.
		foreach (string label in new[] { " " + Text("level 0"), " 0/150", " 100%", " 20", " 2" }) Assert.True(Shows(label), label);
		foreach (string button in new[] { "i_settings", "i_exit", "i_fb" }) Find(button);
		Find(Text("my_fighter"));
		Find(Text("training"));
		Assert.True(Shows(Text("menu_tutorial0_msg")));

		Click(Text("continue"));
		Assert.False(Shows(Text("menu_tutorial0_msg")));
		// Escape on the first screen has nowhere to go back to.
		Assert.DoesNotContain("Exception", Logged(() => Commands.Run("back")));
		Find(Text("my_fighter"));
	}

	[Fact]
	public void EachStartCountsAnAdPreloadAndANewDayGivesTheDailyReward() {
		string log = Logged(() => Start());
		Assert.Equal(1, Player.adsCounter);
		Assert.Equal(100, Player.remainingMatches);
		Assert.Contains("Notification 1 at " + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), log);
		Assert.False(Shows(Text("daily_reward_20").Replace("??", "20")));

		// A stored date of "yesterday" counts as a new day: the second start pays 20 coins (20 →
		// 40) and refills matches from 3 to 100.
		Player.date = "yesterday";
		Player.remainingMatches = 3;
		PreferencesManager.SavePlayerDefinition();
		Start();
		Commands.Run("wait 0.1");

		Assert.Equal(2, Player.adsCounter);
		Assert.Equal(100, Player.remainingMatches);
		Assert.Equal(40f, Player.money);
		Assert.True(Shows(Text("daily_reward_20").Replace("??", "20")));
	}

	[Theory]
	[InlineData(0, false, 20f)]
	[InlineData(1, true, 20f)]
	public void TheDailyCheckPaysOnlyFreePlayersWhoHaveSeenAnAd(int adsCounter, bool pro, float money) {
		Start();
		Player.date = "yesterday";
		Player.adsCounter = adsCounter;
		Player.hasPro = pro;
		Player.lvl = 1;
		Player.remainingMatches = 0;

		Menu.Instance.checkMatchesRemaining();

		Assert.Equal(money, Player.money);
		Assert.Equal(pro ? 0 : 100, Player.remainingMatches);
	}

	[Fact]
	public void SettingsAreSavedByBackAndKeptAfterARestart() {
		Start();
		Click(Text("continue"));
		Click("i_settings");
		// The sound toggle is the control just before its label; four controls after it is the one
		// that turns vibrate on.
		int sound = GUI.LastPass.FindIndex(c => c.Text == Text("sound_effects")) - 1;
		Commands.Run(sound.ToString());
		Commands.Run((sound + 4).ToString());
		Assert.False(Player.sound);
		Assert.True(Player.vibrate);
		Click("i_back");

		Start();
		Assert.False(Player.sound);
		Assert.True(Player.music);
		Assert.True(Player.vibrate);
	}

	[Fact]
	public void ExitEndsTheGameAndTheFacebookButtonOpensItsPage() {
		Start();
		Assert.Contains("Opening URL: https://www.facebook.com/", Printed(() => Click("i_fb")));
		// Run returns false for exit and leaves a quit request on the engine.
		Assert.False(Commands.Run(Find("i_exit").ToString()));
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void TheMenuShowsTheOnlineCountAndPingOrOffline() {
		Start();
		Assert.Equal(1, RoomsChecker.statPlayersCount);
		Assert.True(Shows(Text("online")));
		Assert.True(Shows(" " + Text("ping") + ": 0 "));

		Application.internetReachability = NetworkReachability.NotReachable;
		Start();
		Commands.Run("wait 0.1");
		Assert.Equal(0, RoomsChecker.statPlayersCount);
		Assert.True(Shows(Text("offline")));
	}

	[Fact]
	public void TheStatusBarShowsTheNextLevelsXp() {
		Player.lvl = 3;
		Player.ptsXP = 7;
		PreferencesManager.SavePlayerDefinition();
		Start();
		// At level 3 the bar shows the XP against the next level's 1500.
		Assert.True(Shows(" 7/1500"));
	}
}
