/*
 * Shows a centered box with animated connecting dots and the detailed Photon connection state, and
 * switches itself off once a room is joined.
 */
using UnityEngine;

public class ShowStatusWhenConnecting : MonoBehaviour
{
    public GUISkin Skin;

    private void OnGUI()
    {
        if (Skin != null)
        {
            GUI.skin = Skin;
        }

        const float width = 400;
        const float height = 100;
        Rect arect = new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
        GUILayout.BeginArea(arect, GUI.skin.box);
        // The skin in use must define at least one custom style.
        GUILayout.Label("Connecting" + GetConnectingDots(), GUI.skin.customStyles[0]);
        GUILayout.Label("Status: " + PhotonNetwork.connectionStateDetailed);
        GUILayout.EndArea();

        if (PhotonNetwork.inRoom)
        {
            this.enabled = false;
        }
    }

    private string GetConnectingDots()
    {
        string sp = string.Empty;
        // Gives 0 to 3 dots, cycling every 4/3 seconds; at 1.0 seconds, 3 % 4 is 3, so three dots.
        int connectingDotsLength = Mathf.FloorToInt(Time.timeSinceLevelLoad*3%4);
        for (int i = 0; i < connectingDotsLength; i++)
        {
            sp += " .";
        }

        return sp;
    }
}
