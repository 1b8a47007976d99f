using System.Linq;
using UnityEngine;
using Xunit;

public class PreferencesTests : GameTest {
	[Fact]
	public void PlayerDefinitionIsSavedEncryptedAndLoadedBack() {
		Player.nick = "Brawler";
		Player.money = 345;
		PreferencesManager.SavePlayerDefinition();

		string stored = PlayerPrefs.GetString("PlayerDefinition");
		Assert.DoesNotContain("Brawler", stored);
		PlayerDefinition loaded = PreferencesManager.LoadPlayerDefinition();
		Assert.Equal("Brawler", loaded.nick);
		Assert.Equal(345f, loaded.money);
	}

	[Fact]
	public void TournamentProgressIsSavedPerTournament() {
		MultiplayerTournamentProgress progress = PreferencesManager.LoadMultiplayerTournamentProgress(2);
		progress.gamesWon = 4;
		PreferencesManager.SaveMultiplayerTournamentProgress(progress);

		Assert.Equal(4, PreferencesManager.LoadMultiplayerTournamentProgress(2).gamesWon);
		Assert.Equal(0, PreferencesManager.LoadMultiplayerTournamentProgress(3).gamesWon);
	}
}
