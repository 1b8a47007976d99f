/*
 * Builds the local fighter and up to three computer opponents, then loads the next scene in
 * singleplayer mode once it is fully streamed. Awake reads the difficulty index and the tournament
 * from ScreenManager.Args. Start creates the players, with opponent levels from calculateSkill
 * based on the player's own average, and Update passes the dictionary on. OnGUI only shows an
 * animated loading label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoadingScreenSingleplayerScript : MonoBehaviour {

    public GUISkin Skin;

    public enum LoadingState {
        PENDING,
        WAITING_FOR_SECOND_PLAYER,
        WAITING_FOR_INFO,
        LOADING
    }

    private string nextScreen;

    private int connectedPlayers;
    private GLPlayer player;
    private MultiplayerTournamentProgress progress;

    private Dictionary<int, GLPlayer> players;

    /// <summary>
    /// Chooses between the saved fighter and a fixed level-1 fighter named from the "you" string.
    /// </summary>
    private bool useMyPlayer = true;
    private int difficultyId1 = 1;
    private int difficultyId2;
    private int difficultyId3;

    private GLTournament tournament;

    void Awake() {
        nextScreen = ScreenManager.NextScreen;
        players = new Dictionary<int, GLPlayer>();

        argsReceived = ScreenManager.Args;

        // Args[0] must be a boxed int. Adding 1 turns index 0 into difficulty 1, so any
        // non-negative index yields an opponent below.
        difficultyId1 = (int) argsReceived[0] + 1;

        // Args[1] must be the tournament, which is passed on unchanged to the next scene.
        tournament = (GLTournament)ScreenManager.Args[1];
    }

    private object[] argsReceived; 

    private float ratio;

    void Start() {
        lang = new Lang((TextAsset) Resources.Load("lang", typeof (TextAsset)), Application.systemLanguage.ToString());
        ratio = ScreenHelper.GetScreenRatio();
        // Unlike the multiplayer screen, boost values are not added here. The shorter constructor
        // is used, without level, win and loss records or health.
        if (useMyPlayer) {
            PlayerDefinition definition = PreferencesManager.PlayerDefinition;
            player = new GLPlayer(
                    1,
                    definition.hitLvl,
                    definition.defenseLvl,
                    definition.kickLvl,
                    definition.specialLvl,
                    definition.fillClr,
                    definition.outlineClr,
                    definition.specialSkillId,
                    definition.hatEqupId,
                    definition.shortsEqupId,
                    definition.glowesEqupId,
                    definition.bootsEqupId,
                    definition.nick
            );
        } else {
            player = new GLPlayer(
                    1,
                    1,
                    1,
                    1,
                    1,
                    Color.white,
                    Color.black,
                    0,
                    0,
                    0,
                    0,
                    0,
                    lang.GetString("you")
            );
        }
        players.Add(player.PlayerId, player);
        var random = new System.Random();
        // Difficulties 1 to 4 each get their own colors, equipment ids and name. Any other value
        // gets a grey fighter named from the "opponent" string.
        if (difficultyId1 > 0) {
            // Next(4) picks a special skill id from 0 to 3.
            var robotSpecialId = random.Next(4);
            GLPlayer opponent = null;
            if (difficultyId1 == 1) {
                opponent = new GLPlayer(
                        2,
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        new Color(0.97f, 0.82f, 0.25f),
                        Color.black,
                        robotSpecialId,
                        1012,
                        3000,
                        0,
                        0,
                        "Thing"
                );
            } else if (difficultyId1 == 2) {
                opponent = new GLPlayer(
                        2,
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        Color.black,
                        new Color(0.17f, 0.21f, 0.22f),
                        robotSpecialId,
                        1021,
                        3020,
                        2005,
                        0,
                        "Ego"
                );

            } else if (difficultyId1 == 3) {
                opponent = new GLPlayer(
                        2,
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        new Color(0.17f, 0.21f, 0.22f),
                        new Color(0, 1, 0),
                        robotSpecialId,
                        1038,
                        3033,
                        2026,
                        0,
                        "Moloch"
                );
            } else if (difficultyId1 == 4) {
                opponent = new GLPlayer(
                        2,
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        new Color(0.47f, 0.27f, 0.23f),
                        new Color(0.76f, 0.6f, 0.42f),
                        robotSpecialId,
                        1053,
                        3040,
                        2053,
                        0,
                        "Rythm"
                );
            } else {
                opponent = new GLPlayer(
                        2,
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        calculateSkill(difficultyId1),
                        Color.grey,
                        Color.black,
                        robotSpecialId,
                        0,
                        0,
                        0,
                        0,
                        lang.GetString("opponent")
                );
            }
            // Opponent ids 2, 3 and 4 keep the dictionary keys distinct from the player's id 1.
            players.Add(opponent.PlayerId, opponent);
            opponent.DifficultyLvl = difficultyId1;
        }

        // Extra opponents are built only when these ids are positive; both fields default to 0.
        if (difficultyId2 > 0) {
            var robotSpecialId = random.Next(4);
            GLPlayer opponent = new GLPlayer(
                    3,
                    calculateSkill(difficultyId2),
                    calculateSkill(difficultyId2),
                    calculateSkill(difficultyId2),
                    calculateSkill(difficultyId2),
                    Color.cyan,
                    Color.black,
                    robotSpecialId,
                    0,
                    0,
                    0,
                    0,
                    "OPPONENT 2"
            );
            players.Add(opponent.PlayerId, opponent);
            opponent.DifficultyLvl = difficultyId1;
        }
        if (difficultyId3 > 0) {
            var robotSpecialId = random.Next(4);
            GLPlayer opponent = new GLPlayer(
                    4, calculateSkill(difficultyId3),
                    calculateSkill(difficultyId3), calculateSkill(difficultyId2),
                    calculateSkill(difficultyId3),
                    Color.yellow,
                    Color.black,
                    robotSpecialId,
                    0,
                    0,
                    0,
                    0,
                    "OPPONENT 3"

            );
            players.Add(opponent.PlayerId, opponent);
            opponent.DifficultyLvl = difficultyId1;
        }
        float scale = 0.8f;
        Skin.label.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio()*scale);
        Skin.button.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * scale);

        // The Russian text is drawn with plainFont.
        if (lang.Language == "Russian") {
            Skin.font = plainFont;
        }
    }

    public Font plainFont;

    /// <summary>
    /// Loads the next scene once Unity reports it fully streamed, passing the player, all fighters
    /// and the tournament.
    /// </summary>
    void Update() {
        if (Application.GetStreamProgressForLevel(nextScreen) == 1) {
            ScreenManager.LoadLevel(nextScreen, Mode.SINGLEPLAYER, player, players, nextScreen, tournament);
        }
    }

    /// <summary>
    /// Bases an opponent's levels on the player's rounded average level. Example: levels 4, 4, 6
    /// and 6 average 5, which gives 3 for difficulty 1, 5 for 2, 8 for 3 and 11 for 4. Beyond that
    /// the result is difficulty*2 - 4 + 5, so 5 also gives 11. For a player averaging 1, difficulty
    /// 1 returns -1.
    /// </summary>
    int calculateSkill(int difficulty) {
        float skill = (player.HitLvl + player.DefenseLvl + player.SpeedLvl + player.SpecialLvl)/4f;
        if (difficulty == 1) {
            return Mathf.RoundToInt(skill) - 2;
        } else if (difficulty == 2) {
            return  Mathf.RoundToInt(skill);
        } else if (difficulty == 3) {
            return  Mathf.RoundToInt(skill) + 3;
        } else if (difficulty == 4) {
            return  Mathf.RoundToInt(skill) + 6;
        } else return difficulty*2 - 4 + Mathf.RoundToInt(skill);
    }

    private Lang lang;

    void OnGUI() {
        GUI.skin = Skin;

        GUILayout.BeginArea(new Rect(Screen.width / 2 - 130 * ratio, Screen.height / 2 - 30*ratio, 260 * ratio, 60 * ratio));

        string label = lang.GetString("loading");
        // Appends 1 to 3 dots depending on realtimeSinceStartup modulo 3.
        for (int i = (int)(Time.realtimeSinceStartup % 3) + 1; i > 0; i--) {
            label += ".";
        }
        GUILayout.Label(label, GUILayout.Height(57 * ratio));

        GUILayout.EndArea();
    }
}
