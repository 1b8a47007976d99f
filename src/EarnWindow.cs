/*
 * Confirms an ad reward. The caption's ?? placeholder is filled from the configured ad reward, a
 * fanned stack of coins and a localized note follow, and OK only hides the window.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class EarnWindow : BaseWindow
{
	private GameControllerSingleplayer controller;

	public EarnWindow(Rect rect, MenuScreen menuScreen)
		: base(rect)
	{
	}

	public override void drawContent(int windowID)
	{
		caption = Menu.Instance.Lang.GetString("you_earned_20");
		// Replace runs on every GUI pass against a freshly fetched string, so a changed AdReward
		// shows up at once. For example, AdReward 25 puts 25 in place of ??.
		caption = caption.Replace("??", PreferencesManager.Conf.AdReward + string.Empty);
		GUILayout.Space(20f * ratio);
		GUILayout.BeginArea(new Rect(10f * ratio, 67f * ratio, 260f * ratio, 260f * ratio));
		// This is the same coin fan as the daily reward: 20 icons 6 units apart, each a black
		// 39-unit shadow drawn 2 units up and left before the white 35-unit coin.
		for (int i = 0; i < 20; i++)
		{
			GUI.color = new Color(0f, 0f, 0f, 1f);
			GUI.DrawTexture(new Rect((53 + i * 6) * ratio, 0f * ratio, 39f * ratio, 39f * ratio), Images.Instance.i_money);
			GUI.color = new Color(1f, 1f, 1f, 1f);
			GUI.DrawTexture(new Rect((55 + i * 6) * ratio, 2f * ratio, 35f * ratio, 35f * ratio), Images.Instance.i_money);
		}
		GUILayout.Space(40f * ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("rewarded_later"), labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.Space(30f * ratio);
		if (GUILayout.Button(Menu.Instance.Lang.GetString("ok"), GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			Showing = false;
		}
		GUILayout.EndArea();
	}
}
