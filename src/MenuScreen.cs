/*
 * Base class for menu screens drawn with Unity's immediate-mode GUI. The constructor loads shared
 * icon textures and builds popup windows, all sized by a scale factor taken from the screen
 * height. Each frame, DrawGUI lays out fixed regions that subclasses fill through virtual hooks,
 * draws a status bar with the player's level, XP, wins, losses, health and currencies, and then
 * draws whichever popups are showing. Navigation takes two steps: NextScreen or PreviousScreen
 * only records the target and calls OnScreenLeave, and the switch happens when ChangeScreen
 * assigns that target to Menu.screen. CheckPopups reads ScreenManager.Args on arrival to pick an
 * ad, a tutorial-stage move or a popup.
 */
using UnityEngine;

public abstract class MenuScreen {

	/// <summary>
	/// Scale factor for every pixel size on the screen, with a 480-pixel-high screen as 1; e.g. a
	/// 960-high screen gives 2, so a window 280 wide becomes 560.
	/// </summary>
	protected float ratio = Screen.height/480.0f;
	
	/// <summary>
	/// Target recorded by NextScreen or PreviousScreen and applied by ChangeScreen; while null,
	/// ChangeScreen leaves the current screen in place.
	/// </summary>
	private MenuScreen nextScreen;
	
	/// <summary>
	/// Set on this screen by whichever screen navigates to it; PreviousScreen returns here.
	/// </summary>
	private MenuScreen previousScreen;
	
	protected PlayerDefinition playerDef;
	
	protected Texture2D i_leaderboard, i_achievements, i_back, i_settings, i_exit, i_right, i_left, i_completed, i_medal, i_belt, i_lock, i_attack, i_defense, i_special, i_kick, i_wins, i_looses,
	i_coins, i_coins_gold, i_plus, i_level, i_xp, i_rules, i_prog_completed, i_prog_medal, i_prog_belt, i_prog_completed_t, i_prog_medal_t, i_prog_belt_t, i_prog_levelup_t,
	i_special_energy, i_special_armor, i_special_invisibility, lightTexture, i_match_won, i_match_lost, i_match_unknown, i_feedback, i_fighter, i_tournament, headlineTexture;
	
	protected BaseWindow noConnectionWindow;
	
	protected BaseWindow accomplishementWindow;
	
	protected BaseWindow levelupWindow;
	
	protected BaseWindow invitationWindow;
	
	protected BaseWindow shareWindow;
	
	protected BaseWindow rateWindow;

	protected BaseWindow updateWindow;
	
	protected BaseWindow unlockedTournamentWindow;
	
	protected BaseWindow proWindow;
	
	protected BaseWindow earnWindow;
	
	protected BaseWindow dailyRewardWindow;
	
	protected BaseWindow offerBoostSkillsWindow;
	
	protected Rect tutorialRect;
	
	private Vector2 scale;
	
	private Vector2 pivotPoint;

	/// <summary>
	/// Read once in the constructor and not updated by Refresh; the status bar shows its wins and
	/// losses.
	/// </summary>
	private MultiplayerTournamentProgress overallProgress;
	
	public MenuScreen() {
		// Screens shorter than 480 pixels keep a ratio of 1 instead of shrinking, so on a 320-high
		// screen the layout is drawn at its full 480-based size.
		if (Screen.height < 480) {
			ratio = 1;
		}
		
		playerDef = PreferencesManager.PlayerDefinition;
		
		// Resources.Load returns null for a missing asset, so a missing icon leaves its field null
		// instead of throwing. Some fields load from paths that differ from their names, such as
		// i_level from Icons/i_levels and i_fighter from Icons/i_friend.
		i_leaderboard = (Texture2D) Resources.Load("Icons/i_leaderboard", typeof(Texture2D));
		i_achievements = (Texture2D) Resources.Load("Icons/i_achievements", typeof(Texture2D));
		
		i_back = (Texture2D) Resources.Load("Icons/i_back", typeof(Texture2D));
		i_right = (Texture2D) Resources.Load("Icons/i_right", typeof(Texture2D));
		i_left = (Texture2D) Resources.Load("Icons/i_left", typeof(Texture2D));
		i_settings = (Texture2D) Resources.Load("Icons/i_settings", typeof(Texture2D));
		i_exit = (Texture2D) Resources.Load("Icons/i_exit", typeof(Texture2D));
		
		i_completed = (Texture2D) Resources.Load("Icons/i_completed", typeof(Texture2D));
		i_medal = (Texture2D) Resources.Load("Icons/i_medal", typeof(Texture2D));
		i_belt = (Texture2D) Resources.Load("Icons/i_belt", typeof(Texture2D));
		i_lock = (Texture2D) Resources.Load("Icons/i_lock", typeof(Texture2D));
		i_attack = (Texture2D) Resources.Load("Icons/i_attack", typeof(Texture2D));
		i_defense = (Texture2D) Resources.Load("Icons/i_defense", typeof(Texture2D));
		i_special = (Texture2D) Resources.Load("Icons/i_special", typeof(Texture2D));
		i_kick = (Texture2D) Resources.Load("Icons/i_kick", typeof(Texture2D));
		
		i_wins = (Texture2D) Resources.Load("Icons/i_wins", typeof(Texture2D));
		i_looses = (Texture2D) Resources.Load("Icons/i_looses", typeof(Texture2D));
		
		i_coins = (Texture2D) Resources.Load("Icons/i_coins", typeof(Texture2D));
		i_coins_gold = (Texture2D) Resources.Load("Icons/i_coins_gold", typeof(Texture2D));
		i_plus = (Texture2D) Resources.Load("Icons/i_plus", typeof(Texture2D));
		i_level = (Texture2D) Resources.Load("Icons/i_levels", typeof(Texture2D));
		i_xp = (Texture2D) Resources.Load("Icons/i_xp", typeof(Texture2D));
		i_feedback = (Texture2D) Resources.Load("Icons/i_feedback", typeof(Texture2D));
		i_rules = (Texture2D) Resources.Load("Icons/i_rules", typeof(Texture2D));
		
		i_prog_completed = (Texture2D) Resources.Load("Icons/i_prog_completed", typeof(Texture2D));
		i_prog_medal = (Texture2D) Resources.Load("Icons/i_prog_medal", typeof(Texture2D));
		i_prog_belt = (Texture2D) Resources.Load("Icons/i_prog_belt", typeof(Texture2D));
		i_prog_completed_t = (Texture2D) Resources.Load("Icons/i_prog_completed_t", typeof(Texture2D));
		i_prog_medal_t = (Texture2D) Resources.Load("Icons/i_prog_medal_t", typeof(Texture2D));
		i_prog_belt_t = (Texture2D) Resources.Load("Icons/i_prog_belt_t", typeof(Texture2D));
		i_prog_levelup_t = (Texture2D) Resources.Load("Icons/i_prog_levelup_t", typeof(Texture2D));
		
		i_special_energy = (Texture2D) Resources.Load("Icons/i_special_energy2", typeof(Texture2D));
		i_special_armor = (Texture2D) Resources.Load("Icons/i_special_armor2", typeof(Texture2D));
		i_special_invisibility = (Texture2D) Resources.Load("Icons/i_special_invisibility2", typeof(Texture2D));
		
		i_match_won = (Texture2D) Resources.Load("Icons/i_match_won", typeof(Texture2D));
		i_match_lost = (Texture2D) Resources.Load("Icons/i_match_lost", typeof(Texture2D));
		i_match_unknown = (Texture2D) Resources.Load("Icons/i_match_unknown", typeof(Texture2D));
		
		headlineTexture = (Texture2D) Resources.Load("headline", typeof(Texture2D));
		i_tournament  = (Texture2D) Resources.Load("Icons/i_tournament", typeof(Texture2D));
		i_fighter = (Texture2D) Resources.Load("Icons/i_friend", typeof(Texture2D));
		lightTexture = (Texture2D)Resources.Load("background_light", typeof(Texture2D));
		
		// The textures must be loaded before this point, because several windows take them as
		// constructor arguments. Every window is 280*ratio wide and centred: x is half the screen
		// width minus 140*ratio, and y is half the screen height minus about half the window
		// height, e.g. a window 345 high is offset by 172.
		noConnectionWindow = new NoConnectionWindow(new Rect(Screen.width/2-140*ratio, Screen.height/2-139*ratio, 280*ratio, 278*ratio));
		accomplishementWindow = new AccomplishmentWindow(new Rect(Screen.width/2-140*ratio, Screen.height/2-172*ratio, 280*ratio, 345*ratio), this, i_coins, i_xp);
		levelupWindow = new LevelUpWindow(new Rect(Screen.width/2-140*ratio, Screen.height/2-139*ratio, 280*ratio, 278*ratio), this, i_prog_levelup_t);
		invitationWindow = new InvitationWindow(new Rect(Screen.width/2-140*ratio, Screen.height/2-172*ratio, 280*ratio, 345*ratio), FriendConnectionManager.Instance);
		shareWindow = new ShareWindow(new Rect(Screen.width/2-140*ratio, Screen.height/2-172*ratio, 280*ratio, 345*ratio), i_coins_gold);
		rateWindow = new RateWindow(new Rect(Screen.width/2-140*ratio, Screen.height/2-172*ratio, 280*ratio, 345*ratio));
		updateWindow = new UpdateWindow(new Rect(Screen.width/2-140*ratio, Screen.height/2-172*ratio, 280*ratio, 345*ratio));
		proWindow = new UpgradeProWindow(new Rect(Screen.width/2-140*ratio, Screen.height/2-206*ratio, 280*ratio, 412*ratio));
		unlockedTournamentWindow = new UnlockedTournamentWindow (new Rect(Screen.width/2-140*ratio, Screen.height/2-206*ratio, 280*ratio, 412*ratio), this);
		earnWindow = new EarnWindow(new Rect(Screen.width/2-140*ratio, Screen.height/2-133*ratio, 280*ratio, 267*ratio), this);
		dailyRewardWindow = new DailyRewardWindow(new Rect(Screen.width/2-140*ratio, Screen.height/2-105*ratio, 280*ratio, 210*ratio), this);
		offerBoostSkillsWindow = new OfferBoostSkillsWindow(new Rect(Screen.width/2-140*ratio, Screen.height/2-186*ratio, 280*ratio, 372*ratio));
		tutorialRect = new Rect(Screen.width/2-140*ratio, Screen.height/2-139*ratio, 280*ratio, 278*ratio);

		// Menu.Instance must already exist and hold its progress when any screen is constructed.
		overallProgress = Menu.Instance.OverallProgress;
	}
	
	/// <summary>
	/// Public entry point for drawing; subclasses change what is drawn by overriding DoDrawGUI or
	/// its hooks, not this method.
	/// </summary>
	public void DrawGUI() {
		DoDrawGUI();
	}
	
	/// <summary>
	/// The GUI draws in call order, so the content hooks come first and the popup windows are drawn
	/// last, on top of them.
	/// </summary>
	protected virtual void DoDrawGUI() {		
		
		Bottom();
		
		// The left column runs from 270*ratio left of centre to the centre, and the right column
		// from 10*ratio to 270*ratio right of centre, leaving a 10*ratio gap; hooks called inside
		// an area lay out relative to its top-left corner.
		GUILayout.BeginArea (new Rect(Screen.width/2 - 270*ratio, Screen.height/2 - 196*ratio, 270*ratio, 412*ratio));
		LeftColumn();
		GUILayout.EndArea ();
		
		GUILayout.BeginArea (new Rect(Screen.width/2 + 10*ratio, Screen.height/2 - 196*ratio, 260*ratio, 412*ratio));
		RightColumn();
		GUILayout.EndArea ();
		
		// The actions strip starts 335*ratio below the column top, i.e. 139*ratio below centre,
		// and the FlexibleSpace pushes the ActionsArea content to its right edge.
		GUILayout.BeginArea (new Rect(Screen.width/2 - 270*ratio, Screen.height/2 - 196*ratio + 335*ratio, 540*ratio, 60*ratio));
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		ActionsArea();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		// Starts 20*ratio off-screen and is 40*ratio wider than the screen, so the status
		// background reaches past the top and side edges.
		GUILayout.BeginArea (new Rect(-20*ratio, -20*ratio, Screen.width+40*ratio, 50*ratio));
		StatusBar();
		GUILayout.EndArea ();
		
		Absolute();

		// Set on every frame while an invitation is pending, so the invitation window keeps
		// reappearing until PendingInvitation becomes null.
		if (FriendConnectionManager.Instance.PendingInvitation != null) {
			invitationWindow.Showing = true;
		}

		if (noConnectionWindow.Showing) {
			noConnectionWindow.drawOnGUI();
		}
		
		if (unlockedTournamentWindow != null && unlockedTournamentWindow.Showing) {
			unlockedTournamentWindow.drawOnGUI();
		}
		
		if (levelupWindow.Showing ) {
			levelupWindow.drawOnGUI();
		}
		if (accomplishementWindow.Showing) {
			accomplishementWindow.drawOnGUI();
		}
		if (invitationWindow.Showing) {
			invitationWindow.drawOnGUI();
		}
		
		if (shareWindow.Showing) {
			shareWindow.drawOnGUI();
		}

		if (rateWindow.Showing) {
			rateWindow.drawOnGUI();
		}

		if (proWindow.Showing) {
			proWindow.drawOnGUI();
		}
		
		if (earnWindow.Showing) {
			earnWindow.drawOnGUI();
		}
		
		if (dailyRewardWindow.Showing) {
			dailyRewardWindow.drawOnGUI();
		}

		if (updateWindow.Showing) {
			updateWindow.drawOnGUI();
		}
		
		if (offerBoostSkillsWindow.Showing) {
			offerBoostSkillsWindow.drawOnGUI();
		}
		
		// Escape is checked after drawing, and any screen change it requests takes effect only at
		// the next ChangeScreen call.
		Back();
	}
	
	protected virtual void Back() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			PreviousScreen();
		}
	}
	
	/// <summary>
	/// Called on the screen being returned to by PreviousScreen, and by subclasses when they
	/// choose, so that it can refresh its state.
	/// </summary>
	protected virtual void OnScreenChanged() { }
	
	/// <summary>
	/// Drawn first and outside any layout area, so it works in screen coordinates.
	/// </summary>
	protected virtual void Bottom() {}
	protected virtual void LeftColumn() {}
	protected virtual void RightColumn() {}
	protected virtual void ActionsArea() {}
	protected virtual void Absolute() {}
	
	protected void StatusBar() {
		// An empty label, drawn only so its style paints a background across the whole bar.
		GUI.Label(new Rect(0, 0, Screen.width + 40*ratio, 50*ratio), string.Empty, Styles.Instance.thumbnailLabelStyle);

		GUILayout.Space(20*ratio);
		GUILayout.BeginHorizontal();
		GUILayout.Space(30*ratio);

		// XP needed for the next level, rounded to whole points and shown as current/needed, e.g.
		// 120/250.
		int nextLevelXP = Mathf.RoundToInt( GLCostCalculator.calculateNextLevelXp(PreferencesManager.PlayerDefinition.lvl) );
	
		// Levels up to 10 each have their own language key, such as "level 3", so the number is
		// part of the key. Higher levels join the "level" key with the number and use a 120-wide
		// slot instead of 130.
		if (PreferencesManager.PlayerDefinition.lvl <= 10) {
			string levelText = " " + Menu.Instance.Lang.GetString("level " + PreferencesManager.PlayerDefinition.lvl);
			GUILayout.Label(new GUIContent(levelText, i_level), Styles.Instance.emptyWhiteStyle, GUILayout.Height(30*ratio), GUILayout.Width(130*ratio));
		} else {
			GUILayout.Label(new GUIContent(" " + Menu.Instance.Lang.GetString("level") + " " + PreferencesManager.PlayerDefinition.lvl, i_level), Styles.Instance.emptyWhiteStyle, GUILayout.Height(30*ratio), GUILayout.Width(120*ratio));
		}
		GUILayout.Label(new GUIContent(" " + PreferencesManager.PlayerDefinition.ptsXP + "/" + nextLevelXP, i_xp), Styles.Instance.emptyWhiteStyle, GUILayout.Height(30*ratio), GUILayout.Width(140*ratio));
		GUILayout.Label(new GUIContent(" " + overallProgress.gamesWon, Images.Instance.i_wins_color), Styles.Instance.emptyWhiteStyle, GUILayout.Height(30*ratio), GUILayout.Width(60*ratio));
		GUILayout.Label(new GUIContent(" " + overallProgress.gamesLost, Images.Instance.i_looses_color), Styles.Instance.emptyWhiteStyle, GUILayout.Height(30*ratio), GUILayout.Width(60*ratio));
		
		// The FlexibleSpace pushes health, money and gold to the right side of the bar.
		GUILayout.FlexibleSpace();
		GUILayout.Label(new GUIContent(" " + PreferencesManager.PlayerDefinition.health + "%", Images.Instance.i_health), Styles.Instance.emptyWhiteStyle, GUILayout.Height(30*ratio), GUILayout.Width(60*ratio));
		GUILayout.Label(new GUIContent(" " + PreferencesManager.PlayerDefinition.money, i_coins), Styles.Instance.emptyWhiteStyle, GUILayout.Height(30*ratio), GUILayout.Width(80*ratio));
		GUILayout.Label(new GUIContent(" " + PreferencesManager.PlayerDefinition.gold, i_coins_gold), Styles.Instance.emptyWhiteStyle, GUILayout.Height(30*ratio), GUILayout.Width(60*ratio));
		GUILayout.Space(40*ratio);
		
		GUILayout.EndHorizontal();
		
	}
	
	/// <summary>
	/// Reads ScreenManager.Args[0] as a boxed int; unboxing throws InvalidCastException if it holds
	/// any other type. Types not listed below do nothing, and Args is cleared in every case, so a
	/// popup fires once per arrival.
	/// </summary>
	protected void CheckPopups() {
		if (ScreenManager.Args != null && ScreenManager.Args.Length > 0 ){
			int type = (int) ScreenManager.Args[0];
			
			if (type == 1) {
				
				PreferencesManager.PlayerDefinition.popupsShareCounter++;
				PreferencesManager.SavePlayerDefinition();
				
			} else if ( type == 2 || type == 4 || type == 6 || type == 10) {
				
				// Tutorial stage 6 or 7 skips to 9, while stage 8 reaches 9 only with type 6.
				if (playerDef.menuTutorialStage == 6 || playerDef.menuTutorialStage == 7) {
					playerDef.menuTutorialStage = 9;
				}
				
				if (playerDef.menuTutorialStage == 8 && type == 6) {
					playerDef.menuTutorialStage = 9;
				}
				
				PreferencesManager.PlayerDefinition.popupsRateCounter++;
				PreferencesManager.SavePlayerDefinition();
				
				// The rate prompt appears only when the counter reaches exactly 4 (3 becoming 4
				// shows it); every other value shows an interstitial ad instead.
				if ( PreferencesManager.PlayerDefinition.popupsRateCounter == 4) {
					rateWindow.Showing = true;
				} else {
					AdsManager.ShowInstertitialAd();
				}
				
			} else if ( type == 3 || type == 5 || type == 7 || type == 11 ) {
				
				// Here stage 6 advances only to 7, unlike the jump from 6 to 9 in the branch
				// above.
				if (playerDef.menuTutorialStage == 6) {
					playerDef.menuTutorialStage = 7;
				}
				
				if (playerDef.menuTutorialStage == 8 && type == 7) {
					playerDef.menuTutorialStage = 9;
				}
				
				// Once at least two ads have been counted and no boost has been offered, no ad is
				// shown: types 5 and 7 open the boost offer, and types 3 and 11 show nothing.
				if (playerDef.adsCounter >= 2 && playerDef.boostOfferedCounter == 0) {
					if (type == 5 || type == 7) {
						offerBoostSkillsWindow.Showing = true;
					}
				} else {
					AdsManager.ShowInstertitialAd();
				}
				
			}
			
		}
		ScreenManager.Args = null;
	}
	
	/// <summary>
	/// The previous screen is stored on the target rather than on this screen, so a caller can make
	/// Back lead somewhere other than here, as ProfileScreen does with a new main menu.
	/// </summary>
	public void NextScreen(MenuScreen screen, MenuScreen previous) {
		nextScreen = screen;
		screen.previousScreen = previous;
		OnScreenLeave();
	}
	
	/// <summary>
	/// Does nothing on a screen reached without NextScreen, such as the first menu screen.
	/// </summary>
	public void PreviousScreen() {
		if (previousScreen == null) return;
		nextScreen = previousScreen;
		// Clears the return screen's forward link, so that screen's own ChangeScreen does not jump
		// straight back to this one.
		previousScreen.nextScreen = null;
		previousScreen.OnScreenChanged();
		OnScreenLeave();	
	}
	
	public void ChangeScreen() {
		// Only this method applies navigation; NextScreen and PreviousScreen just record the
		// target.
		if (nextScreen != null) {
			Menu.screen = nextScreen;
		}
	}
	
	protected virtual void OnScreenLeave() {}
	
	public void ShowEarnWidow() {
		earnWindow.Showing = true;
	}
	
	public void Refresh() {
		// Re-reads the stored player definition into playerDef; overallProgress and the window
		// states are left as they are.
		playerDef = PreferencesManager.PlayerDefinition;
	}
	
	public void ShowDailyRewardWindow() {
		dailyRewardWindow.Showing = true;
	}

}
