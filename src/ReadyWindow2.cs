/*
 * Shows a pre-match screen with two side-by-side columns of player stats and a single Ready
 * button. On each GUI pass, drawContent reads the current values of the two GLPlayer objects given
 * at construction. It lays out the player on the left and the opponent on the right. A click on
 * the button calls controller.Ready() and hides the window. Unlike the other windows here, every
 * position and size is a fixed pixel value that is not multiplied by ratio.
 */
using UnityEngine;

public class ReadyWindow2 : BaseWindow {

	GLPlayer player;
	GLPlayer opponent;

	/// <summary>
	/// Supplies Ready() and the icons drawn beside each number (i_level, i_wins and so on); the
	/// frame label style comes from GameController.Instance instead.
	/// </summary>
	GameController controller;

	public ReadyWindow2(Rect rect, GLPlayer player, GLPlayer opponent, GameController controller) : base(rect) {
		this.player = player;
		this.opponent = opponent;
		this.controller = controller;
	}

	public override void drawContent (int windowID) {
		// The caption is looked up in the language table on every draw, so it follows the current
		// language.
		caption = Menu.Instance.Lang.GetString("ready_msg");
		// Left column: a 260-wide area starting 77 down; the opponent area at x 270 mirrors it,
		// leaving a 10-pixel gap between them.
		GUILayout.BeginArea(new Rect(0, 77, 260, 412));
		
		GUILayout.Label(player.Name, labelStyle, GUILayout.Width (260), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		// First row holds level, wins and losses, each prefixed with a space to separate the
		// number from its icon; 100+70+70 plus two 10-pixel gaps makes 260, the area width.
		GUILayout.Label(new GUIContent(" " + player.Level, controller.i_level), GameController.Instance.frameLabelStyle, GUILayout.Width (100), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.Label(new GUIContent(" " + player.Wons, controller.i_wins), GameController.Instance.frameLabelStyle, GUILayout.Width (70), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.Label(new GUIContent(" " + player.Looses, controller.i_looses), GameController.Instance.frameLabelStyle, GUILayout.Width (70), GUILayout.Height (57));
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		// Second row holds four 57-wide combat levels with no leading space (4×57 plus three
		// 10-pixel gaps is 258); the speed level is drawn with the i_kick icon.
		GUILayout.Label(new GUIContent(string.Empty + player.HitLvl, controller.i_attack), GameController.Instance.frameLabelStyle, GUILayout.Width (57), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.Label(new GUIContent(string.Empty + player.DefenseLvl, controller.i_defense), GameController.Instance.frameLabelStyle, GUILayout.Width (57), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.Label(new GUIContent(string.Empty + player.SpecialLvl, controller.i_special), GameController.Instance.frameLabelStyle, GUILayout.Width (57), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.Label(new GUIContent(string.Empty + player.SpeedLvl, controller.i_kick), GameController.Instance.frameLabelStyle, GUILayout.Width (57), GUILayout.Height (57));
		GUILayout.EndHorizontal();
		GUILayout.EndArea ();

		GUILayout.BeginArea(new Rect(270, 77, 260, 412));
		
		GUILayout.Label(opponent.Name, labelStyle, GUILayout.Width (260), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(" " + opponent.Level, controller.i_level), GameController.Instance.frameLabelStyle, GUILayout.Width (100), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.Label(new GUIContent(" " + opponent.Wons, controller.i_wins), GameController.Instance.frameLabelStyle, GUILayout.Width (70), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.Label(new GUIContent(" " + opponent.Looses, controller.i_looses), GameController.Instance.frameLabelStyle, GUILayout.Width (70), GUILayout.Height (57));
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(string.Empty + opponent.HitLvl, controller.i_attack), GameController.Instance.frameLabelStyle, GUILayout.Width (57), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.Label(new GUIContent(string.Empty + opponent.DefenseLvl, controller.i_defense), GameController.Instance.frameLabelStyle, GUILayout.Width (57), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.Label(new GUIContent(string.Empty + opponent.SpecialLvl, controller.i_special), GameController.Instance.frameLabelStyle, GUILayout.Width (57), GUILayout.Height (57));
		GUILayout.Space(10);
		GUILayout.Label(new GUIContent(string.Empty + opponent.SpeedLvl, controller.i_kick), GameController.Instance.frameLabelStyle, GUILayout.Width (57), GUILayout.Height (57));
		GUILayout.EndHorizontal();
		
		GUILayout.EndArea ();

		// The button area spans x 145 to 405 at y 278, straddling the gap between the columns and
		// lying inside their vertical range.
		GUILayout.BeginArea(new Rect(145, 278, 260, 57));
		if (GUILayout.Button(Menu.Instance.Lang.GetString("ready"), GUILayout.Width (260), GUILayout.Height (57))) {
			// Ready runs once, on the pass where the button reports the click, and the window
			// hides on that same pass.
			controller.Ready();
			Showing = false;
		}
		GUILayout.EndArea ();
	}
}
