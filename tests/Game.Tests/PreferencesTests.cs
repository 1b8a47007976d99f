/*
 * Checks the storage of preferences and the language table. The nick must not appear in the stored
 * player string but must load back, tournament progress is kept separately for each tournament id,
 * and every literal key the source asks for must have a string.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using UnityEngine;
using Xunit;

public class PreferencesTests : GameTest {
	[Fact]
	public void PlayerDefinitionIsSavedEncryptedAndLoadedBack() {
		Player.nick = "Brawler";
		Player.money = 345;
		PreferencesManager.SavePlayerDefinition();

		string stored = PlayerPrefs.GetString("PlayerDefinition", "");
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

public class LangTests {
	[Fact]
	public void EveryKeyTheCodeAsksForHasItsString() {
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
		Lang lang = new Lang(Resources.Load<TextAsset>("lang"), "English");
		// Collects literal keys from Lang.GetString("...") calls in src, adds "level 0" to "level
		// 10" because those keys are built at run time, and removes duplicates. A key missing from
		// the table comes back unchanged, which is what the assert looks for.
		var keys = Directory.GetFiles(Path.Combine(root, "src"), "*.cs", SearchOption.AllDirectories)
			.SelectMany(f => Regex.Matches(File.ReadAllText(f), "[Ll]ang\\s*\\.\\s*GetString\\s*\\(\\s*\"([^\"]+)\"\\s*\\)").Select(m => m.Groups[1].Value))
			.Concat(Enumerable.Range(0, 11).Select(i => "level " + i)).Distinct().ToList();

		Assert.True(keys.Count > 150);
		Assert.DoesNotContain(keys, k => lang.GetString(k) == k);
		// A language the table lacks falls back to English.
		Assert.Equal("English", new Lang(Resources.Load<TextAsset>("lang"), "Russian").Language);
	}
}
