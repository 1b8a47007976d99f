/*
 * Shows four fighter skills, each with a level badge, a description and an upgrade button that
 * buys the next level with coins. A purchase spends the price of level + 1, raises the level,
 * saves the player definition and reports the new level as offense, defense, special or kick. A
 * button is drawn disabled when coins fall short, and GUI.enabled is reset to true after each
 * block so one unaffordable skill does not grey out the next. Special and kick stop at level 10,
 * and the back button advances tutorial stage 4 to 5.
 */
using UnityEngine;

/// <summary>
/// Skills menu screen.
/// </summary>
public class SkillsScreen : MenuScreen
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SkillsScreen"/> class.
	/// </summary>
	public SkillsScreen()
	{
		this.OnScreenChanged();
	}
	
	/// <summary>
	/// Raises the screen changed event.
	/// </summary>
	protected override void OnScreenChanged()
	{
	}

	/// <summary>
	/// Draws the left column elements.
	/// </summary>
	protected override void LeftColumn()
	{
		GUILayout.Space(30 * this.ratio);
		
		GUILayout.BeginHorizontal();
		// The badge adds boostAttack to hitLvl, but the price uses hitLvl alone, so a boost raises
		// the shown number without changing the cost.
		GUILayout.Label(new GUIContent(" " + (this.playerDef.hitLvl + this.playerDef.boostAttack), this.i_attack), 
			Menu.Instance.frameStyle, GUILayout.Width(60 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("strength_msg"), 
			Menu.Instance.emptyStyle, GUILayout.Width(190 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10 * this.ratio);
		
		// With GUI.enabled false, every control drawn afterwards is greyed out and ignores clicks
		// until it is reset below; here that covers only this upgrade button.
		if (!GLCostCalculator.haveEnoughMoney(GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.hitLvl + 1)))
		{
			GUI.enabled = false;
		}
		
		if (GUILayout.Button(new GUIContent(
			" " + GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.hitLvl + 1) + " - " + Menu.Instance.Lang.GetString("upgrade"), this.i_coins),
			GUILayout.Width(260 * this.ratio), GUILayout.Height(57 * this.ratio)))
		{
			// The price is read before the increment, so it matches the number on the button. With
			// hitLvl 3, the cost of level 4 is spent, hitLvl becomes 4, and 4 is reported.
			GLCostCalculator.spendMoney(GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.hitLvl + 1));
			this.playerDef.hitLvl++;
			
			// Saving on each purchase writes the new level at once rather than when the screen
			// closes.
			PreferencesManager.SavePlayerDefinition();
			
			InfinarioController.Instance.ReportUpgrade("offense", playerDef.hitLvl);
		}
		
		// Without this reset, an unaffordable attack upgrade would also disable the defense row
		// and everything drawn after it.
		GUI.enabled = true;
		
		GUILayout.Space(30 * this.ratio);
		
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(" " + (this.playerDef.defenseLvl + this.playerDef.boostDefense), this.i_defense), 
			Menu.Instance.frameStyle, GUILayout.Width(60 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("endurance_msg"), 
			Menu.Instance.emptyStyle, GUILayout.Width(190 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10 * this.ratio);
		
		if (!GLCostCalculator.haveEnoughMoney(GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.defenseLvl + 1)))
		{
			GUI.enabled = false;
		}
		
		if (GUILayout.Button(new GUIContent(" " + 
			GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.defenseLvl + 1) + " - " + Menu.Instance.Lang.GetString("upgrade"), this.i_coins),
			GUILayout.Width(260 * this.ratio), GUILayout.Height(57 * this.ratio)))
		{
			GLCostCalculator.spendMoney(GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.defenseLvl + 1));
			this.playerDef.defenseLvl++;
			
			PreferencesManager.SavePlayerDefinition();
			
			InfinarioController.Instance.ReportUpgrade("defense", playerDef.defenseLvl);
		}
		
		GUI.enabled = true;
	}
	
	/// <summary>
	/// Draws the right column.
	/// </summary>
	protected override void RightColumn()
	{
		GUILayout.Space(30 * this.ratio);
		
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(" " + this.playerDef.specialLvl, this.i_special), Menu.Instance.frameStyle, 
			GUILayout.Width(60 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("special_msg"), Menu.Instance.emptyStyle, 
			GUILayout.Width(200 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10 * this.ratio);
		
		// The affordability check runs before the level cap, so at level 10 GUI.enabled may be
		// false while only the blank placeholder is drawn.
		if (!GLCostCalculator.haveEnoughMoney(GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.specialLvl + 1)))
		{
			GUI.enabled = false;
		}
		
		// Special is capped at 10. At the cap, an empty label of button height takes the button's
		// place so the kick row below keeps its position.
		if (this.playerDef.specialLvl < 10)
		{
			if (GUILayout.Button(new GUIContent(
				" " + GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.specialLvl + 1) + " - " + Menu.Instance.Lang.GetString("upgrade"), this.i_coins),
				GUILayout.Width(260 * this.ratio), GUILayout.Height(57 * this.ratio)))
			{
				GLCostCalculator.spendMoney(GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.specialLvl + 1));
				this.playerDef.specialLvl++;
				
				PreferencesManager.SavePlayerDefinition();				

				InfinarioController.Instance.ReportUpgrade("special", playerDef.specialLvl);
			}
		}
		else
		{
			GUILayout.Label(string.Empty, GUILayout.Height(57 * this.ratio));
		}
		
		GUI.enabled = true;

		GUILayout.Space(30 * this.ratio);
		
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(" " + this.playerDef.kickLvl, this.i_kick),Menu.Instance.frameStyle,
			GUILayout.Width(60 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("kick_msg"), Menu.Instance.emptyStyle, 
			GUILayout.Width(190 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10 * this.ratio);
		
		if (!GLCostCalculator.haveEnoughMoney(GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.kickLvl + 1)))
		{
			GUI.enabled = false;
		}
		
		// Kick uses the same 10-level cap and the same placeholder as special.
		if (this.playerDef.kickLvl < 10)
		{
			if (GUILayout.Button(new GUIContent(
				" " + GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.kickLvl + 1) + " - " + Menu.Instance.Lang.GetString("upgrade"), this.i_coins),
				GUILayout.Width(260 * this.ratio), GUILayout.Height(57 * this.ratio)))
			{
				GLCostCalculator.spendMoney(GLCostCalculator.calculateSkillUpgradeCost(this.playerDef.kickLvl + 1));
				this.playerDef.kickLvl++;
				
				PreferencesManager.SavePlayerDefinition();
				
				InfinarioController.Instance.ReportUpgrade("kick", playerDef.kickLvl);
			}
		}
		else
		{
			GUILayout.Label(string.Empty, GUILayout.Height(57 * this.ratio));
		}
		
		GUI.enabled = true;
		
		GUILayout.Space(10 * this.ratio);
	}
	
	/// <summary>
	/// Draws the actions area.
	/// </summary>
	protected override void ActionsArea()
	{
		if (GUILayout.Button(this.i_back, Menu.Instance.greyButtonStyle, 
			GUILayout.Width(57 * this.ratio), GUILayout.Height(57 * this.ratio)))
		{
			// Leaving moves the menu tutorial from stage 4 to stage 5 and leaves other stages
			// unchanged; nothing is saved in this handler.
			if (this.playerDef.menuTutorialStage == 4)
			{
				this.playerDef.menuTutorialStage = 5;
			}
			
			this.PreviousScreen();
		}
	}
}
