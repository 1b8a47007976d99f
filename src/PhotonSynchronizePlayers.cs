/*
 * Mirrors a ragdoll from the host to other clients. On write, a local player id of 1 or lower
 * sends a running frame id, the time since its last send, and each rigidbody's position and
 * rotation. On read, higher ids rebuild ten-slot arrays in the same part order and queue a
 * snapshot. Update replays the queue on views not owned here: it moves to the next snapshot once
 * that snapshot's delay has passed, and lerps each part from the previous snapshot to the current
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhotonSynchronizePlayers : Photon.MonoBehaviour {

	private ArrayList partsRigidbodies = new ArrayList();
	private ArrayList partsColliders = new ArrayList();

	/// <summary>
	/// True until the first snapshot is taken from the queue; after that, SyncedMovement switches
	/// to paced playback.
	/// </summary>
	private bool receivedFirst = true;
	private bool waitingForFirst = true;
	private float receivedFirstTime;

	private float lastUsedPositionTime;

	private Queue<TimeQueueRagdollPositionItem> ragdollPositions = new Queue<TimeQueueRagdollPositionItem>();
	private TimeQueueRagdollPositionItem ragdollPosition;
	private TimeQueueRagdollPositionItem lastRagdollPosition;

	private float accDelay;

	private float lastSentTime = 0;
	private float syncDelay;
	private float syncTime;

	private int lastReceivedId = 0;
	private int id = 0;

	void Start () {
		partsRigidbodies = new ArrayList(gameObject.GetComponentsInChildren<Rigidbody2D> ());
		partsColliders = new ArrayList(gameObject.GetComponentsInChildren<Collider2D> ());
	}
	
	void Update () {
		if(!photonView.isMine) {
			SyncedMovement();
		}
	}

	private void SyncedMovement()
	{
		// Measured before any dequeue in this frame, so it is the time since the previous switch.
		syncTime = Time.time - lastUsedPositionTime;
		if(receivedFirst) {
			if(ragdollPositions.Count > 0) {
				Debug.Log("sync first " + (Time.time - receivedFirstTime));
			}
			if(ragdollPositions.Count > 0) {
				// The first snapshot serves as both start and end, so the parts jump straight to
				// it.
				ragdollPosition = ragdollPositions.Dequeue();
				lastRagdollPosition = ragdollPosition;
				lastUsedPositionTime = Time.time;
				syncDelay = ragdollPosition.Delay;
				receivedFirst = false;
				Debug.Log ("sync second " + (Time.time - receivedFirstTime));
			}
		} else {
			if(ragdollPositions.Count == 0 && ragdollPosition.Delay <= Time.time - lastUsedPositionTime) {
				Debug.Log("no position");
			}
			// The next snapshot is due once its own delay has passed since the last switch.
			if(ragdollPositions.Count > 0 && ragdollPositions.Peek().Delay <= Time.time - lastUsedPositionTime) {
				lastRagdollPosition = ragdollPosition;
				
				ragdollPosition = ragdollPositions.Dequeue();

				// accDelay collects lateness: time spent in the queue beyond the delay, plus the
				// overrun of this switch. Example: delay 0.02 s, received 0.10 s ago and switched
				// after 0.03 s adds 0.08 + 0.01 = 0.09.
				accDelay += Time.time - ragdollPosition.Received - ragdollPosition.Delay + ((Time.time - lastUsedPositionTime) - ragdollPosition.Delay);

				float timeSinceReceived = Time.time - ragdollPosition.Received;
				float positionDelay = ragdollPosition.Delay;
				
				// When the backlog covers the next snapshot's delay, that snapshot is taken too
				// and its delay is paid off: a next delay of 0.02 against 0.09 leaves 0.07.
				if(ragdollPositions.Count > 0 && ragdollPositions.Peek().Delay <= accDelay) {
					ragdollPosition = ragdollPositions.Dequeue();
					accDelay -= ragdollPosition.Delay;
					Debug.Log ("more positions");
				}

				lastUsedPositionTime = Time.time;
				syncDelay = ragdollPosition.Delay;
				if(GameController.Instance.Player.PlayerId > 1) {
					Debug.Log("sync" + ragdollPositions.Count + " " + accDelay + " " + timeSinceReceived + " " + positionDelay + " " + (Time.time - lastUsedPositionTime - ragdollPosition.Delay));
				}
				Debug.Log ("sync good");
			} 
		}

		if(ragdollPosition == null) {
			return;
		}

		int i = 0;
		// d is the fraction of the current snapshot's delay that has passed; at 1 or more, the
		// parts keep their last lerped pose.
		float d = syncTime / syncDelay;
		foreach(Rigidbody2D part in partsRigidbodies) {
			if(d < 1) {
				// A zero-vector or all-zero-quaternion slot is left alone; new Quaternion() is all
				// zeros, not the identity.
				if(!ragdollPosition.Positions[i].Equals(new Vector3())) {
					part.transform.position = Vector3.Lerp(lastRagdollPosition.Positions[i], ragdollPosition.Positions[i], d);
				}
				if(!ragdollPosition.Quaternions[i].Equals(new Quaternion())) {
					part.transform.rotation = Quaternion.Lerp(lastRagdollPosition.Quaternions[i], ragdollPosition.Quaternions[i], d);
				}
			}
			i++;
		}
	}

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) { //Allows for ragdoll synchronization 
		if(stream.isWriting) { //If the object should send data
			// Send the network id to uniquie identify it
			id++;

			// only player 1 sends positions
			if(GameController.Instance.Player.PlayerId > 1) {
				return;
			}
			stream.SendNext(id);

			// The time since the previous send becomes the receiver's playback delay for this
			// snapshot.
			stream.SendNext(Time.time - lastSentTime);
			foreach(Rigidbody2D part in partsRigidbodies) { //Send the positions and rotations of the synchronized peices
				stream.SendNext(part.position);
				stream.SendNext(part.rotation);
			}
			lastSentTime = Time.time;
		} else { 
			// player 1 doesn't receive positions
			if(GameController.Instance.Player.PlayerId <= 1) {
				return;
			}
			// One slot per part, in partsRigidbodies order, which must match the sender's order.
			Vector3[] pos = new Vector3[10];
			Quaternion[] quaternions = new Quaternion[10];
			int i = 0;
			int networkId = (int)stream.ReceiveNext();
			float delta = (float)stream.ReceiveNext();

			foreach(Rigidbody2D part in partsRigidbodies) { //Receive the positions and rotations
				Vector2 position = Vector2.zero;
				float rotation = 0f;
				position = (Vector2)stream.ReceiveNext();

				rotation = (float)stream.ReceiveNext();

				// z is fixed at 9 for every part.
				pos[i] = new Vector3(position.x, position.y, 9);
				// A rotation of exactly 0 keeps the part's current rotation instead.
				quaternions[i] = rotation != 0f ? Quaternion.Euler(new Vector3(0, 0, rotation)) : part.transform.rotation;

				i++;
			}
			// The id gap counts frames since the last received id; a gap of 3 stretches the delay
			// threefold, and stale or repeated ids are dropped.
			int idGap = networkId - lastReceivedId;
			if(idGap == 1) {
				ragdollPositions.Enqueue(new TimeQueueRagdollPositionItem(networkId, Time.time, delta, pos, quaternions));
			} else if(idGap > 1) {
				ragdollPositions.Enqueue(new TimeQueueRagdollPositionItem(networkId, Time.time, delta * idGap, pos, quaternions));
			}
			// Any received id becomes the new baseline, including a lower one.
			lastReceivedId = networkId;
			if(waitingForFirst) {
				receivedFirstTime = Time.time;
				waitingForFirst = false;
			}
		} 
	}
}
