/*
 * Runs a two-player match over Unity's legacy Network and MasterServer. While neither client nor
 * server, OnGUI offers buttons to start a server, refresh hosts, or join a listed host.
 * StartServer opens one connection on port 25000, using NAT when no public address exists, and
 * registers under typeName. RefreshHostList requests hosts, and OnMasterServerEvent stores them.
 * The server spawns its ragdoll at x 0 once initialized, and a client spawns its ragdoll at x 4
 * once connected.
 */
using UnityEngine;

public class NetworkUnityManager : MonoBehaviour {

    const string typeName = "StreetFightingName";
    const string gameName = "StreetFighting";

    private HostData [] hostList;
    
    void StartServer() {

        Network.InitializeServer(1, 25000, !Network.HavePublicAddress());

        MasterServer.RegisterHost(typeName, gameName);

    }

    void OnServerInitialized() {
        string prefabName = "Prefabs/RagdollNetwork";
        
        Network.Instantiate(Resources.Load(prefabName, typeof(GameObject)),
                                                       new Vector3(0, 0, 9), Quaternion.identity, 0);
    }

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    void RefreshHostList() {
        MasterServer.RequestHostList(typeName);
    }

    void OnMasterServerEvent(MasterServerEvent msEvent)
    {
        if(msEvent == MasterServerEvent.HostListReceived) {
            hostList = MasterServer.PollHostList();
        }
    }


    void JoinServer(HostData hostData) {

        Network.Connect(hostData);

    }

    void OnConnectedToServer() {

        string prefabName = "Prefabs/RagdollNetwork";
        
        Network.Instantiate(Resources.Load(prefabName, typeof(GameObject)),
                                                            new Vector3(4, 0, 9), Quaternion.identity, 0);

    }

    void OnGUI() {

        if(!Network.isClient && !Network.isServer) {

            if(GUI.Button(new Rect(10, 10, 100, 50), "Start Server")) {
                StartServer();
            }

            if(GUI.Button(new Rect(10, 110, 100, 50), "Refresh Hosts")) {
                RefreshHostList();
            }

            if(hostList != null) {

                for ( int i = 0; i < hostList.Length; i++) {

                    // Host buttons stack 110 pixels apart from y = 220, so host 0 sits at 220 and
                    // host 1 at 330.
                    if(GUI.Button(new Rect(10, 220 + (110 * i), 100, 50), hostList[i].gameName)) {
                        JoinServer(hostList[i]);
                    }

                }

            }

        }

    }
}
