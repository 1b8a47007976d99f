/*
 * Congratulation dialog for an unlocked tournament. Its level thumbnail is optional and is set
 * through SetLevelThumbnail or the public field. drawContent skips the image row while the
 * thumbnail is null, so the message moves up. OK only hides the window.
 */
using UnityEngine;

public class UnlockedTournamentWindow : BaseWindow {
	MenuScreen menuScreen;
	public Texture2D levelIcon;

	public UnlockedTournamentWindow(Rect rect, MenuScreen menuScreen) : base(rect){
		this.menuScreen = menuScreen;
	}

	public override void drawContent (int windowID) {
		caption = Menu.Instance.Lang.GetString("congratulations");
		GUILayout.Space(20 * ratio);
		if (levelIcon != null) {
			GUILayout.Label(levelIcon, iconStyle, GUILayout.Width (260 * ratio), GUILayout.Height (124 * ratio));
		}
		GUILayout.Label(Menu.Instance.Lang.GetString("unlocked_tournament_msg"), labelStyle, GUILayout.Width (260 * ratio), GUILayout.Height (124 * ratio));
		GUILayout.Space(10 * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button("OK", GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio))) {
			Showing = false;
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	}

	/// <summary>
	/// May be called while the window is already showing; the next GUI pass draws the new icon.
	/// </summary>
	public void SetLevelThumbnail(Texture2D levelIcon){
		this.levelIcon = levelIcon;
	}
}
