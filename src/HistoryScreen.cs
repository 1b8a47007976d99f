/*
 * Lists the saved match reports of one tournament in a centred scrolling panel, last stored first,
 * with a header at each change of season. Each row shows a win or loss icon, the opponent, both
 * remaining health values and the date and time.
 */
using GooglePlayGames;
using UnityEngine;

public class HistoryScreen : MenuScreen {

	private GLTournament tournament;
	private MultiplayerTournamentProgress overallProgress;
	private Texture2D levelThumbnail;
	private Vector2 scrollPosition;

	public HistoryScreen(GLTournament tournament) {
		this.tournament = tournament;
		overallProgress = Menu.Instance.OverallProgress;
	}

	protected override void DoDrawGUI ()
	{
		// Without overall progress nothing is drawn, not even the base screen.
		if (overallProgress == null) {
			return;
		}
		base.DoDrawGUI ();
        // A 540 by 412 panel, scaled by ratio and centred on the screen.
        GUILayout.BeginArea(new Rect(Screen.width / 2 - 270 * ratio, Screen.height / 2 - 196 * ratio, 540 * ratio, 412 * ratio));
        GUILayout.Label(tournament.Name + " - matches history:", Styles.Instance.frameBigStyle, GUILayout.Width(360*ratio), GUILayout.Height(57*ratio));
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, true, GUILayout.Width(540*ratio), GUILayout.Height(258*ratio));
		// Season of the previously listed report; because it starts at 0, the first matching
		// report gets a header unless its own season is 0.
		int season = 0;
		// Walks the reports from last to first and skips other tournaments, e.g. seasons 1, 1, 2
		// stored in that order list as 2, 1, 1, with headers before the first and second rows.
		for (int i = overallProgress.gamesReports.Length-1; i>=0; i--) {
			GameReport gameReport = overallProgress.gamesReports [i];
			if (gameReport.tournamentId != tournament.TournamentId) {
				continue;
			}
			if (gameReport.season != season) {
				GUILayout.Label("Season " + gameReport.season + ":", Menu.Instance.emptyStyle, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio));
			}
			season = gameReport.season;
			GUILayout.BeginHorizontal();
			GUILayout.Label(new GUIContent ("", gameReport.won ? i_wins : i_looses), gameReport.won ? Styles.Instance.matchGreenStyle : Styles.Instance.matchRedStyle, GUILayout.Width(57 * ratio), GUILayout.Height(57 * ratio));
			GUILayout.Space (10 * ratio); 
			GUILayout.Label(gameReport.opponentsName, Menu.Instance.emptyStyle, GUILayout.Width(120 * ratio), GUILayout.Height(57 * ratio));
			GUILayout.Space (10 * ratio); 
			if (gameReport.won) {
				GUI.color = new Color (71/255f, 140/255f, 18/255f);
				// Both health values are rounded to whole percent, e.g. 63.6 and 0.4 show as "64%
				// - 0%".
				GUILayout.Label(Mathf.Round(gameReport.healthRemaining) + "% - "+Mathf.Round(gameReport.opponentsHealthRemaining) + "%", Menu.Instance.emptyStyle, GUILayout.Width(120 * ratio), GUILayout.Height(57 * ratio));
			} else {
				GUI.color = new Color (151/255f, 8/255f, 15/255f);
				GUILayout.Label(Mathf.Round(gameReport.healthRemaining) + "% - "+Mathf.Round(gameReport.opponentsHealthRemaining) + "%", Menu.Instance.emptyStyle, GUILayout.Width(120 * ratio), GUILayout.Height(57 * ratio));
			}
			// Resets the tint so the date label and the following rows are not coloured.
			GUI.color = new Color (1, 1, 1);
			GUILayout.Space (10 * ratio); 
			GUILayout.Label(gameReport.date + " " + gameReport.time, Menu.Instance.emptyStyle, GUILayout.Width(120 * ratio), GUILayout.Height(57 * ratio));
			GUILayout.EndHorizontal();
			GUILayout.Space(5*ratio);
		}
		GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

	protected override void ActionsArea ()
	{
		if (GUILayout.Button ( i_back, Menu.Instance.greyButtonStyle, GUILayout.Width(57*ratio), GUILayout.Height(57*ratio))) {
            PreviousScreen ();
		}
	}

	protected override void OnScreenChanged ()
	{
	}
}
