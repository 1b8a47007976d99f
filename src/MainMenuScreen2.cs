/*
 * Draws a main menu through MenuScreen's hooks. The left column holds a headline, fighter and
 * training buttons and a Facebook link, the right column holds a tournament button, and the
 * actions row holds settings and an ads button. The constructor loads icons, resolves the tutorial
 * stage and opens the update window every time it runs. Stage values 1, 6 and 9 make the fighter,
 * training and tournament buttons pulse, and DoDrawGUI overlays the tutorial window on the base
 * screen.
 */
using System;
using UnityEngine;

public class MainMenuScreen2 : MenuScreen
{
	Action<bool> mAuthCallback;
	
	float startTime;

	/// <summary>
	/// With no background textures, the Facebook icon is drawn bare.
	/// </summary>
	GUIStyle giftizButtonStyle = new GUIStyle();

	public Texture2D texture;

	protected Texture2D i_fb;

	BaseWindow tutorial1Window;
	
	Texture2D tournamentIcon;
	
	Texture2D trainingIcon;
	
	Texture2D fighterIcon;
	
	public MainMenuScreen2()
	{
		// Resources.Load yields null for a missing path, which leaves the matching button with
		// text only.
		tournamentIcon = (Texture2D)Resources.Load("Icons/i_tournament", typeof(Texture2D));
		trainingIcon = (Texture2D)Resources.Load("Icons/i_training", typeof(Texture2D));
		fighterIcon = (Texture2D)Resources.Load("Icons/i_friend", typeof(Texture2D));
		
		i_fb = (Texture2D)Resources.Load("Icons/i_fb", typeof(Texture2D));

		Menu.Instance.Launched = false;

		// Created before the stage checks below, which set Showing on it.
		tutorial1Window = new MenuTutorialWindow(tutorialRect, Menu.Instance.Lang.GetString("menu_tutorial0"), Menu.Instance.Lang.GetString("menu_tutorial0_msg"));

		// Stage 1 is rewritten to 10 for players whose adsCounter is above zero, before the window
		// check runs, so those players never see the first tutorial window.
		if (playerDef.adsCounter > 0 && playerDef.menuTutorialStage == 1)
		{
			playerDef.menuTutorialStage = 10;
		}

		if (playerDef.menuTutorialStage == 1)
		{
			tutorial1Window.Showing = true;
		}
		
		// Runs on every construction with no version comparison, so the update window opens
		// whenever this screen is built.
		updateWindow.Showing = true;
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
		// Centered 540x200 headline; with ratio 1 on a 1280x720 screen the rect starts at (370,
		// 90).
		GUI.Label(new Rect(Screen.width / 2 - 270 * ratio, Screen.height / 2 - 270 * ratio, 540 * ratio, 200 * ratio), headlineTexture);
	}
	
	protected override void RightColumn()
	{
		GUILayout.Label("", Menu.Instance.emptyStyle, GUILayout.Height(57 * ratio));
		GUILayout.Space(40 * ratio);
		
		GUIContent tournamentContent = new GUIContent(Menu.Instance.Lang.GetString("online_tournament"), tournamentIcon);
		
		GUIStyle tournamentStyle = Menu.Instance.tournamentButtonStyle;
		
		// Stage 9 pulses the tournament button, with alpha moving between 0.5 and 1 along
		// |sin(4t)|.
		if (playerDef.menuTutorialStage == 9)
		{
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
		}
		
		if(GUILayout.Button(tournamentContent, tournamentStyle,
		                    GUILayout.Width(260 * ratio), GUILayout.Height(191 * ratio)))
		{
			NextScreen(new TournamentSelectionScreen(true), this);
		}
		
		// Resets the global GUI.color so the pulse stops at this button.
		GUI.color = new Color(1,1,1,1);
		GUILayout.Label("", GUILayout.Height(30 * ratio));
		GUILayout.Space(10 * ratio);
		GUILayout.BeginHorizontal();
		
		GUILayout.Label("", GUILayout.Width(126 * ratio));
		GUILayout.EndHorizontal();
		
	}
	
	protected override void LeftColumn()
	{	
		GUILayout.Label("", Menu.Instance.emptyStyle, GUILayout.Height(57 * ratio));
		
		GUILayout.Space(40 * ratio);
		
		GUIContent trainingContent = new GUIContent(Menu.Instance.Lang.GetString("training"), trainingIcon);
		
		GUIContent fighterContent = new GUIContent(Menu.Instance.Lang.GetString("my_fighter"), fighterIcon);
		
		GUIStyle trainingStyle = Menu.Instance.trainingButtonStyle;
		
		// This fighter button uses fighterIcon with friendButtonStyle.
		GUIStyle fighterStyle = Menu.Instance.friendButtonStyle;
		
		// Stage 1 pulses the fighter button.
		if (playerDef.menuTutorialStage == 1)
		{
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
		}
		
		if (GUILayout.Button(fighterContent, fighterStyle,
		                     GUILayout.Width(260 * ratio), GUILayout.Height(90 * ratio)))
		{
			NextScreen(new FighterScreen(), this);
		}
		
		GUI.color = new Color(1,1,1,1);
		GUILayout.Space(11 * ratio);
		
		// Stage 6 pulses the training button.
		if (playerDef.menuTutorialStage == 6)
		{
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
		}
		
		if(GUILayout.Button(trainingContent, trainingStyle,
		                    GUILayout.Width(260 * ratio), GUILayout.Height(90 * ratio)))
		{
			NextScreen(new TrainingScreen2(), this);
		}
		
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
		if (GUILayout.Button(i_settings, Menu.Instance.greyButtonStyle,
		                     GUILayout.Width(57 * ratio), GUILayout.Height(57 * ratio)))
		{
			NextScreen(new SettingsScreen(), this);
		}
		
		GUILayout.Space(10 * ratio);
		
		// The second grey button uses the i_exit icon, but it asks AdsManager to show a provider
		// instead of quitting.
		if (GUILayout.Button(i_exit, Menu.Instance.greyButtonStyle,
		                     GUILayout.Width(57 * ratio), GUILayout.Height(57 * ratio)))
		{
			AdsManager.ShowProvider();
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
		// The base screen is drawn first so the tutorial window appears above it.
		base.DoDrawGUI();

		if (tutorial1Window != null && tutorial1Window.Showing)
		{
			tutorial1Window.drawOnGUI();
		}
	}
}
