/*
 * Draws the settings menu as two columns of rows 57 units tall with 10-unit gaps, every size
 * scaled by ratio. The left column ties three toggles directly to the sound, music and vibrate
 * flags of playerDef and ends with a credit line. The right column is blank rows, then a back
 * button that saves the player definition and returns to the previous screen.
 */
using UnityEngine;

/// <summary>
/// Settings menu screen.
/// </summary>
public class SettingsScreen : MenuScreen
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SettingsScreen"/> class.
	/// </summary>
	public SettingsScreen()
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
	/// Draws the left column.
	/// </summary>
	protected override void LeftColumn()
	{	
		// A blank label of row height pushes the first toggle down to the second row, and the
		// right column's blank rows match this spacing.
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle, GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		
		GUILayout.BeginHorizontal();
		GUILayout.Space(60 * this.ratio);
		// Toggle returns the new state on the pass where it is clicked, so the assignment is what
		// records the choice; only the back button persists it.
		this.playerDef.sound = GUILayout.Toggle(this.playerDef.sound, 
			string.Empty, GUILayout.Width(64 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("sound_effects"), 
			Menu.Instance.emptyStyle, GUILayout.Width(190 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10 * this.ratio);
		
		GUILayout.BeginHorizontal();
		GUILayout.Space(60 * this.ratio);
		this.playerDef.music = GUILayout.Toggle(this.playerDef.music, 
			string.Empty, GUILayout.Width(64 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("music"), 
			Menu.Instance.emptyStyle, GUILayout.Width(190 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10 * this.ratio);
		
		GUILayout.BeginHorizontal();
		GUILayout.Space(60 * this.ratio);
		this.playerDef.vibrate = GUILayout.Toggle(this.playerDef.vibrate, 
			string.Empty, GUILayout.Width(64 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("vibrations"), 
			Menu.Instance.emptyStyle, GUILayout.Width(190 * this.ratio), GUILayout.Height(57 * this.ratio));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10 * this.ratio);
		
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle, GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		// The translation string is joined directly to the credit text, so any separating space
		// has to come from that string.
		GUILayout.Label("Example Games 2016" + Menu.Instance.Lang.GetString("translation"), 
			Menu.Instance.emptyStyle, GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
	}
	
	/// <summary>
	/// Draws the right column.
	/// </summary>
	protected override void RightColumn()
	{	
		// Five blank rows of 57 plus 10 mirror the left column's six rows, from the opening blank
		// row to the blank row before the credit line. This puts the back button on the sixth row,
		// level with the credits.
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle, GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle, GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle, GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle, GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle, GUILayout.Height(57 * this.ratio));
		GUILayout.Space(10 * this.ratio);
		
		GUILayout.BeginHorizontal();
		// The empty label takes up the free width of the row, which pushes the button to the right
		// edge.
		GUILayout.Label(string.Empty);
		if (GUILayout.Button(this.i_back, Menu.Instance.greyButtonStyle, 
			GUILayout.Width(57 * this.ratio), GUILayout.Height(57 * this.ratio)))
		{
			// Saving before PreviousScreen writes the toggled flags before the screen changes.
			PreferencesManager.SavePlayerDefinition();
			this.PreviousScreen();
		}
		GUILayout.EndHorizontal();
	}
}
