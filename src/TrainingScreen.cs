/*
 * A training menu screen in two columns. The left column steps through the unlocked arenas and
 * shows the chosen one's name and picture. The right column starts a game against the computer, a
 * friend invite or a quick online match in that arena. The constructor loads each arena's saved
 * progress into a list parallel to tournaments and counts the unlocked arenas, and every arrow
 * click saves the chosen index to the player definition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class TrainingScreen : MenuScreen {
	/// <summary>
	/// Caps how many tournaments the constructor examines; any later ones get no progress entry and
	/// cannot be reached with the arrows.
	/// </summary>
	public static int AVAILABLE_LEVELS = 4;
	MultiplayerTournamentProgress progress;

	bool useMyPlayer = false;
	bool specialSkillsEnabled = false;
	bool arcadeModeEnabled = false;
	int skillId = 0;
	int difficultyId1 = 0;
	int difficultyId2 = 0;
	int difficultyId3 = 0;
	int scenario = 1;
	int unlockedLevelsCount;

	BaseWindow computerWindow;
    BaseWindow loginWindow;
	int unlockedCount;
	BaseWindow tutorial6Window;
	BaseWindow tutorial8Window;
	BaseWindow tutorial9Window;

	string[] skillsLabels = new string[]{"Energy\nball", "Armor", "Invisibility"};
	string[] difficultyLabels = new string[]{Menu.Instance.Lang.GetString("easy"), Menu.Instance.Lang.GetString("medium"), Menu.Instance.Lang.GetString("hard"), Menu.Instance.Lang.GetString("brutal")};

	List<GLTournament> tournaments = new List<GLTournament>();
	List<string> tournamentLabels = new List<string>();
	/// <summary>
	/// Progress objects kept in the same order as tournaments, so one index reads both lists.
	/// </summary>
	ArrayList progresses = new ArrayList();

	int selectedTournament;

	public TrainingScreen() {
		// The tutorial windows are built before OnScreenChanged runs, because it sets Showing on
		// them.
		tutorial6Window = new MenuTutorialWindow(tutorialRect,Menu.Instance.Lang.GetString("menu_tutorial7"),Menu.Instance.Lang.GetString("menu_tutorial7_msg"));
		tutorial8Window = new MenuTutorialWindow(tutorialRect,Menu.Instance.Lang.GetString("menu_tutorial8"),Menu.Instance.Lang.GetString("menu_tutorial8_msg"));
		tutorial9Window = new MenuTutorialWindow(tutorialRect,Menu.Instance.Lang.GetString("menu_tutorial9"),Menu.Instance.Lang.GetString("menu_tutorial9_msg"));

		CheckPopups();
		OnScreenChanged();
		tournaments = TournamentsManager.AvailableTournaments();
		MultiplayerTournamentProgress prev = null;
		int counter = 0;	
		foreach(GLTournament tournament in tournaments){
			MultiplayerTournamentProgress progress = null;	
			progress = PreferencesManager.LoadMultiplayerTournamentProgress(tournament.TournamentId);		
			progresses.Add(progress);
			counter++;
			// The first arena always unlocks, and each later one unlocks when the previous arena's
			// progress shows at least one completion. With completion counts 1, 0, 0, only arenas
			// one and two unlock, so unlockedLevelsCount is 2. The progress field ends up holding
			// the last unlocked arena's progress, replacing what OnScreenChanged loaded.
			if(counter == 1 || (prev != null && prev.tournamentCompletedTimes > 0)){
				this.progress = progress;
				tournament.Unlocked = true;
				unlockedLevelsCount++;
			}
			if(counter <= AVAILABLE_LEVELS){
				tournament.Available = true;
			}
			prev = progress;
			// Stops after AVAILABLE_LEVELS arenas, so progresses holds at most four entries.
			if(counter == AVAILABLE_LEVELS) break;
		}
		
		loginWindow = new LoginWindow(new Rect(Screen.width / 2 - 140 * ratio, Screen.height / 2 - 172 * ratio, 280 * ratio, 345 * ratio));
		// Restores the last chosen arena. The saved index must be lower than the number of loaded
		// progress entries, or the column lookups go out of range.
		selectedTournament =  playerDef.lastSelectedTraining;
	}
	
	protected override void LeftColumn(){
		// Both lookups happen before the arrows are handled, so after a click the new arena's name
		// and picture appear from the next pass.
		GLTournament tournament = tournaments[selectedTournament];
		MultiplayerTournamentProgress progress = (MultiplayerTournamentProgress)progresses[selectedTournament];

		GUILayout.BeginHorizontal();
		if(selectedTournament == 0){
			// Greys out the left arrow at the first arena. GUI.enabled is set back to true right
			// after the button, so only this button is affected.
			GUI.enabled = false;	
		}
		if(GUILayout.Button(i_left, new GUILayoutOption[]{GUILayout.Width(57*ratio), GUILayout.Height(57*ratio)})){
			selectedTournament--;
			selectedTournament = Mathf.Max(0,selectedTournament);
			// The new index is written to the player definition and saved at once, so the choice
			// is kept after leaving the screen.
			playerDef.lastSelectedTraining = selectedTournament;
			PreferencesManager.SavePlayerDefinition();
		}
		GUI.enabled = true;
		GUILayout.Space(10*ratio);
		if(selectedTournament == unlockedLevelsCount-1){
			GUI.enabled = false;	
		}

		if(GUILayout.Button(i_right, new GUILayoutOption[]{GUILayout.Width(57*ratio), GUILayout.Height(57*ratio)})){
			selectedTournament++;
			selectedTournament = Mathf.Min(unlockedLevelsCount-1,selectedTournament);
			playerDef.lastSelectedTraining = selectedTournament;
			PreferencesManager.SavePlayerDefinition();
		}
		GUI.enabled = true;
		GUILayout.Space(10*ratio);
		GUILayout.Label(tournament.Name,Menu.Instance.frameStyle,new GUILayoutOption[]{GUILayout.Width(126*ratio), GUILayout.Height(57*ratio)});
		GUILayout.EndHorizontal();
		GUILayout.Space(10*ratio);

		Texture2D img = (Texture2D)Resources.Load("Icons/i_level"+ tournament.TournamentId, typeof(Texture2D));
		GUILayout.Label(img,new GUIStyle(),new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(124*ratio)});			
		GUI.enabled = true;
		GUILayout.Space(10*ratio);	
	}

	protected override void RightColumn() {
		GLTournament tournament = tournaments[selectedTournament];

		if(playerDef.menuTutorialStage == 6 || playerDef.menuTutorialStage == 7){
			// Pulses the alpha between 0.5 and 1. |sin(4t)| repeats every pi/4 seconds, about
			// 0.79, and the colour is reset after the button so only that button blinks.
			GUI.color = new Color(1,1,1,Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup*4))*0.5f + 0.5f);	
		}
		if(GUILayout.Button(Menu.Instance.Lang.GetString("fight_computer"), new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(57*ratio)})){
			computerWindow = new TrainingDifficultyWindow(new Rect(Screen.width / 2 - 140 * ratio, Screen.height / 2 - 182 * ratio, 280 * ratio, 365 * ratio), selectedTournament,tournament, i_wins,i_coins);
			computerWindow.Showing = true;	
		}
		GUI.color = new Color(1,1,1,1);

		GUILayout.Space(57*ratio);
		GUILayout.Space(10*ratio);

		if(GUILayout.Button(Menu.Instance.Lang.GetString("fight_friend"), Menu.Instance.blueButtonStyle, new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(57*ratio)})){
            if(!PlayGamesPlatform.Instance.IsAuthenticated()) {
                this.loginWindow.Showing = true;
            } else {
				// Only players signed in to Play Games can invite; others get the login window.
				// The arena is passed one-based, so index 0 goes as 1, with arcade mode and
				// special skills both off on this screen.
				FriendConnectionManager.Instance.InviteFriend(selectedTournament+1,arcadeModeEnabled,specialSkillsEnabled);
            }
		}

		GUILayout.Space(57*ratio);
		GUILayout.Space(10*ratio);

		if(playerDef.menuTutorialStage == 8){
			GUI.color = new Color(1,1,1,Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup*4))*0.5f + 0.5f);	
		}
		if(GUILayout.Button(Menu.Instance.Lang.GetString("fight_quick"), Menu.Instance.yellowButtonStyle, new GUILayoutOption[]{GUILayout.Width(260*ratio), GUILayout.Height(57*ratio)})){
			if (!(InternetChecker.InternetAllowed())) {
				this.noConnectionWindow.Showing = true;
			} else {
				InfinarioController.Instance.ReportStartedOnlineGame();
				// Loads the scene named after the tournament id, so id 2 loads GamePlayLevel2, and
				// passes the tournament plus a null second entry.
				ScreenManager.LoadLevelWithLoadingScreenMultiplayer("GamePlayLevel"+tournament.TournamentId,new object[]{tournament,null});
			}
		}
		GUI.color = new Color(1,1,1,1);
		GUILayout.Space(10*ratio);
		GUILayout.BeginHorizontal();
		GUILayout.Label("", new GUILayoutOption[]{});
		if(playerDef.menuTutorialStage == 9){
			GUI.color = new Color(1,1,1,Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup*4))*0.5f + 0.5f);	
		}
		if(GUILayout.Button(i_back, Menu.Instance.greyButtonStyle, new GUILayoutOption[]{GUILayout.Width(57*ratio), GUILayout.Height(57*ratio)})){
			NextScreen(new MainMenuScreen(), this);
		}
		GUI.color = new Color(1,1,1,1);
		GUILayout.EndHorizontal();
	}
	
	protected override void OnScreenChanged () {
		// Runs on each screen change. It reloads the overall singleplayer progress and opens the
		// hint window for tutorial stage 6, 8 or 9; stage 7 has no window here but still makes the
		// computer button pulse.
		progress = PreferencesManager.LoadSingleplayerOverallProgress();
		if (playerDef.menuTutorialStage == 6) {
			tutorial6Window.Showing = true;
		}
		if (playerDef.menuTutorialStage == 8) {
			tutorial8Window.Showing = true;
		}
		if (playerDef.menuTutorialStage == 9) {
			tutorial9Window.Showing = true;
		}
	}
	
	protected override void DoDrawGUI(){
		base.DoDrawGUI();
		if(computerWindow != null && computerWindow.Showing){
			computerWindow.drawOnGUI();	
		}

		if(loginWindow != null && loginWindow.Showing){
			loginWindow.drawOnGUI();
		}

		if (tutorial6Window != null && tutorial6Window.Showing) {
			tutorial6Window.drawOnGUI();
		}
		if (tutorial8Window != null && tutorial8Window.Showing) {
			tutorial8Window.drawOnGUI();
		}
		if (tutorial9Window != null && tutorial9Window.Showing) {
			tutorial9Window.drawOnGUI();
		}
	}

}
