/*
 * Draws the daily-reward popup: a caption whose ?? placeholder becomes the coin amount, a fanned
 * stack of coin icons, and an OK button that only hides the window.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class DailyRewardWindow : BaseWindow
{
	private GameControllerSingleplayer controller;

	public DailyRewardWindow(Rect rect, MenuScreen menuScreen)
		: base(rect)
	{
	}

	public override void drawContent(int windowID)
	{
		caption = Menu.Instance.Lang.GetString("daily_reward_20");
		// The amount grows with the saved player level as lvl * 5 + 20, so level 2 shows 30.
		// Appending string.Empty turns the int into text.
		caption = caption.Replace("??", PreferencesManager.PlayerDefinition.lvl * 5 + 20 + string.Empty);
		GUILayout.Space(20f * ratio);
		GUILayout.BeginArea(new Rect(10f * ratio, 67f * ratio, 260f * ratio, 260f * ratio));
		// Twenty coins step 6 units right each, from x 53 to 167. Each one first gets a black
		// 39-unit copy, 2 units up and left, as a shadow under the white 35-unit coin.
		for (int i = 0; i < 20; i++)
		{
			GUI.color = new Color(0f, 0f, 0f, 1f);
			GUI.DrawTexture(new Rect((53 + i * 6) * ratio, 0f * ratio, 39f * ratio, 39f * ratio), Images.Instance.i_money);
			GUI.color = new Color(1f, 1f, 1f, 1f);
			GUI.DrawTexture(new Rect((55 + i * 6) * ratio, 2f * ratio, 35f * ratio, 35f * ratio), Images.Instance.i_money);
		}
		GUILayout.Space(40f * ratio);
		GUILayout.Space(30f * ratio);
		if (GUILayout.Button(Menu.Instance.Lang.GetString("ok"), GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
		}
		GUILayout.EndArea();
	}
}
