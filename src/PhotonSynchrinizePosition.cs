/*
 * Shares a 2D rigidbody's position and rotation through Photon view serialization. The owning side
 * writes position then rotation, and every other side makes its body kinematic and overwrites both
 * from the stream in that same order.
 */
using UnityEngine;

public class PhotonSynchrinizePosition : Photon.MonoBehaviour {


    
    private float lastSynchronizationTime = 0f;
    private float syncDelay = 0f;
    private float syncTime = 0f;
    private Vector3 syncStartPosition = Vector3.zero;
    private Vector3 syncEndPosition = Vector3.zero;

    void Start() {

        if (photonView.isMine) {

        } else {

            // A kinematic body ignores forces, so local physics does not fight the values received
            // from the owner.
            GetComponent<Rigidbody2D>().isKinematic = true;

        }
    }



    void Update () {

        if (photonView.isMine) {
        }
    }

    private void SyncedMovement()
    {
        syncTime += Time.deltaTime;

        GetComponent<Rigidbody2D>().position = Vector3.Lerp(syncStartPosition, syncEndPosition, syncTime / syncDelay);
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            Debug.Log (PhotonNetwork.player.ID+" is writing");
            //We own this player: send the others our data
            stream.SendNext(GetComponent<Rigidbody2D>().position);
            stream.SendNext(GetComponent<Rigidbody2D>().rotation);
        }
        else if (photonView.viewID == info.photonView.viewID)
        {
            Debug.Log (PhotonNetwork.player.ID+" is reading");
            //Network player, receive data
            GetComponent<Rigidbody2D>().position = (Vector2)stream.ReceiveNext();
            GetComponent<Rigidbody2D>().rotation = (float)stream.ReceiveNext();
        }
    }
}
