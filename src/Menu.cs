/*
 * Drives the whole menu scene from one MonoBehaviour by keeping a single static MenuScreen and
 * handing it the per-frame Update and OnGUI calls. Start runs first. It loads the language table
 * and the tournament progress, unlocks tournaments in order, and picks the starting screen chain
 * from ScreenManager.Args. It then applies the free-version daily match reset and sets up ads, the
 * store, sign-in and analytics. OnGUI rescales the shared GUISkin and styles every frame before
 * drawing. The player data lives in PreferencesManager and is saved after each change here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class Menu : MonoBehaviour {
	
	// Your custom skin 
	public GUISkin Skin;
	/// <summary>
	/// Static reference set in Start and read through Instance, so it is null until Start has run.
	/// </summary>
	public static Menu instance;
	public GUIStyle tournamentButtonStyle;
	public GUIStyle trainingButtonStyle;
	public GUIStyle yellowButtonStyle;
	public GUIStyle blueButtonStyle;
	public GUIStyle greenButtonStyle;
	public GUIStyle friendButtonStyle;
	public GUIStyle greyButtonStyle;
	public GUIStyle wrappedButtonStyle;
	public GUIStyle frameStyle;
	public GUIStyle emptyStyle;
	public GUIStyle emptyStyleCenter;
	public GUIStyle frameWhiteStyle;
	public GUIStyle equipmentButtonStyle;
	public GUIStyle selectionGridStyle;
	public GUIStyle windowLabelStyle;
	public GUIStyle windowBackgroundStyle;
	public GUIStyle specialAbilityStyle;
	public GUIStyle equipmentBuyButtonStyle;
	public Font plainFont;
	
	private bool launched = true;
	/// <summary>
	/// Static, so it outlives scene reloads; it stops AdsManager and SoomlaStore from being
	/// initialized more than once per process.
	/// </summary>
	public static bool initialized = false;
	private Lang lang;
	/// <summary>
	/// Filled in Start from TournamentsManager; each entry's Unlocked flag is set there.
	/// </summary>
	private List<GLTournament> tournaments = new List<GLTournament>(); 
	private MultiplayerTournamentProgress overallProgress;
	/// <summary>
	/// Holds one progress entry per tournament, in the same order as tournaments. An entry is added
	/// even when the loaded progress is null.
	/// </summary>
	private ArrayList progresses = new ArrayList();
	/// <summary>
	/// Shared between checkMatchesRemainingOnline, which creates the request, and GetTime, which
	/// reads its text once it finishes.
	/// </summary>
	private WWW www; 
    private DateTime dateTime;
	/// <summary>
	/// Scales every font size set in OnGUI but not the paddings, so text shrinks relative to its
	/// padding.
	/// </summary>
	private float fontRatio = .8f;

	/// <summary>
	/// The static current screen. Update, OnGUI, checkMatchesRemaining and ShowEarnWindow all call
	/// into it, so it must be assigned before any of them runs.
	/// </summary>
	public static MenuScreen screen = null;

	void Awake () {
		// Runs in Awake, before Start: it reads Conf and then saves the configuration.
		PreferencesManager.Conf.ToString();
		PreferencesManager.SaveConfiguration();
	}
	
	// Use this for initialization
	void Start () {
		instance = this;
		// The language is chosen from the system language name, and Lang.Language is compared with
		// it in OnGUI.
		lang = new Lang((TextAsset)Resources.Load("lang", typeof(TextAsset)), Application.systemLanguage.ToString());
		
		overallProgress = PreferencesManager.LoadMultiplayerOverallTournamentProgress();
		tournaments = TournamentsManager.AvailableTournaments();
		
		MultiplayerTournamentProgress prevProgress = null; 
		int index = 0;
		// Unlocks in sequence: the first tournament is always unlocked, and each later one is
		// unlocked only if the previous one's progress exists with tournamentCompletedTimes above
		// zero. For example, with counts 2, 0, 5, the first and second are unlocked and the third
		// stays locked, because the second has a count of zero.
		foreach (GLTournament glt in tournaments) {
			MultiplayerTournamentProgress currProgress = null;
			
			currProgress = PreferencesManager.LoadMultiplayerTournamentProgress(glt.TournamentId);
			progresses.Add(currProgress);
			
			index++;
			if ((index == 1) || (prevProgress != null && prevProgress.tournamentCompletedTimes > 0)) {
				glt.Unlocked = true;
			}
			prevProgress = currProgress;
		}
        
		// When Args is non-null, its first element must be a boxed int. Codes 2, 3, 6 and 7 go to
		// the training screen, 4 and 5 go to selection and then progress, and 10 and 11 go to
		// challenges. All of these stack on top of a MainMenuScreen so going back returns to it,
		// and any other value or null Args shows the main menu alone.
		if (ScreenManager.Args != null && ((int)ScreenManager.Args[0] == 2 || (int)ScreenManager.Args[0] == 3 || (int)ScreenManager.Args[0] == 6 || (int)ScreenManager.Args[0] == 7)) {
			screen = new MainMenuScreen();
			TrainingScreen2 trainingScreen = new TrainingScreen2();
			screen.NextScreen (trainingScreen, screen);
		} else if (ScreenManager.Args != null && ((int)ScreenManager.Args[0] == 4 || (int)ScreenManager.Args[0] == 5)) {
			screen = new MainMenuScreen(); 
			TournamentSelectionScreen selectionScreen = new TournamentSelectionScreen(false);
			screen.NextScreen (selectionScreen, screen);
			TournamentProgressScreen progressScreen = new TournamentProgressScreen();
			selectionScreen.NextScreen (progressScreen, selectionScreen);
		} else if (ScreenManager.Args != null && ((int)ScreenManager.Args[0] == 10 || (int)ScreenManager.Args[0] == 11)) {
			screen = new MainMenuScreen(); 
			ChallengesScreen2 challengesScreen = new ChallengesScreen2();
			screen.NextScreen (challengesScreen, screen);
		}  else {
			screen = new MainMenuScreen();
		}
		
		// Must follow the screen assignment above, because it may call
		// screen.ShowDailyRewardWindow.
		checkMatchesRemaining();

		if (!initialized) {
            AdsManager.Initialize(Application.systemLanguage.ToString());
			SoomlaStore.Initialize(new InAppAssests());
		}
		AdsManager.PreloadAds();
		FriendConnectionManager.Instance.Initialize();
		
		// Sign-in is tried when adsCounter is exactly 1 or an earlier sign-in succeeded. The flag
		// is saved only from the asynchronous success callback.
		if (PreferencesManager.PlayerDefinition.adsCounter == 1 || PreferencesManager.PlayerDefinition.signedInGPS) {
            Debug.Log("LOGIN " + PreferencesManager.PlayerDefinition.adsCounter + " " + PreferencesManager.PlayerDefinition.signedInGPS);
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					PreferencesManager.PlayerDefinition.signedInGPS = true;
					PreferencesManager.SavePlayerDefinition();
				}
			});
		}

		// Saves right away, so changes made by checkMatchesRemaining are stored whether or not
		// sign-in finishes.
		PreferencesManager.SavePlayerDefinition();

		Screen.sleepTimeout = SleepTimeout.SystemSetting;

		InfinarioController.Instance.Initialize();
		
		// Set last, so the one-time initialization above runs again if Start throws before this
		// point.
		initialized = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Gives each frame's screen change to the current static screen.
		screen.ChangeScreen();
	}
	
	void OnGUI() {
		GUI.skin = Skin; 

		// Below 480 pixels of height, ScreenHelper scales the screen before the ratio is read.
		if (Screen.height < 480) {
			ScreenHelper.ScaleScreen();
		}
		// Each size is rebuilt from a fixed base every frame, so repeated calls do not compound.
		// For example, with a ratio of 1.5 a label gets round(16 × 1.5 × 0.8) = 19.
		Skin.label.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);
		Skin.textField.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
		Skin.button.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
		Skin.window.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
		emptyStyle.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);
		emptyStyleCenter.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);
		frameStyle.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);
		greyButtonStyle.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);
		yellowButtonStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
		blueButtonStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
		greenButtonStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
		frameWhiteStyle.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);
		windowLabelStyle.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);
		tournamentButtonStyle.fontSize = Mathf.RoundToInt(24 * ScreenHelper.GetScreenRatio() * fontRatio);
		trainingButtonStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
		friendButtonStyle.fontSize = Mathf.RoundToInt(24 * ScreenHelper.GetScreenRatio() * fontRatio);
		specialAbilityStyle.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);
		Skin.toggle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
		selectionGridStyle.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);
		selectionGridStyle.wordWrap = true;
		wrappedButtonStyle.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * fontRatio);
		equipmentBuyButtonStyle.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * fontRatio);
		
		// Paddings use the screen ratio without fontRatio. For example, a ratio of 1.5 gives
		// round(16 × 1.5) = 24.
		frameStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		frameStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		emptyStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		emptyStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		emptyStyleCenter.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		emptyStyleCenter.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		
		Skin.button.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		Skin.button.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		frameWhiteStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		frameWhiteStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		equipmentBuyButtonStyle.padding.top = Mathf.RoundToInt(11 * ScreenHelper.GetScreenRatio());
		equipmentBuyButtonStyle.padding.bottom = Mathf.RoundToInt(11 * ScreenHelper.GetScreenRatio());
		
		yellowButtonStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		yellowButtonStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		blueButtonStyle.padding.top = Mathf.RoundToInt(10 * ScreenHelper.GetScreenRatio());
		blueButtonStyle.padding.bottom = Mathf.RoundToInt(10 * ScreenHelper.GetScreenRatio());
		greenButtonStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		greenButtonStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		trainingButtonStyle.padding.top = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		trainingButtonStyle.padding.bottom = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio());
		
		Skin.verticalScrollbar.fixedWidth = 47 * ScreenHelper.GetScreenRatio(); 
		Skin.verticalScrollbarThumb.fixedWidth = 47 * ScreenHelper.GetScreenRatio();
		Skin.verticalScrollbarThumb.fixedHeight = 47 * ScreenHelper.GetScreenRatio();
		
		// For Russian, the skin and most styles switch to plainFont.
		if (lang.Language.Equals("Russian")) {
			Skin.font = plainFont; 
			emptyStyle.font = plainFont;
			frameStyle.font = plainFont;
			greyButtonStyle.font = plainFont;
			yellowButtonStyle.font = plainFont;
			blueButtonStyle.font = plainFont;
			greenButtonStyle.font = plainFont;
			frameWhiteStyle.font = plainFont;
			windowLabelStyle.font = plainFont;
			tournamentButtonStyle.font = plainFont;
			trainingButtonStyle.font = plainFont;
			friendButtonStyle.font = plainFont;
			specialAbilityStyle.font = plainFont;
			Skin.toggle.font = plainFont;
			selectionGridStyle.font = plainFont;
			equipmentBuyButtonStyle.font = plainFont;
		}
		
		float screenRatio = ScreenHelper.GetScreenRatio(); 
		// The four RectOffset arguments are left, right, top and bottom, so tournament buttons get
		// a larger bottom padding (24) than the other three sides (16).
		tournamentButtonStyle.padding = new RectOffset(Mathf.RoundToInt(16 * screenRatio), Mathf.RoundToInt(16 * screenRatio),
		                                               Mathf.RoundToInt(16 * screenRatio), Mathf.RoundToInt(24 * screenRatio));
		friendButtonStyle.padding = new RectOffset(Mathf.RoundToInt(16 * screenRatio), Mathf.RoundToInt(16 * screenRatio),
		                                           Mathf.RoundToInt(16 * screenRatio), Mathf.RoundToInt(16 * screenRatio));
		
		// Drawing happens after all style changes so the screen uses this frame's sizes.
		screen.DrawGUI ();
	}

	// PROPERTIES -------
	
	public static Menu Instance {
		get {
			return instance;
		}
	}
	
	/// <summary>
	/// Reset is based on date strings: when the stored date differs from today's short date string,
	/// a free player gets 100 matches and today's date. If adsCounter is above zero, the player
	/// also gets lvl × 5 + 20 money; for example, level 3 gives 35. Pro players skip the reset, but
	/// the save and the notification still happen on every call.
	/// </summary>
	public void checkMatchesRemaining() {
		PlayerDefinition pd = PreferencesManager.PlayerDefinition;

		DateTime d = DateTime.Now;
		
		//FREE VERSION
		if (!pd.hasPro) {
			if (!pd.date.Equals(d.Date.ToShortDateString())) {
				pd.remainingMatches = 100;
				pd.date = DateTime.Today.Date.ToShortDateString();
				if (pd.adsCounter > 0) {
					pd.money += pd.lvl * 5 + 20;
				    screen.ShowDailyRewardWindow();
				}	
			}
		} 
		
		PreferencesManager.SavePlayerDefinition();
		
		UnityEngine.Debug.Log("MATCHES " + d.ToShortDateString() + " " + d.ToShortTimeString());
		
		// Schedules notification id 1 for one day after the current time on each call.
		MultiplatformNotificationManager.Notification(1, lang.GetString("notification_title"), lang.GetString("notification_desc"), d.AddDays(1));
	}
	
	public void checkMatchesRemainingOnline() {
		
		PlayerDefinition pd = PreferencesManager.PlayerDefinition;
		//FREE VERSION
		if (pd.hasPro) {
			return;
		}
		string url = "http://gameserver.example/time.php";
		www = new WWW(url);
		StartCoroutine(GetTime());  
	 
	}
	/// <summary>
	/// Waits for the request, parses its text as a number of seconds and builds a local date from
	/// it. If that date's short string differs from the stored date, it restores
	/// remainingMatchesOld and dateOld. Text that is not a number makes long.Parse throw, which
	/// ends the coroutine before the save.
	/// </summary>
	private IEnumerator GetTime() 
	{
	   yield return www;
		PlayerDefinition pd = PreferencesManager.PlayerDefinition;
		
		UnityEngine.Debug.Log(long.Parse(www.text) * 1000);
		dateTime = new DateTime(0);
		dateTime = dateTime.AddMilliseconds(long.Parse(www.text) * 1000);
		dateTime = dateTime.Add(DateTime.Now - DateTime.UtcNow);
		dateTime = dateTime.AddYears(1969);
		
		if (!pd.date.Equals(dateTime.Date.ToShortDateString())) {
			pd.remainingMatches = pd.remainingMatchesOld;
		    pd.date = pd.dateOld;
			
			UnityEngine.Debug.Log("MATCHES2 " + dateTime.ToShortDateString() + " " + dateTime.ToShortTimeString());
		}
		PreferencesManager.SavePlayerDefinition();
	}
	
	/// <summary>
	/// pauseStatus is false on resume, so the player definition is reloaded from storage and the
	/// screen refreshes. Refresh is skipped if no screen exists yet.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus) {
			PreferencesManager.ReloadPlayerDefinition();
			if (screen != null) {
				screen.Refresh();
			}
		}
	}
	
	// ------ PROPERTIES
	
	public bool Launched {
		get {
			return launched;
		}
		set {
			launched = value;
		}
	}
	
	public Lang Lang {
		get {
			return lang;
		}
		set {
			lang = value;
		}
	}
	
	public List<GLTournament> Tournaments {
		get{
			return tournaments;
		}
	}

	public MultiplayerTournamentProgress OverallProgress {
		get{
			return overallProgress;
		}
	}

	/// <summary>
	/// Has the same order and count as Tournaments, so an index into one selects the matching entry
	/// of the other.
	/// </summary>
	public ArrayList Progresses {
		get{
			return progresses;
		}
	}

	public void OnDisable () {
	}

	/// <summary>
	/// Forwards to the current screen, so screen must be set before this is called.
	/// </summary>
	public void ShowEarnWindow(){
		screen.ShowEarnWidow();
	}
}
