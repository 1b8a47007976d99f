/*
 * Matches the local fighter with one online opponent through Photon and then hands both fighters
 * to the next scene. Start connects to Photon. Once the lobby is reached, the script tries a
 * random room filtered by tournament and skill bracket. If that fails, it creates its own room and
 * becomes player 1; a client that joins an existing room becomes player 2. Each side sends its
 * fighter through the SetupFight RPC and stores the other's. When the players dictionary reaches
 * the tournament size, the state becomes LOADING and Update loads the level. Update also drives
 * the reconnect and time-out checks, while OnGUI shows status, a progress bar and the online
 * count.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class LoadingScreenMultiplayerScript : Photon.MonoBehaviour {

    public GUISkin Skin;
    public GUIStyle labelStyle;

    /// <summary>
    /// Base room name; a GUID is appended when a room is created, so each created name is unique.
    /// </summary>
    private const string roomName = "StreetFightingRoom";
    /// <summary>
    /// Passed to ConnectUsingSettings; Photon only puts clients that use the same value together.
    /// </summary>
    private string version = "1.2";

    private string nextScreen;
    private bool roomJoined = false;

    private int connectedPlayers = 0;

    private RoomInfo[] roomsList;

    private GLPlayer player;
    private GLPlayer opponent;
    private GLTournament tournament;
    private MultiplayerTournamentProgress progress;
    private MultiplayerTournamentProgress overallProgress;

    private Dictionary<int, GLPlayer> players;

    private int newId;
    private bool noPlayers;
    private bool created = false;
    private Texture2D rectTexture;
    private float waitingForInfoDelta;
    private int playerLevel;
    public GUIStyle onlineCountStyle;
    public GUIStyle onlineLabelStyle;
    public GUIStyle offlineLabelStyle;
    public GUIStyle onlineGroupStyle;
    public Font plainFont;

    void Awake() {
        nextScreen = ScreenManager.NextScreen;
        // Args must hold the tournament at index 0 and this player's tournament progress at index
        // 1; any other type there throws an invalid cast.
        tournament = (GLTournament)ScreenManager.Args[0];
        progress = (MultiplayerTournamentProgress)ScreenManager.Args[1];
        overallProgress = PreferencesManager.LoadMultiplayerOverallTournamentProgress();

        players = new Dictionary<int, GLPlayer>();
    }

    private float waiting = 0f;
    private int attempts = 0;

    private float ratio;

    /// <summary>
    /// Sent on to the next scene; SetupFight overwrites it with the value the other client sends.
    /// </summary>
    private int gameVersion = 20;

    Lang lang;

    /// <summary>
    /// Starts as PENDING, the first enum member, until a room is created or joined.
    /// </summary>
    private LoadingState state;

    void Start() {
        lang = new Lang((TextAsset) Resources.Load("lang", typeof (TextAsset)), Application.systemLanguage.ToString());

        ratio = ScreenHelper.GetScreenRatio();
        labelStyle.fontSize = Mathf.RoundToInt(16 * ratio);

        Skin.label.fontSize = Mathf.RoundToInt(18*ratio);

        // Any earlier session is dropped before connecting, so matchmaking starts from a new
        // connection.
        PhotonNetwork.Disconnect();
        PhotonNetwork.NetworkStatisticsEnabled = true;
        PhotonNetwork.ConnectUsingSettings(version);
        players.Clear();
        waiting = 0f;
        attempts = 0;
        // Keeps the device awake while waiting for an opponent, which can take minutes.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        float scale = 0.8f;
        Skin.label.fontSize = Mathf.RoundToInt(16 * ScreenHelper.GetScreenRatio()*scale);
        Skin.button.fontSize = Mathf.RoundToInt(20 * ScreenHelper.GetScreenRatio() * scale);
        onlineCountStyle.fontSize = Mathf.RoundToInt(12 * ratio);
        onlineLabelStyle.fontSize = Mathf.RoundToInt(16 * ratio);
        offlineLabelStyle.fontSize = Mathf.RoundToInt(16 * ratio);

        // The Russian text is drawn with plainFont on the skin and on the three status styles.
        if (lang.Language == "Russian") {
            Skin.font = plainFont;
            onlineCountStyle.font = plainFont;
            onlineLabelStyle.font = plainFont;
            offlineLabelStyle.font = plainFont;
        }

        rectTexture = (Texture2D) Resources.Load("rect", typeof(Texture2D));

        // playerLevel is the matchmaking bracket. It is 0 by default and 1 once the level reaches
        // the configured minimum. It is 2 whenever hit plus defense exceed 100, even below that
        // minimum; for example, hit 60 and defense 45 give 2.
        if (PreferencesManager.PlayerDefinition.lvl >= PreferencesManager.Conf.MinLevel) {
            playerLevel = 1;
        }

        if (PreferencesManager.PlayerDefinition.hitLvl + PreferencesManager.PlayerDefinition.defenseLvl > 100) {
            playerLevel = 2;
        }
    }

    private int playersCount;
    private bool failedConnection = false;

    void Update() {
        playersCount = PhotonNetwork.countOfPlayers;
        // With both fighters known, the level is loaded only when Unity reports it fully streamed
        // (progress 1). The player, the opponent and the whole dictionary go along as arguments.
        if (state == LoadingState.LOADING) {
            if (Application.GetStreamProgressForLevel(nextScreen) == 1) {
                ScreenManager.LoadLevel(nextScreen, Mode.MULTIPLAYER, tournament, progress, player, opponent, players, nextScreen, gameVersion);
            }
        }
        if (Time.timeSinceLevelLoad > 3 * 60) {
            noPlayers = true;
        }
        // waiting counts seconds in any state, but it only matters in PENDING. Reconnect resets
        // it, so a stuck connection is retried every 10 s.
        waiting += Time.deltaTime;

        if (state == LoadingState.PENDING && waiting > 10f) {
            Reconnect();
        }

        // Counts time spent waiting for the other side's SetupFight. Past 10 s the match is
        // treated as failed, and nothing here clears the flag again.
        if (state == LoadingState.WAITING_FOR_INFO) {
            waitingForInfoDelta += Time.deltaTime;
        }

        if (waitingForInfoDelta > 10) {
            failedConnection = true;
        }
    }

    /// <summary>
    /// Restarts the Photon connection and counts attempts. From the fourth call on,
    /// failedConnection is set, but the reconnect itself still happens.
    /// </summary>
    private void Reconnect() {
        waiting = 0f;
        PhotonNetwork.Disconnect();
        PhotonNetwork.NetworkStatisticsEnabled = true;
        PhotonNetwork.ConnectUsingSettings(version);
        attempts++;
        if (attempts > 3) {
            failedConnection = true;
        }
    }

    public void OnGUI() {
        GUI.skin = Skin;

        // A 300 by 230 area, scaled by ratio and centered on screen; all layout up to EndArea is
        // placed inside it.
        GUILayout.BeginArea(new Rect(Screen.width/2 - 150*ratio, Screen.height/2 - 100 * ratio, 300 * ratio, 230 * ratio));

        string label = string.Empty;

        if (failedConnection) {
            GUI.color = new Color(0.93f, 1f, 0f, 1f);
            label = lang.GetString("connection_failed");
        } else {
            if (created){
                label = lang.GetString("room_created");
            } else {
                label = lang.GetString("loading");
            }
            // Animated dots: realtimeSinceStartup % 3 lies in [0, 3), truncates to 0–2, then adds
            // 1. So at 4.5 s the value is 1.5, which gives 2 dots.
            for (int i = (int)(Time.realtimeSinceStartup % 3) + 1; i > 0; i--) {
                label += ".";
            }
        }

        GUILayout.Label(label, GUILayout.Width(260 * ratio), GUILayout.Height(67 * ratio));

        GUI.color = new Color(1, 1, 1, 1);

        GUILayout.Space(10 * ratio);

        // Cancel disconnects and reports the canceled game. The reason is "connection" if the
        // match had already failed and "user" otherwise. It then returns to Menu.
        if (GUILayout.Button(lang.GetString("cancel"), GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio))) {
            PhotonNetwork.Disconnect();
            if (failedConnection) {
                InfinarioController.Instance.ReportCanceledOnlineGame("connection");
            } else {
                InfinarioController.Instance.ReportCanceledOnlineGame("user");
            }
            ScreenManager.LoadLevel("Menu", 1);
        }

        GUILayout.Space(10 * ratio);

        if (!failedConnection) {
            // During the first minute a bar fills from left to right over a dimmed full-width bar.
            // At 30 s filledFraction is 0.5, so the bright rectangle is 130*ratio wide. Both rects
            // are relative to the layout area.
            if (Time.timeSinceLevelLoad < 60) {
                GUILayout.Label(lang.GetString("players_notified"), GUILayout.Width(260 * ratio), GUILayout.Height(67 * ratio));
                GUI.color = new Color(0.93f, 1f, 0f, 0.5f);
                GUI.DrawTexture(new Rect(0, 210 * ratio, 260 * ratio, 10 * ratio), rectTexture);
                float filledFraction = Mathf.Min(Time.timeSinceLevelLoad / 60f, 1);
                GUI.color = new Color(0.93f, 1f, 0f, 1f);
                GUI.DrawTexture(new Rect(0, 210 * ratio, 260 * ratio*filledFraction, 10 * ratio), rectTexture);
            } else {
                GUILayout.Label(lang.GetString("screen_turned_on"), GUILayout.Width(260 * ratio), GUILayout.Height(67 * ratio));
            }
        }

        GUILayout.EndArea();

        float posX = Screen.width - 130 * ratio;

        // Bottom-right status box showing the Photon player count sampled in Update, or the
        // offline label when that count is 0.
        GUI.BeginGroup(new Rect(posX, Screen.height - 30*ratio, 280 * ratio, 48 * ratio));
        GUI.Label(new Rect(0, 0, 280 * ratio, 48 * ratio), string.Empty);
        GUILayout.BeginHorizontal();
        GUILayout.Label(string.Empty, GUILayout.Width(25 * ratio));
        if (playersCount > 0) {
            GUILayout.Label(new GUIContent(playersCount + " " + lang.GetString("online")), onlineLabelStyle, GUILayout.Height(30 * ratio), GUILayout.Width(80 * ratio));
        } else {
            GUILayout.Label(new GUIContent(Menu.Instance.Lang.GetString("offline")), offlineLabelStyle, GUILayout.Height(30 * ratio), GUILayout.Width(80 * ratio));
        }
        GUILayout.Label(string.Empty, GUILayout.Width(25 * ratio));
        GUILayout.EndHorizontal();
        GUI.EndGroup();
    }

    public string msg = "msg";

    /// <summary>
    /// Lobby reached: Photon is asked for a room whose custom properties match this tournament and
    /// bracket and whose size matches the tournament. A failed search leads to
    /// OnPhotonRandomJoinFailed. Exceptions here are swallowed and leave the state unchanged.
    /// </summary>
    private void OnJoinedLobby() {
        Debug.Log("lobby joined");
        msg = "lobby";

        try {
            Hashtable roomProperties = new Hashtable() {
                {"tournament", tournament.TournamentId},
                {"level", playerLevel}
            };

            // The tournament's player count is narrowed to a byte, the type Photon uses for room
            // size.
            byte maxPlayersInRoom = (byte) tournament.Players;

            PhotonNetwork.JoinRandomRoom(roomProperties, maxPlayersInRoom);

            newId = Mathf.RoundToInt(UnityEngine.Random.value*100000f + 2);
        } catch {

        }
    }

    /// <summary>
    /// The room creator becomes player 1. Boosts are added to hit and defense, and health is scaled
    /// from a percentage to a 0–1 ratio. It then waits in WAITING_FOR_SECOND_PLAYER for an
    /// opponent.
    /// </summary>
    private void OnCreatedRoom() {
        roomJoined = true;
        PlayerDefinition definition = PreferencesManager.PlayerDefinition;

        player = new GLPlayer(
                    1,
                    definition.hitLvl + definition.boostAttack,
                    definition.defenseLvl + definition.boostDefense,
                    definition.kickLvl,
                    definition.specialLvl,
                    definition.fillClr,
                    definition.outlineClr,
                    definition.specialSkillId,
                    definition.hatEqupId,
                    definition.shortsEqupId,
                    definition.glowesEqupId,
                    definition.bootsEqupId,
                    definition.nick,
                    definition.lvl,
                    overallProgress.gamesWon,
                    overallProgress.gamesLost,
                    definition.health/100f
            );
        players.Add(player.PlayerId, player);
        state = LoadingState.WAITING_FOR_SECOND_PLAYER;
        Debug.Log("Created room");
    }

    /// <summary>
    /// No matching room was found, so a visible, open room is created with the same properties.
    /// Tournament and level are listed for the lobby, so later random joins can be matched against
    /// them.
    /// </summary>
    private void OnPhotonRandomJoinFailed() {
        string[] roomPropsInLobby = new string[] {"tournament", "level"};
        Hashtable roomProperties = new Hashtable() {
            {"tournament", tournament.TournamentId},
            {"level", playerLevel}
        };

        byte maxPlayersInRoom = (byte)tournament.Players;

        RoomOptions roomOptions = new RoomOptions() { isVisible = true, isOpen = true, maxPlayers = maxPlayersInRoom, customRoomProperties = roomProperties, customRoomPropertiesForLobby = roomPropsInLobby };

        PhotonNetwork.CreateRoom(roomName + Guid.NewGuid().ToString("N"), roomOptions, TypedLobby.Default);

        newId = 1;
        created = true;

        Debug.Log("Random failed");
    }

    /// <summary>
    /// Runs for both creator and joiner. The creator already has its player, so only a joiner gets
    /// past the check, and it becomes player 2.
    /// </summary>
    private void OnJoinedRoom() {
        Debug.Log("Room joined");
        if (player != null) return;
        if (state != LoadingState.WAITING_FOR_SECOND_PLAYER) {
            roomJoined = true;
            PlayerDefinition definition = PreferencesManager.PlayerDefinition;
            player = new GLPlayer(
                    2,
                    definition.hitLvl + definition.boostAttack,
                    definition.defenseLvl + definition.boostDefense,
                    definition.kickLvl,
                    definition.specialLvl,
                    definition.fillClr,
                    definition.outlineClr,
                    definition.specialSkillId,
                    definition.hatEqupId,
                    definition.shortsEqupId,
                    definition.glowesEqupId,
                    definition.bootsEqupId,
                    definition.nick,
                    definition.lvl,
                    overallProgress.gamesWon,
                    overallProgress.gamesLost,
                    definition.health/100f
            );
            players.Add(player.PlayerId, player);
            state = LoadingState.WAITING_FOR_SECOND_PLAYER;

            // The joiner sends its fighter to the host at once, five times over. The colors travel
            // as Vector3 and are rebuilt from x, y and z on arrival.
            state = LoadingState.WAITING_FOR_INFO;
            Vector3 fillClr = new Vector3(player.ColorFill.r, player.ColorFill.g, player.ColorFill.b);
            Vector3 outlineClr = new Vector3(player.ColorOutline.r, player.ColorOutline.g, player.ColorOutline.b);
            for (int i = 0; i < 5; i++) {
                photonView.RPC("SetupFight", PhotonTargets.Others, nextScreen, player.PlayerId, player.HitLvl, player.DefenseLvl, player.SpeedLvl, player.SpecialLvl, fillClr, outlineClr, player.SpecialSkillId, player.hatId, player.shortsId, player.glovesId, player.bootsId, player.Name, player.Level, overallProgress.gamesWon, overallProgress.gamesLost, 23, player.LifeRatioRemaining, 0, 0, 0);
            }

            // Closing the room keeps later random joins out of this match.
            PhotonNetwork.room.open = false;
        }
    }

    /// <summary>
    /// Host side: when the second client arrives, player 1's fighter is sent and the room is
    /// closed. A joiner's id is 2, so this does nothing there.
    /// </summary>
    private void OnPhotonPlayerConnected() {
        if (state == LoadingState.WAITING_FOR_SECOND_PLAYER) {
            if (player.PlayerId == 1) {
                state = LoadingState.WAITING_FOR_INFO;

                Vector3 fillClr = new Vector3(player.ColorFill.r, player.ColorFill.g, player.ColorFill.b);
                Vector3 outlineClr = new Vector3(player.ColorOutline.r, player.ColorOutline.g, player.ColorOutline.b);
                for (int i = 0; i < 5; i++) {
                    photonView.RPC("SetupFight", PhotonTargets.Others, nextScreen, player.PlayerId, player.HitLvl, player.DefenseLvl, player.SpeedLvl, player.SpecialLvl, fillClr, outlineClr, player.SpecialSkillId, player.hatId, player.shortsId, player.glovesId, player.bootsId, player.Name, player.Level, overallProgress.gamesWon, overallProgress.gamesLost, 23, player.LifeRatioRemaining, 0, 0, 0);
                }

                PhotonNetwork.room.open = false;
            }
        }
    }

    /// <summary>
    /// Losing the other player fails the match and leaves Photon.
    /// </summary>
    private void OnPhotonPlayerDisconnected() {
        failedConnection = true;
        PhotonNetwork.Disconnect();
    }

    void OnFailedToConnectToPhoton() {
        failedConnection = true;
    }

    void OnConnectionFail() {
        failedConnection = true;
    }

    /// <summary>
    /// Receives the other fighter. It returns early once the roster is full. Dictionary.Add throws
    /// on a repeated id and the catch ignores it, so repeated sends add nothing. When the count
    /// reaches tournament.Players (2 for a one-on-one), the state turns LOADING.
    /// </summary>
    [PunRPC]
    private void SetupFight(string level, int playerId, int hitLvl, int defenseLvl, int speedLvl, int specialLvl, Vector3 fillClr, Vector3 outlineClr, int specialSkillId, int hatEqupId, int shortsEqupId, int glovesEqupId, int bootsEqupId, string name, int lvl, int wons, int looses, int gameVersion, float health, int arg1, int arg2, int arg3) {
        this.gameVersion = gameVersion;
        if (players.Count == tournament.Players) return;
        try {
            opponent = new GLPlayer(playerId, hitLvl, defenseLvl, speedLvl, specialLvl, new Color(fillClr.x, fillClr.y, fillClr.z), new Color(outlineClr.x, outlineClr.y, outlineClr.z), specialSkillId, hatEqupId, shortsEqupId, glovesEqupId, bootsEqupId, name, lvl, wons, looses, health
                );
            players.Add(opponent.PlayerId, opponent);
        } catch {
        }

        if (players.Count == tournament.Players) {
            state = LoadingState.LOADING;
        }
    }

    [PunRPC]
    public void RPCReady() {
    }

    public enum LoadingState {
        PENDING,
        WAITING_FOR_SECOND_PLAYER,
        WAITING_FOR_INFO,
        LOADING
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {

    }
    /// <summary>
    /// Pausing the app abandons matchmaking and goes back to Menu.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
            PhotonNetwork.Disconnect();
            ScreenManager.LoadLevel("Menu");
        }
    }
}
