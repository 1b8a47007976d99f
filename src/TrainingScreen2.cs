/*
 * A single-panel training screen. Arrows pick an arena, its thumbnail and name show in the middle,
 * and three wide buttons below start a computer game, a friend invite or a quick online match in
 * it. The constructor counts how many leading arenas the player's level allows, which limits the
 * right arrow, and each change to the chosen index is saved to the player definition. Hint windows
 * for tutorial stages open from OnScreenChanged and are drawn after the panel, and the back button
 * sits in ActionsArea.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class TrainingScreen2 : MenuScreen {
	public static int AVAILABLE_LEVELS = 4;
	MultiplayerTournamentProgress progress;

	bool useMyPlayer = false;

	/// <summary>
	/// Both flags are true here, so friend invites ask for arcade mode with special skills.
	/// </summary>
	bool specialSkillsEnabled = true;
	bool arcadeModeEnabled = true;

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
	/// <summary>
	/// Kept between passes and reloaded only when an arrow changes the choice.
	/// </summary>
	Texture2D levelThumbnail;

	string[] skillsLabels = new string[]{"Energy\nball", "Armor", "Invisibility"};
	string[] difficultyLabels = new string[]{Menu.Instance.Lang.GetString("easy"), Menu.Instance.Lang.GetString("medium"), Menu.Instance.Lang.GetString("hard"), Menu.Instance.Lang.GetString("brutal")};

	List<GLTournament> tournaments = new List<GLTournament>();
	List<string> tournamentLabels = new List<string>();
	ArrayList progresses = new ArrayList();

	int maxAvailableLevel;
	int selectedTournament;

	public TrainingScreen2() {
		tutorial6Window = new MenuTutorialWindow(tutorialRect,Menu.Instance.Lang.GetString("menu_tutorial7"),Menu.Instance.Lang.GetString("menu_tutorial7_msg"));
		tutorial8Window = new MenuTutorialWindow(tutorialRect,Menu.Instance.Lang.GetString("menu_tutorial8"),Menu.Instance.Lang.GetString("menu_tutorial8_msg"));
		tutorial9Window = new MenuTutorialWindow(tutorialRect,Menu.Instance.Lang.GetString("menu_tutorial9"),Menu.Instance.Lang.GetString("menu_tutorial9_msg"));
		CheckPopups();
		OnScreenChanged();
		tournaments = TournamentsManager.AvailableTournaments();
		int counter = 0;
		foreach(GLTournament tournament in tournaments){
			// Counts arenas in list order while the player's level reaches each MinLvl, and stops
			// at the first arena out of reach or after four. With level 5 and minimum levels 1, 3,
			// 6, 8 the count is 2, so only indexes 0 and 1 can be reached with the arrows.
			if(playerDef.lvl >= tournament.MinLvl){
				counter++;
			} else {
				break;
			}
			if(counter == AVAILABLE_LEVELS) break;
		}
		// maxAvailableLevel runs from 0 to AVAILABLE_LEVELS; with 0 the right arrow stays disabled.
		maxAvailableLevel = counter;
		
		loginWindow = new LoginWindow(new Rect(Screen.width / 2 - 140 * ratio, Screen.height / 2 - 172 * ratio, 280 * ratio, 345 * ratio));
		selectedTournament =  playerDef.lastSelectedTraining;
		// Thumbnails are numbered by list position starting from one, not by tournament id, so
		// index 0 loads i_level1.
		levelThumbnail = (Texture2D)Resources.Load("Icons/i_level"+ (selectedTournament+1), typeof(Texture2D));
	}
	
	protected override void OnScreenChanged () {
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
		
		// A 540 by 412 panel, scaled by ratio and centred on the screen; GUI calls inside it are
		// placed relative to its top-left corner.
		GUILayout.BeginArea(new Rect(Screen.width / 2 - 270 * ratio,Screen.height / 2 - 196 * ratio, 540 * ratio, 412 * ratio));
		GLTournament tournament = tournaments[selectedTournament];

		GUILayout.Space(32 * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.Space(0 * ratio);
		if(selectedTournament == 0){
			GUI.enabled = false;	
		}
		if(GUILayout.Button(i_left, new GUILayoutOption[]{GUILayout.Width(80*ratio), GUILayout.Height(80*ratio)})){
			selectedTournament--;
			selectedTournament = Mathf.Max(0,selectedTournament);
			levelThumbnail = (Texture2D)Resources.Load("Icons/i_level"+ (selectedTournament+1), typeof(Texture2D));
			playerDef.lastSelectedTraining = selectedTournament;
			PreferencesManager.SavePlayerDefinition();
		}
		GUI.enabled = true;
		
		// 80 + 380 + 80 fills the 540 width and leaves the gap between the arrows where the
		// thumbnail is drawn.
		GUILayout.Space(380 * ratio);

		// Spans x 134 to 394 inside the panel, so it sits in that gap, close to the centre.
		GUI.DrawTexture(new Rect(134*ratio,0*ratio,260*ratio, 124*ratio),  levelThumbnail);
		
		// The right arrow is disabled from the last arena the player level allows.
		if(selectedTournament >= maxAvailableLevel-1){
			GUI.enabled = false;	
		}

		if(GUILayout.Button(i_right, new GUILayoutOption[]{GUILayout.Width(80*ratio), GUILayout.Height(80*ratio)})){
			selectedTournament++;
			// The clamp uses AVAILABLE_LEVELS, so the index never passes 3; the arrow itself is
			// already disabled from maxAvailableLevel - 1.
			selectedTournament = Mathf.Min(AVAILABLE_LEVELS-1,selectedTournament);
			levelThumbnail = (Texture2D)Resources.Load("Icons/i_level"+ (selectedTournament+1), typeof(Texture2D));
			playerDef.lastSelectedTraining = selectedTournament;
			PreferencesManager.SavePlayerDefinition();
		}
		GUI.enabled = true;
		GUI.color = new Color(1,1,1,1);
		GUILayout.EndHorizontal();

		GUILayout.Space(15 * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(tournament.Name,Styles.Instance.emptyBigStyle,new GUILayoutOption[]{GUILayout.Width(160*ratio), GUILayout.Height(34*ratio)});
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(40 * ratio);
		
		GUILayout.BeginHorizontal();

		// On this screen only tutorial stage 6 makes the computer button pulse, using the same
		// alpha wave between 0.5 and 1.
		if(playerDef.menuTutorialStage == 6){
			GUI.color = new Color(1,1,1,Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup*4))*0.5f + 0.5f);
		}
		// Three buttons 170 wide with two gaps of 15 fill the 540 panel.
		if(GUILayout.Button(Menu.Instance.Lang.GetString("fight_computer"), new GUILayoutOption[]{GUILayout.Width(170*ratio), GUILayout.Height(124*ratio)})){
			computerWindow = new TrainingDifficultyWindow(new Rect(Screen.width / 2 - 140 * ratio, Screen.height / 2 - 182 * ratio, 280 * ratio, 365 * ratio), selectedTournament,tournament, i_wins,i_coins);
			computerWindow.Showing = true;
		}
		GUI.color = new Color(1,1,1,1);
		GUILayout.Space(15 * ratio);
		if(GUILayout.Button(Menu.Instance.Lang.GetString("fight_friend"), Menu.Instance.blueButtonStyle, new GUILayoutOption[]{GUILayout.Width(170*ratio), GUILayout.Height(124*ratio)})){
			if(!PlayGamesPlatform.Instance.IsAuthenticated()) {
				this.loginWindow.Showing = true;
			} else {
				// Sends the arena number one-based, so index 2 goes as 3.
				FriendConnectionManager.Instance.InviteFriend(selectedTournament+1, arcadeModeEnabled, specialSkillsEnabled);
			}
		}
		
		GUILayout.Space(15 * ratio);
		
		if(GUILayout.Button(Menu.Instance.Lang.GetString("fight_quick"), Menu.Instance.yellowButtonStyle, new GUILayoutOption[]{GUILayout.Width(170*ratio), GUILayout.Height(124*ratio)})){
			if(!(InternetChecker.InternetAllowed())) {
				this.noConnectionWindow.Showing = true;
			} else {
				InfinarioController.Instance.ReportStartedOnlineGame();
				// Loads GamePlayLevel followed by the tournament id, and passes the tournament
				// plus a null second entry.
				ScreenManager.LoadLevelWithLoadingScreenMultiplayer("GamePlayLevel"+tournament.TournamentId, new object[]{tournament, null});
			}
		}
		GUI.color = new Color(1,1,1,1);
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();

		// The windows are drawn after the panel is closed, so they appear over it.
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

	protected override void ActionsArea() {
		// Tutorial stage 9 pulses the back button, which returns through PreviousScreen instead of
		// building a new menu screen.
		if(playerDef.menuTutorialStage == 9){
			GUI.color = new Color(1,1,1,Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup*4))*0.5f + 0.5f);	
		}
		if(GUILayout.Button(i_back, Menu.Instance.greyButtonStyle, new GUILayoutOption[]{GUILayout.Width(57*ratio), GUILayout.Height(57*ratio)})){
			PreviousScreen();
		}
		GUI.color = new Color(1,1,1,1);
	}
}
