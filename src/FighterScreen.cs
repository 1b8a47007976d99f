/*
 * Shows the player's fighter: a 3D model, the attack, defense, special and kick levels, health
 * with an ad-based recovery, and buttons to the colour, specials, skills and accessory screens. It
 * also has an editable nickname and sign-in gated leaderboard and achievement views. A numeric
 * menu tutorial stage in the player definition decides which tutorial window opens when the screen
 * is shown and which control pulses, and typing a new nickname moves stage 1 to stage 2. The model
 * is created, or reused by name, when the screen is shown, and it is destroyed with the nickname
 * saved when the screen is left.
 */
using System;
using UnityEngine;
using GooglePlayGames;

public class FighterScreen : MenuScreen
{

	public static int AVAILABLE_LEVELS = 4;
	/// <summary>
	/// Edited copy of the nickname: the text field writes it every frame, and it reaches playerDef
	/// only in OnScreenLeave.
	/// </summary>
	private string nick;
    private GameObject playerGameObject;
    private MultiplayerTournamentProgress overallProgress;
    private int selectedTournament;
    /// <summary>
    /// One window per tutorial stage 1 to 6, each built in the constructor with a localized title
    /// and message; stage 2's window is opened from DoDrawGUI, not from OnScreenChanged.
    /// </summary>
    private BaseWindow tutorial1Window;
    private BaseWindow tutorial2Window;
    private BaseWindow tutorial3Window;
    private BaseWindow tutorial4Window;
    private BaseWindow tutorial5Window;
    private BaseWindow tutorial6Window;
    private GUIStyle emptyStyle = new GUIStyle();

    public FighterScreen()
    {
        overallProgress = Menu.Instance.OverallProgress;
        // Without a stored nickname the field starts with the localized default, which DoDrawGUI
        // compares against to tell whether the user has edited it.
        if (playerDef.nick != null) {
            nick = playerDef.nick;
        } else {
            nick = Menu.Instance.Lang.GetString("nickname");
        }

        tutorial1Window = new MenuTutorialWindow(tutorialRect, Menu.Instance.Lang.GetString("menu_tutorial1"), Menu.Instance.Lang.GetString("menu_tutorial1_msg"));
        tutorial2Window = new MenuTutorialWindow(tutorialRect, Menu.Instance.Lang.GetString("menu_tutorial2"), Menu.Instance.Lang.GetString("menu_tutorial2_msg"));
        tutorial3Window = new MenuTutorialWindow(tutorialRect, Menu.Instance.Lang.GetString("menu_tutorial3"), Menu.Instance.Lang.GetString("menu_tutorial3_msg"));
        tutorial4Window = new MenuTutorialWindow(tutorialRect, Menu.Instance.Lang.GetString("menu_tutorial4"), Menu.Instance.Lang.GetString("menu_tutorial4_msg"));
        tutorial5Window = new MenuTutorialWindow(tutorialRect, Menu.Instance.Lang.GetString("menu_tutorial5"), Menu.Instance.Lang.GetString("menu_tutorial5_msg"));
        tutorial6Window = new MenuTutorialWindow(tutorialRect, Menu.Instance.Lang.GetString("menu_tutorial6"), Menu.Instance.Lang.GetString("menu_tutorial6_msg"));

		// Must run after all six windows are built, because OnScreenChanged sets their Showing
		// flags; calling it earlier would dereference null fields.
		OnScreenChanged();
	}

	protected override void OnScreenChanged ()
	{
		// Reuses a model named pgo if one is still in the scene, so coming back to this screen
		// does not add a second copy; after OnScreenLeave destroys it, a new one is built here.
		GameObject gameObjectWithNameOfPlayer = GameObject.Find("pgo");
		if (gameObjectWithNameOfPlayer == null) {
			// The prefab is loaded from Resources, placed at x = 3 and dressed from the player
			// definition through SendMessage, which by default logs an error if no component on
			// the object handles a message.
			playerGameObject = (GameObject) UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("RagdollPhotonColor4", typeof( GameObject ) ), new UnityEngine.Vector3(3f, 0.0f, 0f), new Quaternion());
			playerGameObject.name = "pgo";
			playerGameObject.SendMessage("SetFillColor", playerDef.fillClr);
			playerGameObject.SendMessage("SetOutlineColor", playerDef.outlineClr);
			playerGameObject.SendMessage("SetHats", playerDef.hatEqupId);
			playerGameObject.SendMessage("SetGloves", playerDef.glowesEqupId);
			playerGameObject.SendMessage("SetShorts", playerDef.shortsEqupId);
		} else {
			playerGameObject = gameObjectWithNameOfPlayer;
		}

        // The base screen's two windows are cast to these exact types, so the casts throw if
        // either holds another window type.
        AchievementsManager.CheckLevelUp((LevelUpWindow)levelupWindow, (UnlockedTournamentWindow)unlockedTournamentWindow);

        // Stage 2 has no case here; its window opens only from DoDrawGUI once the nickname
        // changes.
        if (playerDef.menuTutorialStage == 1) {
            tutorial1Window.Showing = true;
        }
        if (playerDef.menuTutorialStage == 3) {
            tutorial3Window.Showing = true;
        }
        if (playerDef.menuTutorialStage == 4) {
            tutorial4Window.Showing = true;
        }
        if (playerDef.menuTutorialStage == 5)
        {
            tutorial5Window.Showing = true;
        }
        if (playerDef.menuTutorialStage == 6) {
            tutorial6Window.Showing = true;
        }
	}

	protected override void LeftColumn ()
    {
        GUILayout.BeginHorizontal();
        // Attack and defense show level plus boost, e.g. hitLvl 5 with boostAttack 2 shows 7,
        // while special and kick show the bare level.
        GUILayout.Label(new GUIContent("" + (playerDef.hitLvl + playerDef.boostAttack), i_attack), Menu.Instance.frameStyle, GUILayout.Width(57*ratio), GUILayout.Height(57*ratio));
        GUILayout.Space(10 * ratio);
        GUILayout.Label(new GUIContent("" + (playerDef.defenseLvl + playerDef.boostDefense), i_defense), Menu.Instance.frameStyle, GUILayout.Width(57*ratio), GUILayout.Height(57*ratio));
        GUILayout.Space(10 * ratio);
        GUILayout.Label(new GUIContent("" + playerDef.specialLvl, i_special), Menu.Instance.frameStyle, GUILayout.Width(57*ratio), GUILayout.Height(57*ratio));
        GUILayout.Space(10 * ratio);
        GUILayout.Label(new GUIContent("" + playerDef.kickLvl, i_kick), Menu.Instance.frameStyle, GUILayout.Width(57 * ratio), GUILayout.Height(57 * ratio));
        GUILayout.EndHorizontal();

        GUILayout.Space(10 * ratio);

        if (playerDef.menuTutorialStage == 2) {
            // Pulses the control the tutorial stage points at: alpha is abs(sin(4t)) * 0.5 + 0.5,
            // so it swings between 0.5 and 1 about every 0.79 s. GUI.color tints every later
            // control, which is why it is reset right after each button.
            GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
        }
        if (GUILayout.Button(Menu.Instance.Lang.GetString("colors"), GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio))) {

            NextScreen(new ColorScreen(), this);
        }
        GUI.color = new Color(1, 1, 1);
        GUILayout.Space(10 * ratio);

        if (playerDef.menuTutorialStage == 3) {
            GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
        }
        if (GUILayout.Button(Menu.Instance.Lang.GetString("specials"), Menu.Instance.wrappedButtonStyle, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio)))
        {
            NextScreen(new SpecialAbilityScreen2(), this);
        }
        GUI.color = new Color(1, 1, 1);
        GUILayout.Space(10 * ratio);

        if (playerDef.menuTutorialStage == 4) {
            GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
        }
        if (GUILayout.Button(Menu.Instance.Lang.GetString("skills_upgrades"), GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio)))
        {
            NextScreen(new SkillsScreen(), this);
        }
        GUI.color = new Color(1, 1, 1);
        GUILayout.Space(10 * ratio);

        if (playerDef.menuTutorialStage == 5) {
            GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
        }
        if (GUILayout.Button(Menu.Instance.Lang.GetString("accessories"), GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio)))
        {
            NextScreen(new EquipmentsScreen(), this);
        }
        GUI.color = new Color(1, 1, 1);
        GUILayout.Space(10 * ratio);
    }

	protected override void RightColumn ()
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label(new GUIContent(" " + playerDef.health + "%", Images.Instance.i_health), Menu.Instance.frameStyle, GUILayout.Width(80 * ratio), GUILayout.Height(57 * ratio));
        GUILayout.Space(10 * ratio);
        // Health is a percentage and the missing points are shown as minutes, e.g. health 70 gives
        // "Recovery in 30 min."; at 100 the text and the ad button are hidden.
        int minutesMissing = 100 - playerDef.health;
        if (minutesMissing > 0) {
            GUILayout.Label("Recovery in " + minutesMissing + " min.", Menu.Instance.emptyStyle, GUILayout.Width(75 * ratio), GUILayout.Height(57 * ratio));
            GUILayout.Space(10 * ratio);

            if (GUILayout.Button(new GUIContent("100%", Images.Instance.i_movie_recover), Styles.Instance.recoverButtonStyle, GUILayout.Width(85 * ratio), GUILayout.Height(57 * ratio))) {
                // Hands this screen to the rewarded-ad flow that offers a full recovery.
                AdsManager.ShowRewardedAdRecovery(this);
            }
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10 * ratio);

        // Both branches reserve one 57-unit row, so that with the blank rows below the nickname
        // field lines up with the fifth row of the left column.
        if (minutesMissing > 0) {
            GUILayout.Space(57 * ratio);
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
        } else {
            GUILayout.Space(57 * ratio);
        }

        GUILayout.Space(10 * ratio);


        GUILayout.Space(57 * ratio);
        GUILayout.Space(10 * ratio);

        GUILayout.Space(57 * ratio);
        GUILayout.Space(10 * ratio);

        if (playerDef.menuTutorialStage == 1) {
            GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
        }
        // Stage 1 pulses this field to prompt for a nickname; whatever is typed is kept in nick
        // for the stage check in DoDrawGUI.
        nick = GUILayout.TextField(nick, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio));
        GUI.color = new Color(1, 1, 1);
    }

	protected override void DoDrawGUI ()
	{
		// Tutorial windows are drawn after the base screen so they appear over it.
		base.DoDrawGUI ();

        // Leaving stage 1 needs a nickname that differs from the default from the language file.
        if (playerDef.menuTutorialStage == 1 && nick != Menu.Instance.Lang.GetString("nickname") && nick != null) {
            playerDef.menuTutorialStage = 2;
            tutorial2Window.Showing = true;
        }

        // Each window draws on its own flag, so more than one can be on screen if several Showing
        // flags are set.
        if (tutorial1Window.Showing) {
            tutorial1Window.drawOnGUI();
        }
        if (tutorial2Window.Showing) {
            tutorial2Window.drawOnGUI();
        }
        if (tutorial3Window.Showing)
        {
            tutorial3Window.drawOnGUI();
        }
        if (tutorial4Window.Showing) {
            tutorial4Window.drawOnGUI();
        }
        if (tutorial5Window.Showing) {
            tutorial5Window.drawOnGUI();
        }
        if (tutorial6Window.Showing) {
            tutorial6Window.drawOnGUI();
        }


    }

	protected override void ActionsArea ()
    {
        if (GUILayout.Button(i_leaderboard, Menu.Instance.greyButtonStyle, GUILayout.Width(57*ratio), GUILayout.Height(57*ratio))) {

            // Authentication reports back through the callback; only on success is the leaderboard
            // shown and the signed-in flag saved, and a failed sign-in does nothing visible.
            Social.localUser.Authenticate((bool success) =>{
                if(success)
                {
                    Social.ShowLeaderboardUI();
                    playerDef.signedInGPS = true;
                    PreferencesManager.SavePlayerDefinition();
                }
            });
        }
        GUILayout.Space(10 * ratio);
        if (GUILayout.Button(i_achievements, Menu.Instance.greyButtonStyle, GUILayout.Width(57*ratio), GUILayout.Height(57*ratio))) {

            Social.localUser.Authenticate((bool success) =>{
                if(success)
                {
                    Social.ShowAchievementsUI();
                    playerDef.signedInGPS = true;
                    PreferencesManager.SavePlayerDefinition();
                }
            });
        }
        GUILayout.Space(10 * ratio);
        // Stage 6 pulses the back button.
        if (playerDef.menuTutorialStage == 6) {
            GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 4)) * 0.5f + 0.5f);
        }
		if (GUILayout.Button( i_back, Menu.Instance.greyButtonStyle, GUILayout.Width(57*ratio), GUILayout.Height(57*ratio))) {

            PreviousScreen();
		}
        GUI.color = new Color(1, 1, 1);
	}

	protected override void OnScreenLeave ()
	{
        // Commits the edited nickname and saves the whole definition, then removes the model so
        // OnScreenChanged builds a fresh one next time.
        playerDef.nick = nick;
		PreferencesManager.SavePlayerDefinition ();
		UnityEngine.Object.Destroy (playerGameObject);
	}
}
