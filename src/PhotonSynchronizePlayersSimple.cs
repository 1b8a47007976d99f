/*
 * On copies a client does not own, each part is moved from its current transform to the last
 * received pose over the time between the last two packets. The owner sends position and rotation
 * for every rigidbody except indices 2, 3, 6 and 7. The reader stores targets for the sent parts
 * first, then computes targets for the four skipped ones from the received poses of parts 1, 4, 5,
 * 8 and 9. SyncedMovement runs each Update and either interpolates or snaps to the targets.
 */
using System.Collections;
using System;
using UnityEngine;
public class PhotonSynchronizePlayersSimple : Photon.MonoBehaviour {
		
	private ArrayList partsRigidbodies = new ArrayList();
	private ArrayList partsColliders = new ArrayList();
	/// <summary>
	/// Zero until the first packet is read; SyncedMovement does nothing before then.
	/// </summary>
	private float lastSynchronizationTime = 0;
	private float syncDelay;
	private float syncTime;
	private Vector3[] syncStartPosition = new Vector3[10];
	private Vector3[] syncEndPosition = new Vector3[10];
	private Quaternion[] syncStartQuaternion = new Quaternion[10];
	private Quaternion[] syncEndQuaternion = new Quaternion[10];
	/// <summary>
	/// Received rotations in radians, used for the trigonometry of the computed parts.
	/// </summary>
	private float[] syncEndRotation = new float[10];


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
		if(lastSynchronizationTime == 0) {
			return;
		}
		// Reset to 0 on each received packet, so t restarts from the current pose.
		syncTime += Time.deltaTime;

		int i = 0;
		// Only part 0 decides: if its target is 2 or more units from its start, every part snaps
		// instead of interpolating.
		float distance = Vector3.Distance (syncStartPosition[0], syncEndPosition [0]);
		foreach(Rigidbody2D rb in partsRigidbodies) {

			float t = syncTime/syncDelay;
			if(t < 1 && distance < 2) {
				if(!syncEndPosition[i].Equals(default(Vector3))){
					rb.transform.position = Vector3.Lerp(syncStartPosition[i], syncEndPosition[i], t);
				}
				if(!syncEndQuaternion[i].Equals(default(Quaternion))){
					rb.transform.rotation = Quaternion.Lerp(syncStartQuaternion[i], syncEndQuaternion[i], t);
				}
		   } else {
				// Unlike the interpolating branch, this writes the targets without the default
				// check.
				rb.transform.position = syncEndPosition[i];
				rb.transform.rotation = syncEndQuaternion[i];
		   }
			i++;
		}
	}

	void OnPhotonSerializeView (PhotonStream stream, PhotonMessageInfo info) {
		if(stream.isWriting) {
			if(!photonView.isMine) {
				return;
			}

			int i = 0;
			foreach(Rigidbody2D rb in partsRigidbodies) {
				// These four indices are neither sent nor read; both sides must skip the same set
				// or the stream falls out of step.
				if(i == 2 || i == 3 || i == 6 || i == 7) {
					i++;
					continue;
				}
				
				
				stream.SendNext(rb.position);
				stream.SendNext(rb.rotation);
				
				i++;
			}
		}else {
			if(photonView.isMine) {
				return;
			}
			int i = 0;

			//vartalo tulee
			foreach(Rigidbody2D rb in partsRigidbodies) {

				if(i == 2 || i == 3 || i == 6 || i == 7) {
					i++;
					continue;
				}
				Vector2 position = Vector2.zero;
				float rotation = 0;
				
				position = (Vector2)stream.ReceiveNext();
				rotation = (float)stream.ReceiveNext();
				
				Vector3 pos = new Vector3(position.x, position.y, 9f);
				// Starting from the current transform lets a new packet continue from wherever the
				// last interpolation reached.
				syncStartPosition[i] = rb.transform.position;
				syncEndPosition[i] = pos;
				syncStartQuaternion[i] = rb.transform.rotation;
				syncEndQuaternion[i] = rotation != 0 ? Quaternion.Euler(new Vector3(0, 0, rotation)) : rb.transform.rotation;
				// Rigidbody2D.rotation is in degrees, so it is converted for Mathf.Sin and
				// Mathf.Cos below.
				syncEndRotation[i] = Mathf.Deg2Rad * rotation;
				i++;
			}
			i = 0;

			// Must follow the first pass, because it reads the targets of parts 1, 4, 5, 8 and 9
			// from this same packet.
			foreach(Rigidbody2D rb in partsRigidbodies) {
				Vector2 position = Vector2.zero;
				float rotation = 0;

				//jalat, kädet lasketaan vartalosta
				if(i == 2) {
					//vasen jalka
					float x1 = syncEndPosition[1].x-1.09f*Mathf.Sin(syncEndRotation[1])*0.25f;
					float y1 = syncEndPosition[1].y+1.09f*Mathf.Cos(syncEndRotation[1])*0.25f;
					float x2 = syncEndPosition[4].x+1.05f*Mathf.Sin(syncEndRotation[4])*0.25f;
					float y2 = syncEndPosition[4].y-1.05f*Mathf.Cos(syncEndRotation[4])*0.25f;
					// The computed part is placed midway between two points, each offset from a
					// neighbour's center along that neighbour's rotated axis; e.g. part 1 at (0,
					// 0) with rotation 0 gives (0, 0.2725).
					position = Vector2.Lerp(new Vector2(x1, y1), new Vector2(x2, y2), 0.5f);
					// The segment's angle in degrees plus 90; a segment pointing straight down
					// gives -90 + 90 = 0.
					rotation = Mathf.Atan2(y2-y1, x2-x1)*180/Mathf.PI+90;
				}
				if(i == 3) {
					//oikea jalka
					float x1 = syncEndPosition[1].x-1.09f*Mathf.Sin(syncEndRotation[1])*0.25f;
					float y1 = syncEndPosition[1].y+1.09f*Mathf.Cos(syncEndRotation[1])*0.25f;
					float x2 = syncEndPosition[5].x-1.05f*Mathf.Sin(syncEndRotation[5])*0.25f;
					float y2 = syncEndPosition[5].y+1.05f*Mathf.Cos(syncEndRotation[5])*0.25f;
					position = Vector2.Lerp(new Vector2(x1, y1), new Vector2(x2, y2), 0.5f);
					// Same construction, but this side subtracts 90 from the segment angle.
					rotation = Mathf.Atan2(y2-y1, x2-x1)*180/Mathf.PI-90;
				}
				if(i == 6) {
					//vasen käsi
					float x1 = syncEndPosition[1].x+1.73f*Mathf.Sin(syncEndRotation[1])*0.25f;
					float y1 = syncEndPosition[1].y-1.73f*Mathf.Cos(syncEndRotation[1])*0.25f;
					float x2 = syncEndPosition[8].x+1.45f*Mathf.Sin(syncEndRotation[8])*0.25f;
					float y2 = syncEndPosition[8].y-1.45f*Mathf.Cos(syncEndRotation[8])*0.25f;
					position = Vector2.Lerp(new Vector2(x1, y1), new Vector2(x2, y2), 0.5f);
					rotation = Mathf.Atan2(y2-y1, x2-x1)*180/Mathf.PI-90;
				}
				if(i == 7) {
					//oikea käsi
					float x1 = syncEndPosition[1].x+1.73f*Mathf.Sin(syncEndRotation[1])*0.25f;
					float y1 = syncEndPosition[1].y-1.73f*Mathf.Cos(syncEndRotation[1])*0.25f;
					float x2 = syncEndPosition[9].x-1.45f*Mathf.Sin(syncEndRotation[9])*0.25f;
					float y2 = syncEndPosition[9].y+1.45f*Mathf.Cos(syncEndRotation[9])*0.25f;
					position = Vector2.Lerp(new Vector2(x1, y1), new Vector2(x2, y2), 0.5f);
					rotation = Mathf.Atan2(y2-y1, x2-x1)*180/Mathf.PI+90;
				}
				// Only the computed indices are written here; the others were set in the first
				// pass.
				if(i == 2 || i == 3 || i == 6 || i == 7) {
					Vector3 pos = new Vector3(position.x, position.y, 9f);
					syncStartPosition[i] = rb.transform.position;
					syncEndPosition[i] = pos;

					syncStartQuaternion[i] = rb.transform.rotation;
					syncEndQuaternion[i] = rotation != 0 ? Quaternion.Euler(new Vector3(0, 0, rotation)) : rb.transform.rotation;
				}
				i++;
				
			}

			syncTime = 0;
			// On the first packet this is Time.time itself, since lastSynchronizationTime starts
			// at 0.
			syncDelay = Time.time - lastSynchronizationTime;
			lastSynchronizationTime = Time.time;
		}
	}

}
