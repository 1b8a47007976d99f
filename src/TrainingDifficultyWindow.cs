/*
 * Lets the player pick one of four difficulties for a training fight and then starts it. The
 * chosen index lives in difficultyId across GUI passes and drives the coin reward on display. When
 * Fight is pressed, that index and the tournament are handed to the scene loader, and the scene
 * name is built from selectedTournament.
 */
using UnityEngine;

public class TrainingDifficultyWindow : BaseWindow {

	int difficultyId;
	/// <summary>
	/// Labels are looked up once, when the window is constructed, so they keep the language active
	/// at that time; index 0 is easy and 3 is brutal.
	/// </summary>
	string[] difficultyLabels = new string[]{Menu.Instance.Lang.GetString("easy"), Menu.Instance.Lang.GetString("medium"), Menu.Instance.Lang.GetString("hard"), Menu.Instance.Lang.GetString("brutal")};
	
	int selectedTournament;
	GLTournament tournament;
	
	Texture2D iWon;
	Texture2D iCoins;

	public TrainingDifficultyWindow(Rect rect, int selectedTournament, GLTournament tournament, Texture2D iWon, Texture2D iCoins) : base(rect){
		this.selectedTournament = selectedTournament;
		this.tournament = tournament;
		this.iWon = iWon;
		this.iCoins = iCoins;
	}
	
	public override void drawContent(int windowID) {
		caption = Menu.Instance.Lang.GetString("difficulty");
		GUILayout.Space(20 * ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("difficulty_msg"), labelStyle, GUILayout.Width (260 * ratio), GUILayout.Height(57 * ratio));
		GUILayout.Space(30 * ratio);
		// SelectionGrid returns the clicked index or the one passed in, so storing it back keeps
		// the choice between passes; four columns put all labels in one row.
		difficultyId = GUILayout.SelectionGrid(difficultyId, difficultyLabels, 4, Menu.Instance.selectionGridStyle, GUILayout.Width (260 * ratio), GUILayout.Height(67 * ratio));
		GUILayout.Space(10 * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.Space(15 * ratio);
		// These padding values are written onto labelStyle itself, so they also apply to every
		// later label drawn with that style.
		labelStyle.padding.top = Mathf.RoundToInt(14 * ratio);
		labelStyle.padding.bottom = Mathf.RoundToInt(18 * ratio);
		GUILayout.Label(new GUIContent(" " + Menu.Instance.Lang.GetString("reward"), iWon), labelStyle, GUILayout.Width (130 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.Space(10 * ratio);
		// The reward is difficultyId + 1 coins; for example, index 2 shows " +3".
		GUILayout.Label(new GUIContent(" +" + ((1) * (difficultyId + 1)).ToString(), iCoins), Menu.Instance.frameWhiteStyle, GUILayout.Width (80 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.EndHorizontal();
		GUILayout.Space(10 * ratio);
		if ( GUILayout.Button(Menu.Instance.Lang.GetString("fight"), Menu.Instance.yellowButtonStyle, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio))){
			Showing = false;
			// A selectedTournament of 0 loads "GamePlayLevel1"; the object array carries the
			// difficulty index and the tournament into the loaded level.
			ScreenManager.LoadLevelWithLoadingScreenSingleplayer("GamePlayLevel" + (selectedTournament + 1), new object[] { difficultyId, tournament });
		}
	}
}
