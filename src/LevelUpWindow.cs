/*
 * Congratulates the player on a new level with the supplied icon and a localized message, and a
 * centered OK button hides it. The public level field is read only once the saved player level is
 * above 10.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LevelUpWindow : BaseWindow
{
	private MenuScreen menuScreen;

	public int level;

	public Texture2D levelUpIcon;

	public LevelUpWindow(Rect rect, MenuScreen menuScreen, Texture2D levelUpIcon)
		: base(rect)
	{
		this.menuScreen = menuScreen;
		this.levelUpIcon = levelUpIcon;
	}

	public override void drawContent(int windowID)
	{
		caption = Menu.Instance.Lang.GetString("congratulations");
		GUILayout.Space(20f * ratio);
		GUILayout.Label(levelUpIcon, iconStyle, GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio));
		// Up to level 10, the level name comes from its own language key built from the saved
		// level, so level 3 looks up "level 3". Above 10, the generic "level" word is followed by
		// the level field.
		if (PreferencesManager.PlayerDefinition.lvl <= 10)
		{
			GUILayout.Label(Menu.Instance.Lang.GetString("reached_level") + " " + Menu.Instance.Lang.GetString("level " + PreferencesManager.PlayerDefinition.lvl), labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(80f * ratio));
		}
		else
		{
			GUILayout.Label(Menu.Instance.Lang.GetString("reached_level") + " " + Menu.Instance.Lang.GetString("level") + " " + level, labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(80f * ratio));
		}
		GUILayout.Space(10f * ratio);
		// FlexibleSpace on both sides centers the OK button in its row.
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button("OK", GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	}
}
