/*
 * Polls the Photon lobby each frame and draws a bottom-right status bar showing how many players
 * are online and whether any open room matches the local player's bracket. Start reconnects to
 * Photon, scales the label fonts and computes that bracket once. Update then rebuilds the waiting
 * flag and a comma-separated list of tournament names from the room list, and OnGUI reads those
 * fields to size and draw the bar. A chime plays when the waiting flag turns on, and the
 * connection follows the application's pause state.
 */
using UnityEngine;

public class RoomsChecker : MonoBehaviour
{
    /// <summary>
    /// Values of a room's "tournament" custom property; each maps to a localized name key,
    /// tournament1 through tournament5, in Update.
    /// </summary>
    private const int TOURNAMENT_GLOBAL = 1;
    private const int TOURNAMENT_KNIVES_MADNESS = 2;
    private const int TOURNAMENT_PISTOLS_FROST = 3;
    private const int TOURNAMENT_SMASH = 4;
    private const int TOURNAMENT_BLOODISLAND = 5;

    protected Texture2D i_online;

    public GUIStyle onlineCountStyle;
    public GUIStyle onlineLabelStyle;
    public GUIStyle offlineLabelStyle;
    public GUIStyle onlineGroupStyle;

    /// <summary>
    /// Copies of the latest player count and ping, refreshed each Update so other code can read
    /// them without a reference to this component.
    /// </summary>
    public static int statPlayersCount;
    public static int statPing;

    /// <summary>
    /// Bracket compared with each room's "level" property: 0 by default, 1 or 2 as set in Start.
    /// </summary>
    private int playerLevel;
    private float ratio;
    private int lastRoomCount;
    private SoundsScript soundScript;
    private bool someoneWaiting;
    private bool lastSomeoneWaiting;
    private int ping;
    private string levelsWaiting;
    private int levelsWaitingCount;
    private int playersCount;

    // Use this for initialization
    private void Start()
    {
        ratio = ScreenHelper.GetScreenRatio();

        i_online = (Texture2D) Resources.Load("Icons/i_online", typeof (Texture2D));

        // Drops any existing connection before connecting again with the project's Photon
        // settings.
        PhotonNetwork.Disconnect();

        PhotonNetwork.ConnectUsingSettings("1.2");

        PhotonNetwork.NetworkStatisticsEnabled = true;

        soundScript = GameObject.Find("SoundsGameplay").GetComponent<SoundsScript>();

        // Sizes scale with screen ratio; for example, a ratio of 1.5 gives 18, 24 and 24.
        onlineCountStyle.fontSize = Mathf.RoundToInt(12*ratio);
        onlineLabelStyle.fontSize = Mathf.RoundToInt(16*ratio);
        offlineLabelStyle.fontSize = Mathf.RoundToInt(16*ratio);

        if (Menu.Instance.Lang.Language == "Russian")
        {
            onlineCountStyle.font = Menu.Instance.plainFont;
            onlineLabelStyle.font = Menu.Instance.plainFont;
            offlineLabelStyle.font = Menu.Instance.plainFont;
        }

        // The second test overrides the first: hitLvl 60 plus defenseLvl 50 makes 110, giving 2
        // even when lvl is below MinLevel; a player under MinLevel who fails the second test stays
        // at 0.
        if (PreferencesManager.PlayerDefinition.lvl >= PreferencesManager.Conf.MinLevel)
            playerLevel = 1;
        if (PreferencesManager.PlayerDefinition.hitLvl + PreferencesManager.PlayerDefinition.defenseLvl > 100)
            playerLevel = 2;
    }

    // Update is called once per frame
    private void Update()
    {
        int numRooms = PhotonNetwork.countOfRooms;
        if ((numRooms >= 1) && (numRooms != lastRoomCount))
        {
            lastRoomCount = numRooms;
        }
        if (numRooms == 0)
        {
            lastRoomCount = 0;
        }

        RoomInfo[] myRoomList = PhotonNetwork.GetRoomList();

        playersCount = PhotonNetwork.countOfPlayers;
        ping = PhotonNetwork.GetPing();

        RoomsChecker.statPlayersCount = playersCount;
        RoomsChecker.statPing = ping;

        levelsWaiting = string.Empty;
        levelsWaitingCount = 0;
        someoneWaiting = false;
        for (int i = 0; i < myRoomList.Length; i++)
        {
            // Every listed room must carry an int "level" property, since this cast is unchecked;
            // a room counts as waiting only if it is open and its level equals playerLevel.
            int level = (int) myRoomList[i].customProperties["level"];
            if (myRoomList[i].open && level == playerLevel)
            {
                someoneWaiting = true;
            }

            object tournamentRoom;
            myRoomList[i].customProperties.TryGetValue("tournament", out tournamentRoom);

            // A missing or non-int tournament property reads as 0, which matches no tournament and
            // adds nothing to the list.
            int tournamentId = tournamentRoom is int ? (int) tournamentRoom : 0;
            if ((tournamentId == TOURNAMENT_GLOBAL) && myRoomList[i].open && level == playerLevel)
            {
                // Names are joined with ", " and repeat for duplicate ids; rooms with ids 1 and 3
                // give both names and a count of 2, which also widens the bar in OnGUI.
                if (levelsWaitingCount > 0)
                    levelsWaiting += ", ";
                levelsWaiting += Menu.Instance.Lang.GetString("tournament1");
                levelsWaitingCount++;
            }
            else
            {
                if ((tournamentId == TOURNAMENT_KNIVES_MADNESS) && myRoomList[i].open && level == playerLevel)
                {
                    if (levelsWaitingCount > 0)
                        levelsWaiting += ", ";
                    levelsWaiting += Menu.Instance.Lang.GetString("tournament2");
                    levelsWaitingCount++;
                }
                else if ((tournamentId == TOURNAMENT_PISTOLS_FROST) && myRoomList[i].open && level == playerLevel)
                {
                    if (levelsWaitingCount > 0)
                        levelsWaiting += ", ";
                    levelsWaiting += Menu.Instance.Lang.GetString("tournament3");
                    levelsWaitingCount++;
                }
                else if ((tournamentId == TOURNAMENT_SMASH) && myRoomList[i].open && level == playerLevel)
                {
                    if (levelsWaitingCount > 0)
                        levelsWaiting += ", ";
                    levelsWaiting += Menu.Instance.Lang.GetString("tournament4");
                    levelsWaitingCount++;
                }
                else if ((tournamentId == TOURNAMENT_BLOODISLAND) && myRoomList[i].open && level == playerLevel)
                {
                    if (levelsWaitingCount > 0)
                        levelsWaiting += ", ";
                    levelsWaiting += Menu.Instance.Lang.GetString("tournament5");
                    levelsWaitingCount++;
                }
            }
        }

        // Plays the chime only on the frame the flag turns from false to true, not while it stays
        // true.
        if (someoneWaiting && (someoneWaiting != lastSomeoneWaiting))
        {
            soundScript.PlayPowerUpGreenSound();
        }
        lastSomeoneWaiting = someoneWaiting;
    }

    public void OnGUI()
    {
        // Shifts left 100 units per listed tournament; with ratio 1, screen width 1920 and two
        // names, x is 1420 and the group is 520 wide. With nobody waiting, x is the width minus
        // 130 whatever the count.
        float xGroup = Screen.width - 300*ratio - (levelsWaitingCount*100)*ratio;
        if (someoneWaiting == false)
        {
            xGroup = Screen.width - 130*ratio;
        }
        GUI.BeginGroup(new Rect(xGroup, Screen.height - 30*ratio, 320*ratio + (levelsWaitingCount*100)*ratio,
            48*ratio));
        GUI.Label(new Rect(0, 0, 320*ratio + (levelsWaitingCount*100)*ratio, 48*ratio), string.Empty, onlineGroupStyle);
        GUILayout.BeginHorizontal();
        GUILayout.Label(string.Empty, GUILayout.Width(25*ratio));
        if (someoneWaiting)
        {
            // Alpha pulses between 0.3 and 1; the color is reset to opaque white afterwards so the
            // online label is drawn unfaded.
            GUI.color = new Color(1, 1, 1, (Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup*2))*0.7f) + 0.3f);
            GUILayout.Label(new GUIContent(Menu.Instance.Lang.GetString("someone_waiting") + "  (" + levelsWaiting + ")"),
                onlineCountStyle,
                GUILayout.Height(30*ratio), GUILayout.Width(160*ratio + (levelsWaitingCount*100)*ratio));
            GUILayout.Label(string.Empty, GUILayout.Width(10*ratio));
            GUI.color = new Color(1, 1, 1, 1);
        }
        // Zero players shows the localized offline text instead of a count.
        if (playersCount > 0)
        {
            GUILayout.Label(new GUIContent(playersCount + " " + Menu.Instance.Lang.GetString("online")),
                onlineLabelStyle,
                GUILayout.Height(30*ratio), GUILayout.Width(80*ratio));
        }
        else GUILayout.Label(new GUIContent(Menu.Instance.Lang.GetString("offline")), offlineLabelStyle,
            GUILayout.Height(30*ratio),
            GUILayout.Width(80*ratio));
        GUILayout.Label(string.Empty, GUILayout.Width(25*ratio));

        GUILayout.EndHorizontal();
        GUI.EndGroup();
    }

    /// <summary>
    /// Disconnects while paused and reconnects on resume with the same settings and statistics flag
    /// as Start.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PhotonNetwork.Disconnect();
        }
        else
        {
            PhotonNetwork.ConnectUsingSettings("1.2");
            PhotonNetwork.NetworkStatisticsEnabled = true;
        }
    }

    public int PlayersCount
    {
        get
        {
            return playersCount;
        }
    }
}
