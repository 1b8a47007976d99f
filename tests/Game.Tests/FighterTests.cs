using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>The fighter screen and its sub-screens, and the rules of costs, equipment and the gold store.</summary>
public class FighterTests : GameTest {
	/// <summary>Saves the player as set up, starts the game and opens My fighter.</summary>
	private static void Fighter(Action<PlayerDefinition> setUp = null) {
		if (setUp != null) setUp(Player);
		PreferencesManager.SavePlayerDefinition();
		Start();
		Click("My fighter");
	}

	private static void Run(string command) { Commands.Run(command); }

	[Fact]
	public void NickIsSavedShownOnReturnAndMovesTheTutorialOn() {
		Fighter();
		Run("type " + Find(Text("nickname")) + " Brawler");
		Assert.Equal(2, Player.menuTutorialStage);
		Click("i_back");

		Start();
		Click("My fighter");
		Assert.Equal("text field", Control("Brawler").Kind);
		Assert.Equal(2, Player.menuTutorialStage);
	}

	[Fact]
	public void FillPickerSetsTheColourWhileTheBorderStaysLocked() {
		Fighter();
		Click("Colors");
		Assert.True(Shows(Text("border_color_msg")));
		// The left column starts at (130, 44); the fill picker at 65 below its top, the border one at 260.
		Run("point 230 160");
		Run("point 230 355");
		Click("i_back");

		Start();
		Assert.Equal(new Color(0f, 0f, 0f, 0f), Player.fillClr);
		Assert.Equal(new Vector2(100f, 51f), Player.fillClrPos);
		Assert.Equal(new PlayerDefinition().outlineClrPos, Player.outlineClrPos);
	}

	[Fact]
	public void BorderPickerOpensAtLevelFive() {
		Fighter(p => p.lvl = 5);
		Click("Colors");
		Assert.False(Shows(Text("border_color_msg")));
		Run("point 230 355");
		Assert.Equal(new Vector2(100f, 51f), Player.outlineClrPos);
		Assert.Equal(new Color(0f, 0f, 0f, 0f), Player.outlineClr);
	}

	[Fact]
	public void ChosenSpecialIsSaved() {
		Fighter();
		Click("Specials");
		Click(Text("fire_punch"));
		Click("i_back");

		Start();
		Assert.Equal(3, Player.specialSkillId);
	}

	[Fact]
	public void SkillUpgradesTakeTheirCostUntilCoinsOrCapsRunOut() {
		Fighter(p => { p.money = 35; p.specialLvl = 10; p.kickLvl = 10; });
		Click("Skills upgrades");
		// Special and kick are at their cap: only attack and defense offer an upgrade.
		Assert.Equal(2, GUI.LastPass.Count(c => c.Text.EndsWith("Upgrade")));
		Click(" 10 - Upgrade");
		Click(" 20 - Upgrade");
		Assert.True(Control(" 30 - Upgrade").Off);
		Assert.True(Control(" 10 - Upgrade").Off);

		Start();
		Assert.Equal(5f, Player.money);
		Assert.Equal(2, Player.hitLvl);
		Assert.Equal(0, Player.defenseLvl);
	}

	[Fact]
	public void EquipmentIsTriedBoughtWornAndWonByVideo() {
		Fighter();
		Click("Accessories");
		Assert.Equal(1f, Control("i_cart").Color.a);
		// An item's image comes just before its coin price; a 60 coin hat adds 10% defense.
		int unaffordable = Find(" 60") - 1;
		for (int i = 0; i < 3; i++) Run(unaffordable.ToString());
		Assert.True(Shows("+10%"));
		Assert.True(Control("i_cart").Color.a < 1f);

		Click(" 20");
		int first = Player.hatEqupId;
		Click(" 2");
		Assert.Equal(0f, Player.money);
		Assert.Equal(0f, Player.gold);
		Assert.NotEqual(first, Player.hatEqupId);
		Assert.Equal(new[] { first, Player.hatEqupId }, Player.equimentsIds);
		// With no coins and no gold left, no price can be paid, whichever item is offered for a video.
		Assert.All(GUI.LastPass.Where(c => c.Kind == "button" && c.Text.StartsWith(" ") && char.IsDigit(c.Text[1])), c => Assert.True(c.Off, c.Text));
		Click("Wear");
		Assert.Equal(first, Player.hatEqupId);
		Click("Unwear");
		Assert.Equal(0, Player.hatEqupId);

		foreach (string category in new[] { "hats", "shorts", "gloves" }) {
			Click(Text(category));
			if (Shows("i_movie_equipment")) break;
		}
		Click("i_movie_equipment");
		Start();
		int won = Player.equimentsIds[2];
		Assert.Contains(won, new[] { Player.hatEqupId, Player.shortsEqupId, Player.glowesEqupId });
	}

	[Fact]
	public void GoldStoreListsThePacksAndTheUnpaidMarketGivesNoGold() {
		Fighter();
		Click("Accessories");
		Click("i_cart");
		foreach (string price in new[] { "0.99", "2.99", "5.99", "9.99" }) Find(Text("buy") + " (" + price + ")");
		Assert.True(Shows(" +220"));
		Click(Text("buy") + " (2.99)");
		Click("i_back");

		Start();
		Assert.Equal(2f, Player.gold);
	}

	[Fact]
	public void PaidPackCreditsGoldOnlyWhileTheStoreIsOpen() {
		Fighter();
		Click("Accessories");
		Click("i_cart");
		StoreInventory.TestPayMarket("gold_pack_4");
		Click("i_back");
		StoreInventory.TestPayMarket("gold_pack_4");

		Start();
		Assert.Equal(222f, Player.gold);
	}

	[Fact]
	public void RecoveryVideoRestoresHealth() {
		Fighter(p => p.health = 70);
		Assert.True(Shows("Recovery in 30 min."));
		Click("100%");

		Start();
		Assert.Equal(100, Player.health);
	}

	[Fact]
	public void LeaderboardsAndAchievementsSignInAndShow() {
		// A second start with no earlier sign-in: the menu does not sign in, the buttons do.
		Fighter(p => p.adsCounter = 1);
		Assert.False(Player.signedInGPS);
		Assert.Contains("Leaderboards:", Printed(() => Click("i_leaderboard")));
		Assert.True(PreferencesManager.LoadPlayerDefinition().signedInGPS);

		Player.signedInGPS = false;
		Assert.Contains("Achievements:", Printed(() => Click("i_achievements")));
		Assert.True(PreferencesManager.LoadPlayerDefinition().signedInGPS);
	}

	[Theory]
	[InlineData("Hats", 5, 33)]
	[InlineData("hats", 5, 0)]
	public void ItemsAreListedByCategoryUpToTheLevel(string category, int level, int count) {
		GLEquipment[] items = EquipmentsManager.AvailableEquipmentsByCategory(category, level);
		Assert.Equal(count, items.Length);
		Assert.All(items, e => Assert.True(e.category == category && e.minimumLevel <= level));
	}

	[Fact]
	public void PricesAreTwiceTheCatalogue() {
		Assert.Equal(420f, EquipmentsManager.GetEquipmentById(2057).cost);
	}
}
