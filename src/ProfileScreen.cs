/*
 * First-run profile form: the player types a nickname and picks one of three special abilities.
 * Continue saves both along with a new multiplayer tournament progress, then moves to the fighter
 * screen with a new main menu as its back target. It replaces the base DoDrawGUI, so none of the
 * base columns, status bar, popups or Escape handling run here.
 */
using UnityEngine;

public class ProfileScreen : MenuScreen { 
	
	/// <summary>
	/// Index into skillsLabels, 0 by default, so Energy Ball starts selected; it is saved as
	/// specialSkillId.
	/// </summary>
	private int skillId;
	
	/// <summary>
	/// Prefilled text, saved exactly as it stands when Continue is pressed, even if the player
	/// never edits it.
	/// </summary>
	private string nick = "Nickname";
	
	private string[] skillsLabels = new string[3] { "Energy Ball", "Armor", "Invisibility" };
	
	public ProfileScreen() : base() {
		OnScreenChanged();	
	}
	
	protected override void DoDrawGUI() {
		GUILayout.BeginArea (new Rect(Screen.width/2 - 270* ratio, Screen.height/2 - 196* ratio, 540* ratio, 412* ratio));
		
		GUILayout.BeginHorizontal();
		GUILayout.Label( "Enter your nickname:", GUILayout.Width(260* ratio), GUILayout.Height(57* ratio) );
		GUILayout.Space(10* ratio);
		nick = GUILayout.TextField(nick,  GUILayout.Width(260* ratio), GUILayout.Height(57* ratio));
		GUILayout.EndHorizontal();
		
		GUILayout.Label( "Select your special ability:", GUILayout.Width(530* ratio), GUILayout.Height(57* ratio));
		// Three columns put all labels in a single row, and the description labels below follow
		// the same order.
		skillId = GUILayout.SelectionGrid(skillId, skillsLabels, 3, Menu.Instance.selectionGridStyle, GUILayout.Width(530* ratio), GUILayout.Height(67* ratio));
		
		GUILayout.BeginHorizontal();
		GUILayout.Label( new GUIContent("\nrelease energy to hit an opponent", i_special_energy), Menu.Instance.specialAbilityStyle, GUILayout.Width(170* ratio), GUILayout.Height(124* ratio));
		GUILayout.Space(10* ratio);
		GUILayout.Label( new GUIContent("\nturn on to protect you against hits", i_special_armor), Menu.Instance.specialAbilityStyle, GUILayout.Width(170* ratio), GUILayout.Height(124* ratio));
		GUILayout.Space(10* ratio);
		GUILayout.Label( new GUIContent("\nturn on to hide from an opponent", i_special_invisibility), Menu.Instance.specialAbilityStyle, GUILayout.Width(170* ratio), GUILayout.Height(124* ratio));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10* ratio);
		
		GUILayout.BeginHorizontal();	
		GUILayout.Label( "Special ability could be changed later.", Menu.Instance.emptyStyle, GUILayout.Width(260* ratio), GUILayout.Height(57* ratio) );
		GUILayout.Space(10* ratio);
		
		if ( GUILayout.Button( "Continue", Menu.Instance.yellowButtonStyle, GUILayout.Width(260* ratio), GUILayout.Height(57* ratio))) {
			PreferencesManager.PlayerDefinition.nick = nick;
			PreferencesManager.PlayerDefinition.specialSkillId = skillId;
			PreferencesManager.SavePlayerDefinition();

			// Each press of Continue replaces the stored progress with a new object built from 0.
			PreferencesManager.SaveMultiplayerTournamentProgress(new MultiplayerTournamentProgress(0));

			NextScreen(new FighterScreen(), new MainMenuScreen());
		}
		GUILayout.EndHorizontal();
		
		GUILayout.EndArea();
		
	}
	
	/// <summary>
	/// Empty; the overridden DoDrawGUI never calls these hooks.
	/// </summary>
	protected override void LeftColumn() {
	}
	
	protected override void RightColumn() {
	}
	
	protected override void OnScreenChanged() {
	}
}
