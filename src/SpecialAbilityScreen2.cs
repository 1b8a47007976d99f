/*
 * Lets the player pick one of six special skills from a one-column grid while a preview fighter in
 * the scene plays the chosen skill. The constructor reads the stored skill id, spawns the fighter
 * prefab from Resources and applies the player's colours and equipment through SendMessage. Each
 * draw fires the special only when the grid index differs from the last previewed one. The back
 * button saves a changed id, and the leave hook destroys the fighter.
 */
using UnityEngine;

/// <summary>
/// Screen for selecting the player's special ability with a preview on the fighter.
/// </summary>
public class SpecialAbilityScreen2 : MenuScreen
{
	private int skillIdFormer;
	private int skillId;
	
	private GameObject playerGameObject;
	
	/// <summary>
	/// Starts at -1 so the first draw sends FireSpecial for the loaded skill, unless the loaded id
	/// is itself -1.
	/// </summary>
	private int skillIdPrevious = -1;
	
	/// <summary>
	/// Built during construction, so Menu.Instance and its language table must already exist; this
	/// order fixes grid indices 0 to 5, which are saved as specialSkillId.
	/// </summary>
	private string[] skillsLabels = new string[] {
		Menu.Instance.Lang.GetString("energy_ball"),
		Menu.Instance.Lang.GetString("armor"),
		Menu.Instance.Lang.GetString("invisibility"),
		Menu.Instance.Lang.GetString("fire_punch"),
		Menu.Instance.Lang.GetString("big"),
		Menu.Instance.Lang.GetString("small")
	};
	
	/// <summary>
	/// Initializes a new instance of the <see cref="SpecialAbilityScreen2"/> class.
	/// </summary>
	public SpecialAbilityScreen2()
	{
		this.OnScreenChanged();
		
		this.skillId = PreferencesManager.PlayerDefinition.specialSkillId;
		this.skillIdFormer = this.skillId;
		
		this.playerGameObject = (GameObject)Object.Instantiate(
			Resources.Load("RagdollPhotonColor4", typeof(GameObject)), new Vector3(3.0f, 0, 0), new Quaternion());
		
		// The colour and equipment messages are sent once here, not on every draw.
		playerGameObject.SendMessage("SetFillColor", this.playerDef.fillClr);
		playerGameObject.SendMessage("SetOutlineColor", this.playerDef.outlineClr);
		
		playerGameObject.SendMessage("SetHats", this.playerDef.hatEqupId);
		playerGameObject.SendMessage("SetGloves", this.playerDef.glowesEqupId);
		playerGameObject.SendMessage("SetShorts", this.playerDef.shortsEqupId);
	}
	
	protected override void DoDrawGUI()
	{
		base.DoDrawGUI();
		
		// Firing only on change keeps the preview from restarting the special on every GUI pass.
		if (this.skillIdPrevious != this.skillId)
		{
			playerGameObject.SendMessage("FireSpecial", this.skillId);
			this.skillIdPrevious = this.skillId;
		}
	}
	
	/// <summary>
	/// Draws the left column.
	/// </summary>
	protected override void LeftColumn()
	{		
		this.skillId = GUILayout.SelectionGrid(this.skillId, this.skillsLabels, 1, Menu.Instance.selectionGridStyle,
			GUILayout.Width(260 * this.ratio), GUILayout.Height(402 * this.ratio));
		
		GUILayout.Space(10 * this.ratio);
	}
	
	/// <summary>
	/// Draws the right column.
	/// </summary>
	protected override void RightColumn()
	{
		GUILayout.Label(new GUIContent(Menu.Instance.Lang.GetString("select_special"), this.i_special),
			GUILayout.Width(530 * this.ratio), GUILayout.Height(57 * this.ratio));
	}
	
	protected override void OnScreenLeave()
	{
		// Without this, the preview fighter would stay in the scene after the menu moves on.
		Object.Destroy(this.playerGameObject);
	}
	
	/// <summary>
	/// Raises the screen changed event.
	/// </summary>
	protected override void OnScreenChanged()
	{
	}
	
	/// <summary>
	/// Draws the actions area.
	/// </summary>
	protected override void ActionsArea()
	{
		if (GUILayout.Button(this.i_back, Menu.Instance.greyButtonStyle,
			GUILayout.Width(57 * this.ratio), GUILayout.Height(57 * this.ratio)))
		{			
			if (this.playerDef.menuTutorialStage == 3)
			{
				this.playerDef.menuTutorialStage = 4;
			}
			
			// The definition is saved only when the id differs from the one loaded, so an
			// unchanged skill leaves the tutorial stage change above unsaved here.
			if (this.skillIdFormer != this.skillId)
			{
				PreferencesManager.PlayerDefinition.specialSkillId = this.skillId;				
				PreferencesManager.SavePlayerDefinition();
			}

			this.PreviousScreen();
		}
	}
}
