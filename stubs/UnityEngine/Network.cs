// Stand-in for Unity's legacy networking (UnityEngine.Network, MasterServer): no master server or peer is
// reachable here, so a host list is always empty and a connection fails.
using System;

namespace UnityEngine {
	public enum MasterServerEvent { HostListReceived }
	public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15 }

	public class HostData {
		public string gameName = "";
	}

	public static class Network {
		public static bool isServer { get; private set; }
		public static bool isClient { get { return false; } }
		public static bool HavePublicAddress() { return false; }
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) {
			isServer = true;
			Debug.Log("Network: server started on port " + listenPort);
			return NetworkConnectionError.NoError;
		}
		public static NetworkConnectionError Connect(HostData host) {
			Debug.Log("Network: " + host.gameName + " cannot be reached");
			return NetworkConnectionError.ConnectionFailed;
		}
		/// <summary>
		/// The group is ignored and only a local copy is made, while Unity's Network.Instantiate
		/// also creates the object on connected peers.
		/// </summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) {
			return Object.Instantiate(prefab, position, rotation);
		}
	}

	public static class MasterServer {
		public static void RegisterHost(string gameTypeName, string gameName) { Debug.Log("MasterServer: no master server to register " + gameName); }
		public static void RequestHostList(string gameTypeName) { Debug.Log("MasterServer: no master server to ask for " + gameTypeName + " hosts"); }
		public static HostData[] PollHostList() { return new HostData[0]; }
	}
}
