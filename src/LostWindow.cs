/*
 * Shows the end screen of a lost fight: two columns of stats read from the GameController above a
 * centered button row. The left column holds duration, damage and reward; the right holds max
 * combo, kicks and XP. Menu hides the window and closes the game, and Restart, drawn only when the
 * constructor allowed it, hides it and restarts.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LostWindow : BaseWindow
{
	private GameController controller;

	private bool restartAvailable;

	public LostWindow(Rect rect, GameController controller, bool restartAvailable)
		: base(rect)
	{
		this.controller = controller;
		// Labels are left-aligned, so each stat name sits at the left of its row while
		// FlexibleSpace pushes the framed value to the right.
		labelStyle.alignment = TextAnchor.MiddleLeft;
		this.restartAvailable = restartAvailable;
	}

	public override void drawContent(int windowID)
	{
		caption = controller.Lang.GetString("lost");
		// The left column starts 10 units in and 67 down, below the caption. All sizes scale by
		// ratio.
		GUILayout.BeginArea(new Rect(10f * ratio, 67f * ratio, 240f * ratio, 412f * ratio));
		GUILayout.BeginHorizontal();
		GUILayout.Label(controller.Lang.GetString("duration"), labelStyle, GUILayout.Width(160f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.FlexibleSpace();
		GUILayout.Label(FormattedDuration(controller.PlayingDelta), controller.frameLabelStyle, GUILayout.Width(70f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.EndHorizontal();
		GUILayout.Space(10f * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.Label(controller.Lang.GetString("damage"), labelStyle, GUILayout.Width(160f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.FlexibleSpace();
		// Damage is a fraction turned into a rounded percent, so 0.456 gives 46%.
		GUILayout.Label(Mathf.RoundToInt(controller.Damage * 100f) + "%", controller.frameLabelStyle, GUILayout.Width(70f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.EndHorizontal();
		GUILayout.Space(10f * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.Label(controller.Lang.GetString("reward"), labelStyle, GUILayout.Width(120f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.FlexibleSpace();
		// The reward for a loss is always shown as 0 coins. The name column narrows to 120 units
		// so the coin icon and value fit in 100.
		GUILayout.Label(new GUIContent(" 0", controller.i_coins), controller.frameLabelStyle, GUILayout.Width(100f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		// The right column starts at x 300, 50 units past the 250-unit end of the left column.
		GUILayout.BeginArea(new Rect(300f * ratio, 67f * ratio, 240f * ratio, 412f * ratio));
		GUILayout.BeginHorizontal();
		GUILayout.Label(controller.Lang.GetString("max_combo"), labelStyle, GUILayout.Width(160f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.FlexibleSpace();
		GUILayout.Label(controller.Player.MaxCombo + string.Empty, controller.frameLabelStyle, GUILayout.Width(70f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.EndHorizontal();
		GUILayout.Space(10f * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.Label(controller.Lang.GetString("kicks"), labelStyle, GUILayout.Width(160f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.FlexibleSpace();
		GUILayout.Label(controller.Player.Kicks + string.Empty, controller.frameLabelStyle, GUILayout.Width(70f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.EndHorizontal();
		GUILayout.Space(10f * ratio);
		GUILayout.BeginHorizontal();
		// The XP row uses the same 120/100 split as the reward row, so its icon fits beside the
		// "+" value.
		GUILayout.Label(controller.Lang.GetString("xp_points"), labelStyle, GUILayout.Width(120f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.FlexibleSpace();
		GUILayout.Label(new GUIContent(" +" + controller.XpPoints, controller.i_xp), controller.frameLabelStyle, GUILayout.Width(100f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		// The button row sits at y 278 across both columns, 530 units wide. Flexible space on each
		// side centers one or two buttons.
		GUILayout.BeginArea(new Rect(10f * ratio, 278f * ratio, 530f * ratio, 57f * ratio));
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Without a restart, the Menu button is centered alone. With one, a 10-unit gap separates
		// the two buttons.
		if (restartAvailable)
		{
			if (GUILayout.Button(controller.Lang.GetString("restart"), GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
			{
				Showing = false;
				controller.RestartGame();
			}
			GUILayout.Space(10f * ratio);
		}
		if (GUILayout.Button(controller.Lang.GetString("menu"), GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
			controller.CloseGame();
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}
