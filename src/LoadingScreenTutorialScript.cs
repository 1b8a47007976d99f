/*
 * Picks the next tutorial step or the menu from the saved tutorial stage. It builds a fixed
 * fighter with every level at 3 and loads that scene in tutorial mode once it is streamed, showing
 * an animated loading label meanwhile.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingScreenTutorialScript : MonoBehaviour {

    public GUISkin Skin;
    
    public enum LoadingState {
        PENDING,
        WAITING_FOR_SECOND_PLAYER,
        WAITING_FOR_INFO,
        LOADING
    }
    
    private GLPlayer player;
    private MultiplayerTournamentProgress progress;

    private Dictionary<int, GLPlayer> players;

    private float ratio;

    void Awake() {
        playerDef = PreferencesManager.PlayerDefinition;
        PreferencesManager.SavePlayerDefinition();
        // Stage 5 or more sends the player to Menu; lower stages start at Tutorial1.
        if (playerDef.tutorialStage >= 5) {
            nextScreen = "Menu";
        } else {
            nextScreen = "Tutorial1";
        }
        players = new Dictionary<int, GLPlayer>();
    }
    
    private string nextScreen;
    private PlayerDefinition playerDef;

    private Lang lang;

    public Font plainFont;
    
    void Start() {
        lang = new Lang((TextAsset) Resources.Load("lang", typeof (TextAsset)), Application.systemLanguage.ToString());
        player = new GLPlayer(
                    1,
                    3, 3,3,3, Color.white, Color.black, 0,0,0,0,0,
                    lang.GetString("you"));
        
        players.Add(player.PlayerId, player);
        
        ratio = ScreenHelper.GetScreenRatio();
        Skin.label.fontSize = Mathf.RoundToInt(20 * ratio);

        float scale = 0.8f;
        Skin.label.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio() * scale);
        Skin.button.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * scale);

        if (lang.Language == "Russian") {
            Skin.font = plainFont;
        }
    }
    
    void Update() {
        if (Application.GetStreamProgressForLevel(nextScreen) == 1) {
            // The stage is passed along with three flags derived from it: stage not 3, stage not
            // 4, and stage below 2. For stage 0 all three are true.
            ScreenManager.LoadLevel(nextScreen, Mode.TUTORIAL, player, players, playerDef.tutorialStage != 3, playerDef.tutorialStage != 4, playerDef.tutorialStage, playerDef.tutorialStage < 2);
        }
    }

    void OnGUI() {
        GUI.skin = Skin;

        GUILayout.BeginArea(new Rect(Screen.width / 2 - 130 * ratio, Screen.height / 2 - 30*ratio, 260 * ratio, 60 * ratio));

        string label = lang.GetString("loading");
        for (int i = (int)(Time.realtimeSinceStartup % 3) + 1; i > 0; i--) {
            label += ".";
        }
        GUILayout.Label(label, GUILayout.Height(57 * ratio));

        GUILayout.EndArea();
    }

    /// <summary>
    /// Returns difficulty*2 - 4 plus the rounded average level; with every level at 3, difficulty 2
    /// gives 3.
    /// </summary>
    int calculateSkill(int difficulty) {
        float skill = (player.HitLvl + player.DefenseLvl + player.SpeedLvl + player.SpecialLvl)/4f;
        return difficulty*2 - 4 + Mathf.RoundToInt(skill);
    }
}
