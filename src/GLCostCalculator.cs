/*
 * Static helpers for prices and progression. A skill upgrade costs 10 per new level, and the check
 * methods compare against the stored player definition. spendMoney deducts the amount and saves
 * the definition, and the next-level XP is 150 times a triangular number.
 */
using UnityEngine;

public class GLCostCalculator {

	public GLCostCalculator ()
	{
	}

	public static float calculateSkillUpgradeCost(int newLvl)
	{
		return 10 * newLvl;
	}
	
	public static bool haveEnoughMoney(float cost)
	{
		return PreferencesManager.PlayerDefinition.money >= cost;
	}

	public static bool haveEnoughGold(float cost)
	{
		return PreferencesManager.PlayerDefinition.gold >= cost;
	}

	public static bool haveEnoughXP(float minimumXP)
	{
		return PreferencesManager.PlayerDefinition.ptsXP >= minimumXP;
	}

	public static void spendMoney(float money)
	{
		Debug.Log("money " + PreferencesManager.PlayerDefinition.money);
		PreferencesManager.PlayerDefinition.money -= money;

		PreferencesManager.SavePlayerDefinition();

		Debug.Log("money " + PreferencesManager.PlayerDefinition.money);
	}

	public static float calculateNextLevelXp(int newLvl)
	{
		// For newLvl 2 this gives 150 * (9 + 3) / 2 = 900, and for newLvl 1 it gives 150 * 6 / 2 =
		// 450.
		return 150 * (Mathf.Pow(newLvl + 1, 2) + newLvl + 1) / 2;
	}

}
