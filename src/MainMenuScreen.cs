/*
 * Draws the main menu as a Unity immediate-mode GUI screen by overriding MenuScreen's Bottom,
 * LeftColumn, RightColumn and ActionsArea hooks. Those hooks draw a headline, fighter and training
 * buttons, a Facebook link, a large tournament button, and a row with connection status, settings
 * and exit. Each pressed button hands control to another screen through NextScreen. The
 * constructor uses playerDef.menuTutorialStage to decide whether the tutorial window opens, and
 * the same stage value picks which button pulses while drawing: 1 for fighter, 6 for training, 9
 * for tournament. DoDrawGUI2 and DoDrawGUI3 lay out the same buttons inside a single centered
 * area.
 */
using System;
using UnityEngine;

public class MainMenuScreen : MenuScreen
{
	Action<bool> mAuthCallback;

	float startTime;

	/// <summary>
	/// A default-constructed style has no background textures, so the Facebook icon is drawn bare
	/// instead of as a skinned button.
	/// </summary>
	GUIStyle giftizButtonStyle = new GUIStyle();
	
	public Texture2D texture;

	protected Texture2D i_fb;
	
	Texture2D tournamentIcon;
	
	Texture2D trainingIcon;
	
	Texture2D fighterIcon;

	/// <summary>
	/// Tutorial popup for stage 1. It is created in the constructor and drawn after the base screen
	/// so that it sits above the menu.
	/// </summary>
	BaseWindow tutorial1Window;
	
	public MainMenuScreen()
	{
		// Resources.Load returns null for a missing path, so a bad path leaves that button showing
		// text only instead of failing here.
		tournamentIcon = (Texture2D)Resources.Load("Icons/i_tournament", typeof(Texture2D));
		trainingIcon = (Texture2D)Resources.Load("Icons/i_training", typeof(Texture2D));
		fighterIcon = (Texture2D)Resources.Load("Icons/i_friend", typeof(Texture2D));
		
		i_fb = (Texture2D)Resources.Load("Icons/i_fb", typeof(Texture2D));

		Menu.Instance.Launched = false;

		// Must exist before the stage checks below, because they set Showing on it.
		tutorial1Window = new MenuTutorialWindow(tutorialRect, Menu.Instance.Lang.GetString("menu_tutorial0"), Menu.Instance.Lang.GetString("menu_tutorial0_msg"));
		
		// A player whose adsCounter is above zero skips the first tutorial step. Stage 1 becomes
		// 10, so the check below no longer opens the window, and none of the pulse checks (1, 6,
		// 9) match.
		if (playerDef.adsCounter > 0 && playerDef.menuTutorialStage == 1)
		{
			playerDef.menuTutorialStage = 10;
		}

		if (playerDef.menuTutorialStage == 1)
		{
			tutorial1Window.Showing = true;
		}

		// The update prompt opens only when the configured latest version is strictly newer than
		// the running one; equal versions show nothing.
		if (PreferencesManager.Conf.LatestVersion > ConfigurationScript.VERSION)
		{
			updateWindow.Showing = true;
		}
	}
	
	public void Start()
	{
		this.startTime = Time.time;

		mAuthCallback = (success) =>
		{
			if (success)
			{
			}
		};
	}
	
	public void Update()
	{
	}

	protected override void Bottom()
	{
		// Centered horizontally. With ratio 1 on a 1280x720 screen the rect starts at x = 640 -
		// 270 = 370 and y = 360 - 255 = 105, and is 540x200.
		GUI.Label(new Rect(Screen.width / 2 - 270 * ratio, Screen.height / 2 - 255 * ratio, 540 * ratio, 200 * ratio), headlineTexture);
	}

	protected override void RightColumn()
	{
		// Empty labels and spaces act as fixed-size spacers, and every size is multiplied by ratio
		// so the column scales with it.
		GUILayout.Label("", Menu.Instance.emptyStyle, GUILayout.Height(57 * ratio));
		GUILayout.Space(40 * ratio);

		GUIContent tournamentContent = new GUIContent(Menu.Instance.Lang.GetString("online_tournament"), tournamentIcon);

		GUIStyle tournamentStyle = Menu.Instance.tournamentButtonStyle;
		
		// Stage 9 points the player at the tournament button. Alpha = |sin(4t)|·0.5 + 0.5 swings
		// between 0.5 and 1, for example 0.5 at t = 0 and 1.0 near t = 0.39 s, repeating every π/4
		// seconds.
		if (playerDef.menuTutorialStage == 9)
		{
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
		}
		
		if(GUILayout.Button(tournamentContent, tournamentStyle,
		                   GUILayout.Width(260 * ratio), GUILayout.Height(191 * ratio)))
		{
			NextScreen(new TournamentSelectionScreen(true), this);
		}
		
		// GUI.color is global IMGUI state, so it is reset to opaque white right after the button;
		// otherwise every later control would inherit the pulse.
		GUI.color = new Color(1,1,1,1);
		GUILayout.Label("", GUILayout.Height(30 * ratio));
		GUILayout.Space(10 * ratio);
		GUILayout.BeginHorizontal();

		// A fixed-width empty label inside a horizontal group serves only as a spacer.
		GUILayout.Label("", GUILayout.Width(126 * ratio));
		GUILayout.EndHorizontal();

	}
	
	protected override void LeftColumn()
	{	
		GUILayout.Label("", Menu.Instance.emptyStyle, GUILayout.Height(57 * ratio));
		
		GUILayout.Space(40 * ratio);
		
		GUIContent trainingContent = new GUIContent(Menu.Instance.Lang.GetString("training"), trainingIcon);
		
		GUIContent fighterContent = new GUIContent(Menu.Instance.Lang.GetString("my_fighter"), Images.Instance.i_fighter_black);
		
		GUIStyle trainingStyle = Menu.Instance.trainingButtonStyle;

		GUIStyle fighterStyle = Styles.Instance.myFighterButtonStyle;

		// Stage 1 pulses the fighter button with the same alpha curve as the tournament button.
		if (playerDef.menuTutorialStage == 1)
		{
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
		}
		
		GUILayout.BeginHorizontal();

		// Flexible space before the button pushes it to the right edge of the column.
		GUILayout.FlexibleSpace();

		if (GUILayout.Button(fighterContent, fighterStyle,
		                     GUILayout.Width(260 * ratio), GUILayout.Height(90 * ratio)))
		{
			NextScreen(new FighterScreen(), this);
		}

		GUILayout.EndHorizontal();

		GUI.color = new Color(1,1,1,1);
		
		GUILayout.Space(11 * ratio);
		
		// Stage 6 pulses the training button; the reset above keeps the fighter pulse from
		// carrying over.
		if (playerDef.menuTutorialStage == 6)
		{
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
		}
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();

		if(GUILayout.Button(trainingContent, trainingStyle,
		                     GUILayout.Width(260 * ratio), GUILayout.Height(90 * ratio)))
		{
			NextScreen(new TrainingScreen2(), this);
		}
		
		GUILayout.EndHorizontal();
		
		GUI.color = new Color(1,1,1,1);
		GUILayout.Label("", Menu.Instance.emptyStyle, GUILayout.Height(36 * ratio));
		GUILayout.Space(10 * ratio);
		
		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button(i_fb, giftizButtonStyle,
		                     GUILayout.Width(57 * ratio), GUILayout.Height(57 * ratio)))
		{
			// The click is reported before the Facebook page opens in the external browser.
			InfinarioController.Instance.ReportFbLink();
			Application.OpenURL("https://www.facebook.com/examplepage");
		}

		GUILayout.Space(10 * ratio);
		
		GUILayout.EndHorizontal();
	}

	protected override void ActionsArea()
	{
		if (GUILayout.Button(i_fb, giftizButtonStyle,
		                     GUILayout.Width(57 * ratio), GUILayout.Height(57 * ratio)))
		{
			InfinarioController.Instance.ReportFbLink();
			Application.OpenURL("https://www.facebook.com/examplepage");
		}
		
		// A fixed gap separates the Facebook button from the status block; the settings and exit
		// buttons follow after another gap.
		GUILayout.Space(138 * ratio);
		
		GUILayout.BeginVertical();
		// Negative spaces pull the next control upward, tucking the status label and the ping row
		// closer together.
		GUILayout.Space(-2 * ratio);
			// Any player count above zero reads as online. Zero or below shows offline, and the
			// ping row below is skipped.
			if (RoomsChecker.statPlayersCount > 0)
			{
		GUILayout.Label(Menu.Instance.Lang.GetString("online"), Styles.Instance.emptyBigStyle,
			            GUILayout.Height(30 * ratio), GUILayout.Width(150 * ratio));
			}
			else
			{
				GUILayout.Label(Menu.Instance.Lang.GetString("offline"), Styles.Instance.emptyBigStyle,
			                GUILayout.Height(30 * ratio), GUILayout.Width(150 * ratio));
			}
		GUILayout.Space(-15 * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
			if (RoomsChecker.statPlayersCount > 0)
			{
				Texture2D pingTexture = null;

				// A ping above 120 shows the warning icon, and 120 or less shows the good icon;
				// for example, 121 warns and 120 does not.
				if (RoomsChecker.statPing > 120)
				{
					pingTexture = Images.Instance.i_warning;
				}
				else
				{
					pingTexture = Images.Instance.i_good;
				}
				// The text is the localized word for ping, a colon and the raw value, padded with
				// spaces so it does not touch the icon.
				GUILayout.Label(new GUIContent(" " + Menu.Instance.Lang.GetString("ping") + ": " + RoomsChecker.statPing + " ", pingTexture), 
			            Menu.Instance.emptyStyleCenter,
			            GUILayout.Height(57 * ratio), GUILayout.Width(120 * ratio));
			}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.Space(71 * ratio);
		
		if (GUILayout.Button(i_settings, Menu.Instance.greyButtonStyle,
		                     GUILayout.Width(57 * ratio), GUILayout.Height(57 * ratio)))
		{
			NextScreen(new SettingsScreen(), this);
		}
		
		GUILayout.Space(10 * ratio);
		
		if (GUILayout.Button(i_exit, Menu.Instance.greyButtonStyle,
		                     GUILayout.Width(57 * ratio), GUILayout.Height(57 * ratio)))
		{
			// Closes the application; Application.Quit has no effect inside the editor.
			Application.Quit();
		}
	}

	protected override void OnScreenChanged()
	{
	}

	void DoSignOut()
	{
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
	}
	
	protected override void DoDrawGUI()
	{
		// The base screen is drawn first, so the tutorial window drawn afterwards renders on top
		// of the menu.
		base.DoDrawGUI();

		if (tutorial1Window != null && tutorial1Window.Showing)
		{
			tutorial1Window.drawOnGUI();
		}
	}

	/// <summary>
	/// Draws every control inside one centered 540x412 area. Fighter and training are stacked on
	/// the left, a large tournament button sits in the middle, and connection status is on the
	/// right. It repeats the stage pulses and the tutorial window draw itself.
	/// </summary>
	protected void DoDrawGUI3()
	{
		base.DoDrawGUI();
	
		// Each Begin call below is closed in reverse order before EndArea, and GUILayout reports
		// an error if the groups do not balance.
		GUILayout.BeginArea(new Rect(Screen.width / 2 - 270 * ratio, Screen.height / 2 - 196 * ratio, 540 * ratio, 412 * ratio));

		GUILayout.Space(95 * ratio);
		
		GUILayout.BeginHorizontal();
		
		GUILayout.BeginVertical();
		
		GUIContent trainingContent = new GUIContent(Menu.Instance.Lang.GetString("training"), trainingIcon);
		
		GUIContent fighterContent = new GUIContent(Menu.Instance.Lang.GetString("my_fighter"), Images.Instance.i_fighter_black);
		
		if (playerDef.menuTutorialStage == 1)
		{
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
		}
		
		if (GUILayout.Button(fighterContent, Styles.Instance.myFighterButtonStyle,
		                     GUILayout.Width(150 * ratio), GUILayout.Height(100 * ratio)))
		{
			NextScreen(new FighterScreen(), this);
		}
		
		GUI.color = new Color(1,1,1,1);
		
		GUILayout.Space(11 * ratio);
		
		if (playerDef.menuTutorialStage == 6)
		{
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
		}
		
		if(GUILayout.Button(trainingContent, Menu.Instance.trainingButtonStyle,
		                    GUILayout.Width(150 * ratio), GUILayout.Height(100 * ratio)))
		{
			NextScreen(new TrainingScreen2(), this);
		}
		
		GUI.color = new Color(1,1,1,1);
		
		GUILayout.EndVertical();
		
		GUILayout.Space(11 * ratio);

		GUIContent tournamentContent = new GUIContent(Menu.Instance.Lang.GetString("online_tournament"), tournamentIcon);

		if (playerDef.menuTutorialStage == 9)
		{
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
		}

		if(GUILayout.Button(tournamentContent, Menu.Instance.tournamentButtonStyle,
		                    GUILayout.Width(220 * ratio), GUILayout.Height(211 * ratio)))
		{
			NextScreen(new TournamentSelectionScreen(true), this);
		}
		
		GUI.color = new Color(1,1,1,1);
		GUILayout.Space(11 * ratio);
		
		GUILayout.BeginVertical();
		GUILayout.Space(31 * ratio);
		// Uses the same online rule as ActionsArea, but with the larger emptyVeryBigStyle.
		if (RoomsChecker.statPlayersCount > 0)
		{
			GUILayout.Label(Menu.Instance.Lang.GetString("online"), Styles.Instance.emptyVeryBigStyle,
			                GUILayout.Height(30 * ratio), GUILayout.Width(150 * ratio));
		}
		else
		{
			GUILayout.Label(Menu.Instance.Lang.GetString("offline"), Styles.Instance.emptyVeryBigStyle,
			                GUILayout.Height(30 * ratio), GUILayout.Width(150 * ratio));
		}
		GUILayout.Space(-15 * ratio);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (RoomsChecker.statPlayersCount > 0)
		{
			Texture2D pingTexture = null;
			
			if (RoomsChecker.statPing > 120)
			{
				pingTexture = Images.Instance.i_warning;
			}
			else
			{
				pingTexture = Images.Instance.i_good;
			}
			GUILayout.Label(new GUIContent(" " + Menu.Instance.Lang.GetString("ping") + ": " + RoomsChecker.statPing + " ", pingTexture), 
			                Menu.Instance.emptyStyleCenter,
			                GUILayout.Height(57 * ratio), GUILayout.Width(120 * ratio));
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();

		// Drawn last so that it overlaps the buttons.
		if (tutorial1Window != null && tutorial1Window.Showing)
		{
			tutorial1Window.drawOnGUI();
		}
	}
	
	/// <summary>
	/// Lays out two columns of 260-wide buttons: fighter and training on the left, challenges and
	/// tournament on the right. Only the tournament button pulses here, at stage 9.
	/// </summary>
	protected void DoDrawGUI2()
	{
		base.DoDrawGUI();
		
		GUILayout.BeginArea(new Rect(Screen.width / 2 - 270 * ratio, Screen.height / 2 - 196 * ratio, 540 * ratio, 412 * ratio));
		GUILayout.Space(97 * ratio);
		GUILayout.BeginHorizontal();

		GUILayout.BeginVertical();

		
		GUIContent trainingContent = new GUIContent(Menu.Instance.Lang.GetString("training"), trainingIcon);
		
		GUIContent fighterContent = new GUIContent(Menu.Instance.Lang.GetString("my_fighter"), Images.Instance.i_fighter_black);

		if(GUILayout.Button(fighterContent, Menu.Instance.blueButtonStyle,
		                     GUILayout.Width(260 * ratio), GUILayout.Height(100 * ratio)))
		{
			NextScreen(new FighterScreen(), this);
		}
		
		GUILayout.Space(11 * ratio);

		if(GUILayout.Button(trainingContent, Menu.Instance.trainingButtonStyle,
		                    GUILayout.Width(260 * ratio), GUILayout.Height(100 * ratio)))
		{
			NextScreen(new TrainingScreen2(), this);
		}
		
		GUILayout.EndVertical();
		GUILayout.Space(11 * ratio);

		
		GUILayout.BeginVertical();

		// The caption is literal text and is not looked up through Lang.
		GUIContent challengesContent = new GUIContent("challenges", Images.Instance.i_challenges_white);

		if(GUILayout.Button(challengesContent, Menu.Instance.trainingButtonStyle,
		                    GUILayout.Width(260 * ratio), GUILayout.Height(100 * ratio)))
		{
			NextScreen(new ChallengesScreen2(), this);
		}
		
		GUILayout.Space(11 * ratio);
		
		GUIContent tournamentContent = new GUIContent(Menu.Instance.Lang.GetString("online_tournament"), tournamentIcon);

		if (playerDef.menuTutorialStage == 9)
		{
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
		}
		
		if(GUILayout.Button(tournamentContent, Menu.Instance.tournamentButtonStyle,
		                    GUILayout.Width(260 * ratio), GUILayout.Height(100 * ratio)))
		{
			NextScreen(new TournamentSelectionScreen(true), this);
		}
		
		GUI.color = new Color(1,1,1,1);
		
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();

		GUILayout.EndArea();
		
		if (tutorial1Window != null && tutorial1Window.Showing)
		{
			tutorial1Window.drawOnGUI();
		}
	}
}
