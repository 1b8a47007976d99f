/*
 * Turns 2D physics contacts on this body into game events, and only while a game controller exists
 * and the player id is at most 1. Hits on objects tagged "Obstacle" are only counted in the
 * report. Any other hit reads numbers from the tags of the two contact rigidbodies. It then sends
 * a "Hit" message with the first contact's normal to HitManager.
 */
using UnityEngine;
using System;

public class DefenseHitManager : MonoBehaviour {

	#region CollisionDetection

	private const float MEDIUM_HIT = 100;
	/// <summary>
	/// Hit strength passed with every forwarded hit.
	/// </summary>
	private const float SMALL_HIT = 30;
	private float lastHitTime;
	
	void Start () {
	}

	void Update () {
	}

	#region sizonoused
	void OnTriggerEnter2D(Collider2D c) {
	
		
	}
	#endregion

	void OnCollisionEnter2D (Collision2D collision){
		// Game controller is null just at the end
		if (GameController.Instance == null || GameController.Instance.Player.PlayerId >1)
						return;
		Collider2D otherCollider = collision.collider;
		ContactPoint2D contactPoint = collision.contacts[0];


		if (otherCollider.tag.Equals ("Obstacle")) {
			GameController.Instance.Report.obstaclesHit++;
			return;
		}


		
		Rigidbody2D rigidbody1 = contactPoint.collider.GetComponent<Rigidbody2D> ();
		Rigidbody2D rigidbody2 = contactPoint.otherCollider.GetComponent<Rigidbody2D> ();
		Vector2 normal = collision.contacts [0].normal;
		
		
		try{
			
			// Tags must hold integers: a tag "2" gives 2, while a non-numeric tag or a missing
			// rigidbody throws, and the catch then drops the collision silently.
			int playerNumber = Convert.ToInt32(rigidbody2.tag);
			int friendlyNumber = Convert.ToInt32(rigidbody1.tag);
			HitManager.Instance.SendMessage ("Hit", new object[] {rigidbody2, normal, SMALL_HIT, false, playerNumber, friendlyNumber, rigidbody1});
		}
		catch{
			return;
			
		}
		finally {
		}
		
		
		
	}
	#endregion
}
