/*
 * Holds one ragdoll pose record: an id, a delay, a received time, an array of positions and an
 * array of rotations. All of them are stored as given without checks and can be set freely.
 */
using UnityEngine;

public class TimeQueueRagdollPositionItem {
	private int id; //identification in case of sending back same response
	//attributes
	private float delay;
	private float received;
	private Vector3[] positions;
	private Quaternion[] quaternions;
	
	//constructor
	public TimeQueueRagdollPositionItem(float delay, Vector3[] positions, Quaternion[] quaternions) {
		// This constructor leaves id and received at their default value of 0.
		this.delay = delay;
		// The arrays are stored by reference, so later changes the caller makes to them show
		// through here.
		this.positions = positions;
		this.quaternions = quaternions;
	}	
	public TimeQueueRagdollPositionItem(int id, float received, float delay, Vector3[] positions, Quaternion[] quaternions) {
		this.id = id;
		this.received = received;
		this.delay = delay;
		this.positions = positions;
		this.quaternions = quaternions;
	}
	
	//properties
	public float Delay {
		get {
			return delay;
		}
		set {
			delay = value;
		}
	}
	
	public Vector3[] Positions {
		get {
			return positions;
		}
		set {
			positions = value;
		}
	}
	
	public Quaternion[] Quaternions {
		get {
			return quaternions;
		}
		set {
			quaternions = value;
		}
	}

	public int Id {
		get {
			return this.id;
		}
		set {
			id = value;
		}
	}
	
	public float Received {
		get {
			return this.received;
		}
		set {
			received = value;
		}
	}
}
