using UnityEngine;

public class NetworkPhotonManager : MonoBehaviour {

    /// <summary>
    /// Room name and room list are declared here, but no method shown uses them.
    /// </summary>
    const string roomName = "StreetFightingRoom";
    RoomInfo[] roomsList;
    

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }


}
