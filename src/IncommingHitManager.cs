/*
 * Turns body-part collisions into hit requests when the local player id is 1 or lower. Obstacle
 * contacts are only counted. Any other contact is packed into the argument array that
 * HitManager.Hit unpacks and is sent by SendMessage, with MEDIUM_HIT power scaled by the
 * multiplier.
 */
using UnityEngine;
using System;

public class IncommingHitManager : MonoBehaviour {

	// velocity constants for hit powers
	private const float MEDIUM_HIT = 100f;
	private const float BIG_HIT = 200f;
	private const float SMALL_HIT = 30f;  

	private float lastHitTime;

	private float multiplier = 1;

	void Start () {
	
	}
	
	void Update () {
	
	}

	// Handle the collision between bodyparts
	void OnCollisionEnter2D(Collision2D collision) {
		if(GameController.Instance == null || GameController.Instance.Player.PlayerId > 1) {
			return;
		}
		var contact = collision.contacts[0];
		var collider = collision.collider;

		if(collider.tag.Equals("Obstacle")) {
			GameController.Instance.Report.obstaclesHit++;
			return;
		}

		// find the bodies of the parts that collided
		Rigidbody2D body1 = contact.collider.GetComponent<Rigidbody2D>();
		Rigidbody2D body2 = contact.otherCollider.GetComponent<Rigidbody2D>();

		// get the direction of the contact
		Vector2 direction = collision.contacts [0].normal;

		// A tag that is not an integer makes Convert.ToInt32 throw, and the empty catch drops that
		// collision.
		try {
			int otherPlayer = Convert.ToInt32(body2.tag);
			int player = Convert.ToInt32(body1.tag);

			object[] hitArgs = new object[7];
			hitArgs [0] = body2;
			hitArgs [1] = direction;
			// After SetHitMultiplier(2) the power sent is 200.
			hitArgs [2] = MEDIUM_HIT * multiplier;
			hitArgs [3] = true;
			hitArgs [4] = otherPlayer;
			hitArgs [5] = player;
			hitArgs [6] = body1;

			HitManager.Instance.SendMessage ("Hit", hitArgs);
		} catch {

		} finally {

		}
	}

	public void SetHitMultiplier(float multiplier) {
		this.multiplier = multiplier;
	}

}
