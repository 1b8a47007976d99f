/*
 * Shows the current season of the tournament at the player's saved selection. It draws a row of
 * match results, a win progress bar with medal and title markers, and a button that either starts
 * a new season or loads the next match's gameplay level. The constructor picks the tournament and
 * its progress object by that saved index, starts a season at once if the progress was never
 * entered, then runs OnScreenChanged and CheckPopups. StartNewSeason resets the shared progress
 * object in place and saves it, so the selection screen, which reads the same
 * Menu.Instance.Progresses list, sees the reset. Side buttons open the fighter screen, the
 * leaderboard, the achievements and the back navigation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;




public class TournamentProgressScreen : MenuScreen  {
   
	public static int AVAILABLE_LEVELS = 4;
	
	private ArrayList progresses = new ArrayList();
	private List<GLTournament> tournaments = new List<GLTournament> ();
	private GUIStyle emptyStyle = new GUIStyle(  );
	private GLTournament tournament;
	private MultiplayerTournamentProgress progress;
	private MultiplayerTournamentProgress overallProgress;
	private int selectedTournament;
	private BaseWindow tutorial9Window;
	private Texture2D levelThumbnail;

	public TournamentProgressScreen(  ){		
		overallProgress = Menu.Instance.OverallProgress;
		tournaments = TournamentsManager.AvailableTournaments();
		// Entries of this shared list are cast to MultiplayerTournamentProgress below.
		progresses = Menu.Instance.Progresses;
		// Both lists are indexed by the same saved position, so they must line up and that index
		// must be in range for each.
		tournament = tournaments [PreferencesManager.PlayerDefinition.lastSelectedTournament];
		progress = (MultiplayerTournamentProgress)progresses [PreferencesManager.PlayerDefinition .lastSelectedTournament];
		// A progress that was never entered gets its first season here, so the draw code can treat
		// entered as true until a season is played out.
		if (!progress.entered) {
			StartNewSeason (progress);
		}

		tutorial9Window = new MenuTutorialWindow(tutorialRect, Menu.Instance.Lang.GetString("menu_tutorial10"), Menu.Instance.Lang.GetString("menu_tutorial10_msg"));

		// The thumbnail is picked by TournamentId, e.g. TournamentId 2 loads Icons/i_level2.
		levelThumbnail = (Texture2D)Resources.Load ("Icons/i_level" + tournament.TournamentId, typeof(Texture2D));
		OnScreenChanged ();
		CheckPopups ();
	}
	
	protected override void DoDrawGUI(  ){

		GUILayout.BeginArea( new Rect( Screen.width /2 - 270f * ratio, Screen.height /2 - 196f* ratio, 540f* ratio, 412f* ratio) );
			
			GUI.DrawTexture(new Rect (280f * ratio, 0f, 260f * ratio, 124f* ratio), levelThumbnail);
			
			GUILayout.Label( Menu.Instance.Lang.GetString("season")+ " " + progress.tournamentPlayedTimes + "", Styles.Instance.frameBigStyle, GUILayout.Width( 260f * ratio ), GUILayout.Height( 57f* ratio ));
			
			GUI.Label (new Rect(2f*ratio, 95f* ratio, 260f*ratio, 30f*ratio), "Matches:", Menu.instance.emptyStyle);
			
			GUILayout.Space(10f* ratio);
			
			GUILayout.Space(57f * ratio);
			
			GUILayout.Space(10f* ratio);
			
			GUILayout.BeginHorizontal();
			
			
			// Seven slots are always drawn: the first gamesReports.Length of them show a green win
			// or red loss icon, and the rest stay black with their number. Since StartNewSeason
			// empties gamesReports, a fresh season shows 1 to 7 in black.
			for(int i = 0; i < 7; i ++){
				GUIStyle gs = Styles.Instance.matchBlackStyle;
				GUIContent ctn = new GUIContent( (i + 1).ToString() );
				if(i < progress.gamesReports.Length){
					GameReport gr = progress.gamesReports[i];
					if(gr.won){
						gs = Styles.Instance.matchGreenStyle;
						ctn = new GUIContent(string.Empty, i_wins);
					}else{
						gs = Styles.Instance.matchRedStyle;
						ctn = new GUIContent(string.Empty, i_looses);
					}
				}
				GUILayout.Label(ctn, gs, GUILayout.Width(57f * ratio), GUILayout.Height(57f * ratio));
				GUILayout.Space(10f* ratio);
				
			}
			
			GUILayout.Space(10f* ratio);
			if (GUILayout.Button(Images.Instance.i_history, Menu.Instance.greyButtonStyle, GUILayout.Width(57f * ratio), GUILayout.Height(57f * ratio))) {
				NextScreen(new HistoryScreen(tournament), this);
			}
			
			GUILayout.EndHorizontal();
			
			GUILayout.Space(10f* ratio);
			
			GUILayout.Space(57f * ratio);
			GUILayout.Space(10f* ratio);
			
			int y = 201;
			
			
			GUIStyle gstyle = new GUIStyle();
			gstyle.padding.top = Mathf.RoundToInt(8f* ratio);
			gstyle.padding.bottom = Mathf.RoundToInt(8f* ratio);
			// The full-width border is drawn first and the fill is laid over it.
			GUI.Label( new Rect(0 * ratio, y * ratio, 540* ratio, 57 * ratio), string.Empty, Styles.Instance.progressBorderStyle);
			
			// The fill grows 77 units per win, e.g. 3 wins gives 231 * ratio; with no wins the
			// fill label is skipped.
			if(progress.gamesWon > 0){
				GUI.Label( new Rect(0 * ratio, y * ratio, ( 77 * progress.gamesWon)* ratio, 57 * ratio), string.Empty, Styles.Instance.progressFillStyle);
			}
			
			// Markers sit at 77 units per required win, shifted left, e.g. WinsToGetMedal 4 puts
			// the medal at 308 - 43 = 265 units; the boundary textures at the same spots use a
			// 30-unit shift.
			GUI.Label( new Rect((77 * tournament.WinsToGetMedal * ratio) - 43 * ratio, y * ratio, 57f* ratio, 57 *ratio), i_medal, gstyle);
			GUI.Label( new Rect((77 * tournament.WinsToGetTitle * ratio) - 47 * ratio, y * ratio, 57f* ratio, 57 *ratio), i_belt, gstyle);
			
			GUI.DrawTexture(new Rect((77 * tournament.WinsToGetMedal * ratio) - 30 * ratio, y * ratio, 57f* ratio, 57 *ratio), Images.Instance.i_progress_boundary);
			GUI.DrawTexture(new Rect((77 * tournament.WinsToGetTitle * ratio) - 30 * ratio, y * ratio, 57f* ratio, 57 *ratio), Images.Instance.i_progress_boundary);
			
			GUILayout.BeginHorizontal();
			GUILayout.Space(280f* ratio);
			// The start button appears once gamesPlayed reaches the tournament's Matches or if the
			// season was never entered; otherwise the play button is shown.
			if (!progress.entered || progress.gamesPlayed == tournament.Matches) {
				if (GUILayout.Button(Menu.Instance.Lang.GetString("start_season"), Menu.Instance.yellowButtonStyle , GUILayout.Width( 260f* ratio ), GUILayout.Height( 57f* ratio ))) {
					StartNewSeason (progress);
				}
				
				GUI.enabled = true;
			} else {
				if(playerDef.menuTutorialStage == 9){
					// While tutorial stage 9 is active, alpha pulses between 0.5 and 1 to
					// highlight the play button; the colour is set back to white after the button.
					GUI.color = new Color(1f, 1f, 1f, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup*4f))*0.5f + 0.5f);
				}
				
				string play = Menu.Instance.Lang.GetString("play_next_match");
				
				if (GUILayout.Button(play  , Menu.Instance.yellowButtonStyle, GUILayout.Width( 260f* ratio ), GUILayout.Height( 57f* ratio ))) {
					
					
					// With no connection only the no-connection window opens and nothing is saved.
					if(!InternetChecker.InternetAllowed()){
						noConnectionWindow.Showing = true;
					} else {

						// The tutorial stage is stored before the scene changes.
						playerDef.menuTutorialStage = 10;
						PreferencesManager.SavePlayerDefinition();

						// The gameplay level named GamePlayLevel plus TournamentId receives the
						// tournament first and its progress object second.
						object[] objects = new object[2];
						objects[0] = tournament;
						objects[1] = progress;
						ScreenManager.LoadLevelWithLoadingScreenMultiplayer("GamePlayLevel"+tournament.TournamentId, objects);

					}
				}	
				GUI.enabled = true;
				GUI.color = new Color(1f, 1f, 1f, 1f );
			}
			
			GUILayout.EndHorizontal();
		GUILayout.EndArea();
		// The base screen and the tutorial window are drawn after this area, the tutorial window
		// last.
		base.DoDrawGUI();	
		
		if(tutorial9Window != null && tutorial9Window.Showing){
			tutorial9Window.drawOnGUI();
		}
	}
	
	protected override void  ActionsArea  (  ){
		if(GUILayout.Button(Images.Instance.i_fighter_white, Menu.Instance.greyButtonStyle , GUILayout.Width( 57f* ratio ), GUILayout.Height( 57f* ratio ))){
			NextScreen(new FighterScreen(), this);
		}
		GUILayout.Space(10f* ratio);
		
		if(GUILayout.Button(i_leaderboard, Menu.Instance.greyButtonStyle , GUILayout.Width( 57f* ratio ), GUILayout.Height( 57f* ratio ))){
			
			// Authentication reports back through a callback; only on success is the leaderboard
			// shown and signedInGPS saved, which later lets OnScreenChanged submit progress.
			Social.localUser.Authenticate((bool success) =>{
				if (success){
					Social.ShowLeaderboardUI();
					playerDef.signedInGPS = true;
					PreferencesManager.SavePlayerDefinition();
				}
			});
		}
		GUILayout.Space(10f* ratio);
		
		if(GUILayout.Button(i_achievements, Menu.Instance.greyButtonStyle , GUILayout.Width( 57f* ratio ), GUILayout.Height( 57f* ratio ))){
			
			Social.localUser.Authenticate((bool success) =>{
				if (success){
					Social.ShowAchievementsUI();
					playerDef.signedInGPS = true;
					PreferencesManager.SavePlayerDefinition();
				}
			});
		}
		GUILayout.Space(10f* ratio);
		
		
		if(GUILayout.Button(i_back, Menu.Instance.greyButtonStyle , GUILayout.Width( 57f* ratio ), GUILayout.Height( 57f* ratio ))){
			PreviousScreen();
		}	
		
		
	}
	
	/// <summary>
	/// Begins a season by bumping tournamentPlayedTimes, which the header shows as the season
	/// number, and zeroing the per-season counters, flags and reports on the passed object itself.
	/// Cumulative fields such as tournamentMedalTimes and tournamentWonTimes are left as they are.
	/// The progress is then saved and the start is reported with the new season count.
	/// </summary>
	private void StartNewSeason (MultiplayerTournamentProgress pr){
		pr.tournamentPlayedTimes ++;
		
		pr.gamesLost = 0;
		pr.gamesLostInRow = 0;
		pr.gamesPlayed = 0;
		pr.gamesPlayedFinished = 0;
		pr.gamesWon	 = 0;				
		pr.gamesWonInRow = 0;
		
		pr.completed = false;
		pr.medal = false;
		pr.belt = false;
		
		pr.gamesReports = new GameReport[0];
		pr.lastGameWon = false;
		pr.entered = true;
		PreferencesManager.SaveMultiplayerTournamentProgress(pr);
		
		InfinarioController.Instance.ReportStartedTournament (pr.tournamentId, pr.tournamentPlayedTimes);
	}
	
	protected override void OnScreenChanged ()
	{
		Debug.Log (selectedTournament);

		// Accomplishment and level-up checks run every time, online or not; leaderboard and
		// achievement submission happen only for players who signed in earlier through a side
		// button and have a connection, each after its own successful authentication.
		AchievementsManager.CheckAccomplishement (overallProgress, progress, (AccomplishmentWindow)accomplishementWindow);
		AchievementsManager.CheckLevelUp ((LevelUpWindow)levelupWindow, (UnlockedTournamentWindow)unlockedTournamentWindow);

		if (playerDef.signedInGPS && InternetChecker.InternetAllowed ()) {
			Social.localUser.Authenticate((bool success) =>{
				if (success){
					AchievementsManager.SubmitLeaderboardProgress(overallProgress, progress, playerDef);
				}
			});
			
		}
		
		if (playerDef.signedInGPS && InternetChecker.InternetAllowed ()) {
			
			Social.localUser.Authenticate((bool success) =>{
				if (success){
					AchievementsManager.SubmitAchievementsProgress(overallProgress, playerDef);
				}
			});
		}

	

	}
}
