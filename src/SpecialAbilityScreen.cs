using UnityEngine;

/// <summary>
/// Screen for selecting the player's special ability.
/// </summary>
public class SpecialAbilityScreen : MenuScreen
{
	/// <summary>
	/// skillIdFormer holds the id loaded at construction, so that Back can tell whether the player
	/// changed the selection.
	/// </summary>
	private int skillIdFormer;
	private int skillId;
	
	private string[] skillsLabels = new string[] {
		"Energy Ball",
		"Armor",
		"Invisibility",
	};
	
	/// <summary>
	/// Initializes a new instance of the <see cref="SpecialAbilityScreen"/> class.
	/// </summary>
	public SpecialAbilityScreen()
	{
		this.OnScreenChanged();
		
		this.skillId = PreferencesManager.PlayerDefinition.specialSkillId;
		this.skillIdFormer = this.skillId;
	}
	
	protected override void DoDrawGUI()
	{
		GUILayout.BeginArea(new Rect(Screen.width / 2 - 270 * this.ratio, 
			Screen.height / 2 - 196 * this.ratio, 540 * this.ratio, 412 * this.ratio));
		
		GUILayout.Label("Select your special ability:",
			GUILayout.Width(530 * this.ratio), GUILayout.Height(57 * this.ratio));
		
		// The grid index is stored as specialSkillId, so the order of skillsLabels must match the
		// skill ids. With three columns, all three labels sit in one row.
		this.skillId = GUILayout.SelectionGrid(this.skillId, this.skillsLabels, 3, Menu.Instance.selectionGridStyle,
			GUILayout.Width(530 * this.ratio), GUILayout.Height(67 * this.ratio));
				
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent("\nrelease energy to hit an opponent", this.i_special_energy), Menu.Instance.specialAbilityStyle,
			GUILayout.Width(170 * this.ratio), GUILayout.Height(124 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(new GUIContent("\nturn on to protect you against hits", this.i_special_armor), Menu.Instance.specialAbilityStyle,
			GUILayout.Width(170 * this.ratio), GUILayout.Height(124 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(new GUIContent("\nturn on to hide from an opponent", this.i_special_invisibility), Menu.Instance.specialAbilityStyle,
			GUILayout.Width(170 * this.ratio), GUILayout.Height(124 * this.ratio));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10 * this.ratio);
		
		// GUIStyle is a reference type, so this changes the shared emptyStyle for every screen
		// that uses it. The text colour is set to black again after this label is drawn.
		GUIStyle infoStyle = Menu.Instance.emptyStyle;
		infoStyle.normal.textColor = new Color(0.62f, 0, 1f);
		GUILayout.Label(new GUIContent(" If you change your special ability, your special skill level will" + 
			"\n restart from zero!", this.i_special), infoStyle,
			GUILayout.Width(530 * this.ratio), GUILayout.Height(57 * this.ratio));
		infoStyle.normal.textColor = new Color(0, 0, 0);
		
		GUILayout.Space(10 * this.ratio);
		
		GUILayout.BeginHorizontal();
		GUILayout.Label(string.Empty);
		if (GUILayout.Button(this.i_back, Menu.Instance.greyButtonStyle,
			GUILayout.Width(57 * this.ratio), GUILayout.Height(57 * this.ratio)))
		{
			// The level is only reset to zero when the id actually differs. Re-picking the current
			// ability keeps the current level.
			if (this.skillIdFormer != this.skillId)
			{
				PreferencesManager.PlayerDefinition.specialSkillId = this.skillId;
				PreferencesManager.PlayerDefinition.specialLvl = (0);
			
				PreferencesManager.SavePlayerDefinition();
			}
			
			this.NextScreen(new FighterScreen(), new MainMenuScreen());
		}
		GUILayout.EndHorizontal();
		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// Draws the left column.
	/// </summary>
	protected override void LeftColumn()
	{		
	}
	
	/// <summary>
	/// Draws the right column.
	/// </summary>
	protected override void RightColumn()
	{		
	}
	
	/// <summary>
	/// Raises the screen changed event.
	/// </summary>
	protected override void OnScreenChanged()
	{
	}
}
