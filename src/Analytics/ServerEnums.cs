/*
 * Declares shared value types with no state or logic of their own: enums for connection,
 * authentication, joining, lobbies, matchmaking, ownership, logging, receivers and view
 * synchronization, byte constants for encryption parameters, string identifiers for achievements
 * and leaderboards, and two interfaces. One interface serializes a view through a PhotonStream,
 * and the other creates and destroys GameObjects by prefab id.
 */
using UnityEngine;

/// <summary>
/// Members have implicit values 0, 1 and 2 in declaration order, so reordering or inserting members
/// changes the number any stored or cast value maps to.
/// </summary>
public enum AuthModeOption
{
    Auth,
    AuthOnce,
    AuthOnceWss,
}
public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication,
}
/// <summary>
/// The underlying type is byte, and None takes byte.MaxValue (255), which keeps it clear of the
/// small sequential values used by the other members.
/// </summary>
public enum CustomAuthenticationType : byte
{
    Custom = 0,
    Steam = 1,
    Facebook = 2,
    None = byte.MaxValue,
}


/// <summary>
/// The values are explicit and non-contiguous (0 and 10), so casting any other integer yields an
/// unnamed value, and a new member must avoid both numbers.
/// </summary>
public enum EncryptionMode
{
    PayloadEncryption = 0,
    DatagramEncryption = 10,
}
/// <summary>
/// These are const bytes, so their values are copied into callers at compile time, and callers must
/// be rebuilt if a value changes.
/// </summary>
public static class EncryptionDataParameters
{
    public const byte Mode = 0;
    public const byte Secret1 = 1;
    public const byte Secret2 = 2;
}
/// <summary>
/// Each constant's value is its name in upper case with an ID infix, and only the string value is
/// visible to code that receives it, so renaming a constant is harmless but editing a value is not.
/// </summary>
public static class GooglePlayGamesConstants
{
    public const string achievement_win_10_online_matches = "ACHIEVEMENT_ID_WIN_10_ONLINE_MATCHES";
    public const string leaderboard_district_ix_belts_won = "LEADERBOARD_ID_DISTRICT_IX_BELTS_WON";
    public const string achievement_win_10_belts_in_tournaments = "ACHIEVEMENT_ID_WIN_10_BELTS_IN_TOURNAMENTS";
    public const string leaderboard_total_winnings = "LEADERBOARD_ID_TOTAL_WINNINGS";
    public const string achievement_accomplish_a_tournament = "ACHIEVEMENT_ID_ACCOMPLISH_A_TOURNAMENT";
    public const string achievement_play_100_online_matches = "ACHIEVEMENT_ID_PLAY_100_ONLINE_MATCHES";
    public const string leaderboard_dockyard_medals_won = "LEADERBOARD_ID_DOCKYARD_MEDALS_WON";
    public const string achievement_win_an_online_match = "ACHIEVEMENT_ID_WIN_AN_ONLINE_MATCH";
    public const string leaderboard_socialist_house_belts_won = "LEADERBOARD_ID_SOCIALIST_HOUSE_BELTS_WON";
    public const string leaderboard_success_rate = "LEADERBOARD_ID_SUCCESS_RATE";
    public const string achievement_win_a_medal_in_a_tournament = "ACHIEVEMENT_ID_WIN_A_MEDAL_IN_A_TOURNAMENT";
    public const string achievement_win_3_online_matches_in_a_row = "ACHIEVEMENT_ID_WIN_3_ONLINE_MATCHES_IN_A_ROW";
    public const string achievement_win_a_belt_in_a_tournament = "ACHIEVEMENT_ID_WIN_A_BELT_IN_A_TOURNAMENT";
    public const string leaderboard_dockyard_belts_won = "LEADERBOARD_ID_DOCKYARD_BELTS_WON";
    public const string leaderboard_socialist_house_medals_won = "LEADERBOARD_ID_SOCIALIST_HOUSE_MEDALS_WON";
    public const string achievement_win_10_medals_in_tournaments = "ACHIEVEMENT_ID_WIN_10_MEDALS_IN_TOURNAMENTS";
    public const string achievement_win_10_online_matches_in_a_row = "ACHIEVEMENT_ID_WIN_10_ONLINE_MATCHES_IN_A_ROW";
    public const string leaderboard_district_ix_medals_won = "LEADERBOARD_ID_DISTRICT_IX_MEDALS_WON";
    public const string leaderboard_total_winnings_in_row = "LEADERBOARD_ID_TOTAL_WINNINGS_IN_ROW";
    public const string achievement_reach_level_5_of_your_fighter = "ACHIEVEMENT_ID_REACH_LEVEL_5_OF_YOUR_FIGHTER";
    public const string achievement_reach_level_10_of_your_fighter = "ACHIEVEMENT_ID_REACH_LEVEL_10_OF_YOUR_FIGHTER";
    public const string achievement_win_100_online_matches = "ACHIEVEMENT_ID_WIN_100_ONLINE_MATCHES";
    public const string leaderboard_fighter_level = "LEADERBOARD_ID_FIGHTER_LEVEL";
}
/// <summary>
/// An implementer writes when the stream is writing and otherwise reads the same values in the same
/// order and types, as PhotonSynchrinizePosition does with position then rotation.
/// </summary>
public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
/// <summary>
/// Instantiate receives a prefab id plus a pose, and Destroy receives the instance to release, so
/// an implementation decides whether objects are created fresh or reused.
/// </summary>
public interface IPunPrefabPool
{
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
    void Destroy(GameObject gameObject);
}


public enum JoinMode : byte
{
    Default = 0,
    CreateIfNotExists = 1,
    JoinOrRejoin = 2,
    RejoinOnly = 3,
}
/// <summary>
/// No access modifier is given, so this enum is internal and cannot appear in public signatures.
/// </summary>
enum JoinType
{
    CreateRoom,
    JoinRoom,
    JoinRandomRoom,
    JoinOrCreateRoom,
}

/// <summary>
/// Value 1 is skipped, so a cast from 1 produces an unnamed LobbyType.
/// </summary>
public enum LobbyType : byte
{
    Default = 0,
    SqlLobby = 2,
    AsyncRandomLobby = 3,
}

public enum MatchmakingMode : byte
{
    FillRoom = 0,
    SerialMatching = 1,
    RandomMatching = 2,
}

public enum OnSerializeRigidBody
{
    OnlyVelocity = 0,
    OnlyAngularVelocity = 1,
    All = 2,
}
public enum OnSerializeTransform
{
    OnlyPosition = 0,
    OnlyRotation = 1,
    OnlyScale = 2,
    PositionAndRotation = 3,
    All = 4,
}

/// <summary>
/// Fixed is 0, so an uninitialized OwnershipOption field reads as Fixed.
/// </summary>
public enum OwnershipOption
{
    Fixed = 0,
    Takeover = 1,
    Request = 2,
}

public enum PhotonLogLevel
{
    ErrorsOnly = 0,
    Informational = 1,
    Full = 2,
}


/// <summary>
/// This is a flags enum: GameAndActor is 1 | 2 = 3, so test membership with a bitwise AND rather
/// than equality.
/// </summary>
[System.FlagsAttribute]
public enum PropertyTypeFlag : byte
{
    None = 0,
    Game = 1,
    Actor = 2,
    GameAndActor = Game | Actor,
}

public enum ReceiverGroup : byte
{
    Others = 0,
    All = 1,
    MasterClient = 2,
}


namespace Analytics
{
    /// <summary>
    /// Failed is 0, so a default EventRecordStatus reads as Failed, and only Recorded names a
    /// successful record.
    /// </summary>
    public enum EventRecordStatus
    {
        Failed = 0,
        Recorded = 1,
        UniqueCountExceeded = 2,
        ParamsCountExceeded = 3,
        LogCountExceeded = 4,
        LoggingDelayed = 5,
    }
}
public enum ServerConnection
{
    MasterServer,
    GameServer,
    NameServer,
}

public enum ViewSynchronization
{
    Off = 0,
    ReliableDeltaCompressed = 1,
    Unreliable = 2,
    UnreliableOnChange = 3,
}
