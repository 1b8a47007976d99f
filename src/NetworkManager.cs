using UnityEngine;


#if UNITY_ANDROID

using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

public class NetworkManager : RealTimeMultiplayerListener {
    private static NetworkManager instance = null;

    private GameObject localPlayer;
    private GameObject senderPlayer;

    ArrayList localRigidBodies = new ArrayList();
    ArrayList senderRigidBodies = new ArrayList();

    Dictionary<string, ArrayList> remoteRigidBodies = new Dictionary<string, ArrayList>();

    private byte[] networkMsg = new byte[61];

    public static NetworkManager Instance {
        get {
            return instance;
        }
    }

    public static void CreateQuickGame() {
        instance = new NetworkManager();

        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(1, 1, 0, instance);
    }

    public void OnRoomSetupProgress(float progress) {
    }

    public void OnParticipantLeft(Participant participant) {
    }

    public void SendPosition() {

        if(localPlayer != null) {

            networkMsg[0] = (byte)'P';

            int msgIx = 0;

            float xw = 0f;

            foreach(Rigidbody2D rigidbody in localRigidBodies) {
                
                networkMsg[++msgIx] = (byte) (rigidbody.position.x + 101);

                xw = rigidbody.position.x + 100;

                networkMsg[++msgIx] = (byte) ((xw - (int)(rigidbody.position.x + 100)) * 100);
                
                networkMsg[++msgIx] = (byte) (rigidbody.position.y + 101);
                networkMsg[++msgIx] = (byte) ((rigidbody.position.y + 100 - (int)(rigidbody.position.y + 100)) * 100);
                
                xw = (int)rigidbody.rotation % 360;

                if(xw < 0) xw += 360;
                
                xw = xw * Mathf.Deg2Rad;
                
                networkMsg[++msgIx] = (byte) (xw + 100);
                networkMsg[++msgIx] = (byte) (Mathf.Abs(xw - (int)xw) * 100);

            }

            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, networkMsg);
        }
    }

    public void OnRoomConnected (bool success) {
        if (!success)
            return;

        Participant self = PlayGamesPlatform.Instance.RealTime.GetSelf ();

        List<Participant> participants = PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();

        int distance = 0;
        
        GameObject foregroundWorld = GameObject.Find("2 - Foreground");

        foreach (Participant participant in participants)
        {

            string prefabName = "Prefabs/";

            if (self.ParticipantId == participant.ParticipantId)
                prefabName += "Ragdoll";
            else
                prefabName += "RagdollReflection";
            
            GameObject player = (GameObject)GameObject.Instantiate(Resources.Load(prefabName, typeof(GameObject)),
                            new Vector3(distance * 2, 0, foregroundWorld.transform.position.z), Quaternion.identity);

            player.transform.parent = foregroundWorld.transform;

            distance++;
                
            if (self.ParticipantId == participant.ParticipantId) {
                localPlayer = player;
                localRigidBodies = new ArrayList(player.GetComponentsInChildren<Rigidbody2D>());
            }


            remoteRigidBodies.Add(participant.ParticipantId, new ArrayList(player.GetComponentsInChildren<Rigidbody2D>()));

        }

    }

    public void OnLeftRoom() {

    }

    public void OnPeersConnected (string[] peers)
    {
    }

    public void OnPeersDisconnected (string[] peers)
    {
    }


    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data) {

        if(data[0] == (byte) 'P') {

            Debug.Log("is P");

            ArrayList senderRigidBodies = null;

            if(remoteRigidBodies.ContainsKey(senderId)) {
                remoteRigidBodies.TryGetValue(senderId, out senderRigidBodies);

                Debug.Log("Contains sender ID");

            } else {
                Debug.Log("Does not contain ID");                
            }

            if(senderRigidBodies != null) {

                Debug.Log("sender rigid body ON");

                Debug.Log("sender ID: "+senderId);
                Debug.Log("sender parts count: "+senderRigidBodies.Count);
                
                int msgIx = 0;
                
                foreach(Rigidbody2D rigidbody in senderRigidBodies) {
                    
                    Vector3 position = rigidbody.transform.position;
                    
                    position.x = (data[++msgIx] - 100) + (data[++msgIx] - 100)/100f;
                    position.y = (data[++msgIx] - 100) + (data[++msgIx] - 100)/100f;
                    
                    position.z = 9;
                    
                    rigidbody.transform.position = position;
                    
                    Vector3 eulerAngles = rigidbody.transform.rotation.eulerAngles;
                    eulerAngles.z = Mathf.Rad2Deg * (data[++msgIx] - 100 + data[++msgIx] / 100f);

                    rigidbody.transform.rotation = Quaternion.Euler(eulerAngles);

                } 

            } else {
                
                Debug.Log("sender rigid body OFF");
            }

        } else {
            Debug.Log("not P");
        }

    }
}
#endif
