// Stand-in for Photon PUN classic: PhotonNetwork talking to a game server kept in process, with this one client
// and no other player ever in reach. The server's answers arrive on the next frame as PUN's callbacks, sent by
// name to every script.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ClientState {
	PeerCreated,
	ConnectingToMasterserver,
	JoinedLobby,
	Joined,
	Disconnected
}

public class NetworkingPeer {
	internal NetworkingPeer() {
	}

	/// <summary>The client's clock, in milliseconds, when the server was last heard from.</summary>
	public int TimestampOfLastSocketReceive { get; internal set; }
}

public static class PhotonNetwork {
	private const short NoRandomMatchFound = 32760;
	private const short GameDoesNotExist = 32758;

	private static readonly NetworkingPeer peer = new NetworkingPeer();
	private static readonly PhotonPlayer localPlayer = new PhotonPlayer();
	private static readonly List<KeyValuePair<int, Action>> answers = new List<KeyValuePair<int, Action>>();
	private static ClientState state = ClientState.PeerCreated;
	private static Room currentRoom;
	private static int lastViewID = 1000;
	private static PhotonHandler handler;

	public static NetworkingPeer networkingPeer { get { return peer; } }
	public static PhotonPlayer player { get { return localPlayer; } }
	public static ClientState connectionStateDetailed { get { return state; } }
	public static bool NetworkStatisticsEnabled { get; set; }
	public static Room room { get { return currentRoom; } }
	public static bool inRoom { get { return currentRoom != null; } }
	public static PhotonPlayer[] playerList { get { return currentRoom == null ? new PhotonPlayer[0] : new PhotonPlayer[] { localPlayer }; } }
	/// <summary>The server counts its connected clients: this one.</summary>
	public static int countOfPlayers { get { return Connected ? 1 : 0; } }
	public static int countOfRooms { get { return currentRoom == null ? 0 : 1; } }
	/// <summary>The in-process server's clock: milliseconds since the start.</summary>
	public static int ServerTimestamp { get { return Clock; } }

	private static int Clock { get { return (int)(Time.realtimeSinceStartup * 1000f); } }
	private static bool Connected { get { return state == ClientState.JoinedLobby || state == ClientState.Joined; } }

	public static bool ConnectUsingSettings(string gameVersion) {
		if (state != ClientState.PeerCreated && state != ClientState.Disconnected) {
			Debug.LogWarning("ConnectUsingSettings() failed: can only connect while disconnected, the state is " + state);
			return false;
		}
		state = ClientState.ConnectingToMasterserver;
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Answer(() => {
				state = ClientState.Disconnected;
				Send("OnFailedToConnectToPhoton");
			});
			return true;
		}
		Answer(() => {
			state = ClientState.JoinedLobby;
			Send("OnJoinedLobby");
		});
		return true;
	}

	public static void Disconnect() {
		if (state == ClientState.PeerCreated || state == ClientState.Disconnected) return;
		// The answers still on their way belong to the dropped connection.
		answers.Clear();
		state = ClientState.Disconnected;
		currentRoom = null;
		localPlayer.ID = -1;
	}

	/// <summary>The server holds no room of another player, so nothing matches.</summary>
	public static bool JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers) {
		if (!InLobby("JoinRandomRoom")) return false;
		Answer(() => Send("OnPhotonRandomJoinFailed", new object[] { NoRandomMatchFound, "No match found" }));
		return true;
	}

	/// <summary>No room of another player exists, so any room asked for is unknown.</summary>
	public static bool JoinRoom(string roomName) {
		if (!InLobby("JoinRoom")) return false;
		Answer(() => Send("OnPhotonJoinRoomFailed", new object[] { GameDoesNotExist, "Game does not exist" }));
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) {
		if (!InLobby("CreateRoom")) return false;
		Room created = new Room(roomOptions ?? new RoomOptions());
		Answer(() => {
			currentRoom = created;
			state = ClientState.Joined;
			localPlayer.ID = 1;
			Send("OnCreatedRoom");
			Send("OnJoinedRoom");
		});
		return true;
	}

	/// <summary>Client and server share the process: the round trip takes no time.</summary>
	public static int GetPing() {
		return 0;
	}

	/// <summary>The lobby lists the rooms of other players: none is in reach.</summary>
	public static RoomInfo[] GetRoomList() {
		return new RoomInfo[0];
	}

	public static void FetchServerTimestamp() {
		if (Connected) peer.TimestampOfLastSocketReceive = Clock;
	}

	/// <summary>Instantiates the Resources prefab with a new view id and the data, which its scripts read in Awake.</summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data = null) {
		GameObject prefab = Resources.Load<GameObject>(prefabName);
		int id = ++lastViewID;
		PhotonView prefabView = prefab.GetComponent<PhotonView>();
		if (prefabView != null) {
			prefabView.viewID = id;
			prefabView.instantiationData = data;
		}
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		if (prefabView != null) {
			prefabView.viewID = 0;
			prefabView.instantiationData = null;
		}
		PhotonView view = go.GetComponent<PhotonView>();
		if (view == null) view = go.AddComponent<PhotonView>();
		view.viewID = id;
		view.instantiationData = data;
		return go;
	}

	public static void Destroy(GameObject targetGo) {
		if (targetGo == null) {
			Debug.LogError("Destroy(targetGo) failed: targetGo is null");
			return;
		}
		UnityEngine.Object.Destroy(targetGo);
	}

	private static bool InLobby(string operation) {
		if (state == ClientState.JoinedLobby) return true;
		Debug.LogError(operation + "() failed: the client is not in the lobby, the state is " + state);
		return false;
	}

	/// <summary>Queues the server's answer for the next frame.</summary>
	private static void Answer(Action answer) {
		if (handler == null) {
			GameObject go = new GameObject("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad(go);
			handler = go.AddComponent<PhotonHandler>();
		}
		answers.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
	}

	private static void Send(string callback) {
		Engine.SendToAll(callback);
	}

	/// <summary>A failure callback takes one parameter: the error code and message.</summary>
	private static void Send(string callback, object[] codeAndMsg) {
		Engine.SendToAll(callback, new object[] { codeAndMsg });
	}

	/// <summary>Each frame: delivers the answers queued in an earlier frame; while connected, the server is heard.</summary>
	internal static void Service() {
		int frame = Time.frameCount;
		for (int i = 0; i < answers.Count; ) {
			if (answers[i].Key == frame) {
				i++;
				continue;
			}
			Action answer = answers[i].Value;
			answers.RemoveAt(i);
			answer();
		}
		if (Connected) peer.TimestampOfLastSocketReceive = Clock;
	}
}

/// <summary>PUN's hidden object: its Update runs the network service.</summary>
internal class PhotonHandler : MonoBehaviour {
	private void Update() {
		PhotonNetwork.Service();
	}
}
