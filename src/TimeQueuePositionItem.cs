/*
 * Holds a time value and a 2D position together; both are stored as given and can be replaced
 * through the properties.
 */
using UnityEngine;

public class TimeQueuePositionItem {    
	//attributes
	private float time;
	private Vector2 position;
	
	//constructor
	public TimeQueuePositionItem(float time, Vector2 position) {
		this.time = time;
		this.position = position;
	}
	
	//properties
	public float Time {
		get {
			return time;
		}
		set {
			time = value;
		}
	}
	
	public Vector2 Position {
		get {
			return position;
		}
		set {
			position = value;
		}
	}
}
