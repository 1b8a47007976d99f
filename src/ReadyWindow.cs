/*
 * Shows the opponent's name, record and skill levels before a fight and runs a 15-second countdown
 * from the controller's StartTime. The Ready button appears only once 10 or fewer seconds remain.
 * Pressing it, or the countdown reaching zero, calls controller.Ready and hides the window.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ReadyWindow : BaseWindow
{
	private GLPlayer player;

	private GLPlayer opponent;

	private GameController controller;

	public ReadyWindow(Rect rect, GLPlayer player, GLPlayer opponent, GameController controller)
		: base(rect)
	{
		this.player = player;
		this.opponent = opponent;
		this.controller = controller;
	}

	public override void drawContent(int windowID)
	{
		caption = "Ready to fight?";
		GUILayout.BeginArea(new Rect(10f * ratio, 77f * ratio, 260f * ratio, 412f * ratio));
		GUILayout.Label(opponent.Name, labelStyle, GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.BeginHorizontal();
		// The record row shows level, wins and losses, each as a framed label with its icon from
		// the controller and a leading space before the number.
		GUILayout.Label(new GUIContent(" " + opponent.Level, controller.i_level), GameController.Instance.frameLabelStyle, GUILayout.Width(100f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.Space(10f * ratio);
		GUILayout.Label(new GUIContent(" " + opponent.Wons, controller.i_wins), GameController.Instance.frameLabelStyle, GUILayout.Width(70f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.Space(10f * ratio);
		GUILayout.Label(new GUIContent(" " + opponent.Looses, controller.i_looses), GameController.Instance.frameLabelStyle, GUILayout.Width(70f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.EndHorizontal();
		GUILayout.Space(10f * ratio);
		GUILayout.BeginHorizontal();
		// The skill row shows attack, defense, special and speed levels, and the speed value uses
		// the kick icon.
		GUILayout.Label(new GUIContent(string.Empty + opponent.HitLvl, controller.i_attack), GameController.Instance.frameLabelStyle, GUILayout.Width(57f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.Space(10f);
		GUILayout.Label(new GUIContent(string.Empty + opponent.DefenseLvl, controller.i_defense), GameController.Instance.frameLabelStyle, GUILayout.Width(57f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.Space(10f);
		GUILayout.Label(new GUIContent(string.Empty + opponent.SpecialLvl, controller.i_special), GameController.Instance.frameLabelStyle, GUILayout.Width(57f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.Space(10f);
		GUILayout.Label(new GUIContent(string.Empty + opponent.SpeedLvl, controller.i_kick), GameController.Instance.frameLabelStyle, GUILayout.Width(57f * ratio), GUILayout.Height(57f * ratio));
		GUILayout.EndHorizontal();
		GUILayout.Space(10f * ratio);
		// Seconds left are rounded, not truncated: 6.4 s elapsed gives 8.6, so the button reads
		// Ready (9). The button first shows at about 4.5 s elapsed, and auto-ready fires from
		// about 14.5 s.
		int secondsLeft = Mathf.RoundToInt(15f - (Time.time - controller.StartTime));
		// When time runs out, the player is readied without input. This check comes before the
		// button, so the window is marked hidden in that same pass.
		if (secondsLeft <= 0)
		{
			controller.Ready();
			Showing = false;
		}
		if (secondsLeft <= 10 && GUILayout.Button("Ready (" + secondsLeft + ")", GUILayout.Width(260f * ratio), GUILayout.Height(57f * ratio)))
		{
			controller.Ready();
			Showing = false;
		}
		GUILayout.EndArea();
	}
}
