/*
 * Draws a label with the Photon server timestamp minus the local tick count, and a button that
 * requests a fresh server timestamp.
 */
using System;
using UnityEngine;

public class ServerTime : MonoBehaviour
{
    private void OnGUI()
    {
        GUILayout.BeginArea(new Rect((Screen.width / 2 - 100), 0, 200, 30));
        GUILayout.Label(string.Format("Time Offset: {0}", PhotonNetwork.ServerTimestamp - Environment.TickCount));
        if (GUILayout.Button("fetch"))
        {
            PhotonNetwork.FetchServerTimestamp();
        }
        GUILayout.EndArea();
    }
}
