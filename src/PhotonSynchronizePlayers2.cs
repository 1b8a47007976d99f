/*
 * On copies of a player this client does not own, snapshots of every part's position and rotation
 * are buffered in a queue, and the parts are moved from the previous snapshot toward the current
 * one. OnPhotonSerializeView writes or reads a packet id, the seconds since the last send, and
 * then a position and rotation per Rigidbody2D. Update calls SyncedMovement, which takes the next
 * snapshot once that snapshot's Delay has passed and skips one more when enough lateness has built
 * up. Writer and reader must walk partsRigidbodies in the same GetComponentsInChildren order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PhotonSynchronizePlayers2 : Photon.MonoBehaviour {
	/// <summary>
	/// The index of each rigidbody in this list is the index of its entries in every packet and in
	/// each snapshot's Positions and Quaternions.
	/// </summary>
	private ArrayList partsRigidbodies = new ArrayList();
	private ArrayList partsColliders = new ArrayList();

	private float receivedFirstTime = 0;
	private float lastUsedPositionTime = 0;

	/// <summary>
	/// While true, SyncedMovement takes the first queued snapshot as soon as one exists, without
	/// waiting for its Delay.
	/// </summary>
	private bool receivedFirst = true;
	private bool waitingForFirst = true;

	private Queue<TimeQueueRagdollPositionItem> ragdollPositions = new Queue<TimeQueueRagdollPositionItem>();
	private TimeQueueRagdollPositionItem ragdollPosition;
	private TimeQueueRagdollPositionItem lastRagdollPosition;
	/// <summary>
	/// Seconds of accumulated lateness; once it reaches the next snapshot's Delay, one extra
	/// snapshot is taken to catch up.
	/// </summary>
	private float accDelay = 0;
	private float lastSentTime = 0;
	private float lastReceivedTime = 0;
	private float syncDelay;
	private float syncTime;
	private int lastReceivedId = 0;

	private TimeQueueRagdollPositionItem lastReceivedRagdollPos = null;

	private int id = 0;

	void Start () {
		partsRigidbodies = new ArrayList(this.gameObject.GetComponentsInChildren<Rigidbody2D>());
		partsColliders = new ArrayList(this.gameObject.GetComponentsInChildren<Collider2D>());
	}

	void Update (){
		if(!photonView.isMine) {
			SyncedMovement();
		}
	}

	private void SyncedMovement() {
		// Measured against the start time before any dequeue in this frame, so on the frame a
		// snapshot is taken t compares the old span with the new delay.
		syncTime = Time.time - lastUsedPositionTime;
		if(receivedFirst) {
			if(ragdollPositions.Count > 0){
				Debug.Log("sync first " + (Time.time - receivedFirstTime));
			}

			if(ragdollPositions.Count > 0) {
				ragdollPosition = ragdollPositions.Dequeue();
				lastRagdollPosition = ragdollPosition;

				lastUsedPositionTime = Time.time;
				syncDelay = ragdollPosition.Delay;
				receivedFirst = false;
				Debug.Log("sync second " + (Time.time - receivedFirstTime));
			}
		}else {
			// With nothing queued and the current span over, t is at or above 1, so the parts hold
			// their last pose.
			if(ragdollPositions.Count == 0 && ragdollPosition.Delay <= (Time.time - lastUsedPositionTime)) {
				Debug.Log("no position");
			}

			if(ragdollPositions.Count > 0 && ragdollPositions.Peek().Delay <= (Time.time - lastUsedPositionTime)){
				lastRagdollPosition = ragdollPosition;
				ragdollPosition = ragdollPositions.Dequeue();

				// Adds how long the snapshot waited past its Delay plus how far this frame overran
				// it; e.g. received 2.00, Delay 0.10, now 2.25, last used 2.12 gives 0.15 + 0.03 =
				// 0.18.
				accDelay += Time.time - ragdollPosition.Received - ragdollPosition.Delay + ((Time.time - lastUsedPositionTime) - ragdollPosition.Delay);
				syncDelay = ragdollPosition.Delay;

				//liikaa aikaa
				if(ragdollPositions.Count > 0 && ragdollPositions.Peek().Delay <= accDelay) {
					ragdollPosition = ragdollPositions.Dequeue();
					accDelay -= ragdollPosition.Delay;
					Debug.Log("more positions");
					syncDelay += ragdollPosition.Delay;
				}
				
				lastUsedPositionTime = Time.time;
			}
		}

		if(ragdollPosition == null) {
			return;
		}

		int i = 0;
		// A zero syncDelay gives infinity or NaN here, and both fail t < 1, so nothing moves.
		float t = syncTime/syncDelay;
		
		foreach(Rigidbody2D rb in partsRigidbodies) {
			if(t < 1) {
				// Entries equal to the all-zero default are skipped and leave that part untouched.
				if(!ragdollPosition.Positions[i].Equals(default(Vector3))){
					rb.transform.position = Vector3.Lerp(lastRagdollPosition.Positions[i], ragdollPosition.Positions[i], t);
				}
				if(!ragdollPosition.Quaternions[i].Equals(default(Quaternion))){
					rb.transform.rotation = Quaternion.Lerp(lastRagdollPosition.Quaternions[i], ragdollPosition.Quaternions[i], t);
				}
			}
			i++;
		}
	}

	void OnPhotonSerializeView (PhotonStream stream, PhotonMessageInfo info) {
		if(stream.isWriting) {
			id++;
			// Only a local player whose PlayerId is 1 or lower writes data; id is still counted
			// before this test.
			if(GameController.Instance.Player.PlayerId > 1) {
				return;
			}

			//sending
			stream.SendNext(id);
			stream.SendNext(Time.time - lastSentTime);

			foreach(Rigidbody2D rb in partsRigidbodies) {
				stream.SendNext(rb.position);
				stream.SendNext(rb.rotation);
			}
			lastSentTime = Time.time;
		}else {
			// The reverse test: only players with PlayerId above 1 read packets.
			if(GameController.Instance.Player.PlayerId <= 1) {
				return;
			}
			//receiving
			Vector3[] positions = new Vector3[10];
			Quaternion[] quaternions = new Quaternion[10];
			
			int i = 0;

			int newId = (int)stream.ReceiveNext();
			float delay =  (float)stream.ReceiveNext();
			foreach(Rigidbody2D rb in partsRigidbodies) {
				Vector2 position = Vector2.zero;
				float rotation = 0;
				
				
				position = (Vector2)stream.ReceiveNext();
				rotation = (float)stream.ReceiveNext();
				
				Vector3 pos = new Vector3(position.x, position.y, 9f);
				positions[i] = pos;
				// A rotation of exactly 0 counts as missing and keeps the part's current rotation.
				quaternions[i] = rotation != 0 ? Quaternion.Euler(new Vector3(0, 0, rotation)) : rb.transform.rotation;
				i++;
			}

			TimeQueueRagdollPositionItem rdp = null;
			// Set only when the previous packet was rejected or none has arrived, so such a packet
			// is always queued with its own delay.
			if(lastReceivedRagdollPos == null) { 
				rdp = new TimeQueueRagdollPositionItem(newId, Time.time, delay, positions, quaternions);
				ragdollPositions.Enqueue(rdp);
			}

			int idGap = newId - lastReceivedId;
			// Later packets are queued only if the id moved forward and they came within half a
			// delay plus idGap delays; e.g. delay 0.1, idGap 2 needs under 0.25 s, queued with
			// delay 0.2.
			if(idGap >= 1 && lastReceivedRagdollPos != null && (Time.time - lastReceivedTime) < (lastReceivedRagdollPos.Delay*0.5+lastReceivedRagdollPos.Delay*idGap)) {
				rdp = new TimeQueueRagdollPositionItem(newId, Time.time, delay*idGap, positions, quaternions);
				ragdollPositions.Enqueue(rdp);
			}

			lastReceivedId = newId;
			lastReceivedTime = Time.time;
			// Null after a rejected packet, which makes the next packet be queued unconditionally.
			lastReceivedRagdollPos = rdp;

			if(waitingForFirst) {
				receivedFirstTime = Time.time;
				waitingForFirst = false;
			}
		}
	}

}
