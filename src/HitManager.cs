/*
 * Turns body-part collisions reported by IncommingHitManager into impulses, damage, combos and
 * match statistics, and expires combos over time. Hit receives a seven-slot argument array and
 * maps player id 0 to the toxic player. It drops the hit when either side is dead, when the same
 * ordered pair was accepted under half a second ago, when two heads touch, or when both players
 * share a nonzero clan. The static instance is set in Start and read through Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HitManager : Photon.MonoBehaviour {

	/// <summary>
	/// Combo window in seconds before each combo step shortens it; see Update.
	/// </summary>
	public static float DEFAULT_COMBO_SECONDS = 10f;
	public static float DEFAULT_COMBO_STEP_SECONDS = 1f;

	// singelton
	private static HitManager instance;

	private float recentHitTime;

	private Dictionary<int,Rigidbody2D> rigidBodies = new Dictionary<int, Rigidbody2D>();
	/// <summary>
	/// Last accepted kick time per ordered player pair, stored under a Vector2 key so (1,2) and
	/// (2,1) are tracked apart.
	/// </summary>
	private Dictionary<Vector2,float> recentHits = new Dictionary<Vector2,float>();
	private bool isPlayer;
	private float hitTime;
	private float hitDeltaTime;

	void Start() {
		instance = this;
		if (photonView != null && photonView.isMine) {
			ArrayList rigidBodiesArr = new ArrayList (gameObject.GetComponentsInChildren<Rigidbody2D> ());
			foreach (Rigidbody2D body in rigidBodiesArr) {
				// Keyed by each child body's tag parsed as an integer; a non-numeric tag throws in
				// Convert.ToInt32 and a repeated tag throws in Dictionary.Add.
				rigidBodies.Add(Convert.ToInt32(body.tag), body);
			}
			isPlayer = true;
		}
	}

	/// <summary>
	/// Slots: 0 body that receives the impulse, 1 contact normal, 2 power, 3 kick flag, 4 id of the
	/// player who takes damage, 5 id of the player whose stats deal it, 6 that player's touching
	/// body part. The order must match the array built in IncommingHitManager.
	/// </summary>
	private void Hit(object[] args) {
		Rigidbody2D body = (Rigidbody2D)args [0];
		Vector2 normal = (Vector2)args [1];
		float power = (float)args [2];

		bool canKick = (bool)args [3];
		int contactPlayer = (int)args [4];
		int attackedPlayer = (int)args [5];
		Rigidbody2D attackedBodyPart = (Rigidbody2D)args[6];

		GLPlayer contact = null;
		GLPlayer attacked = null;

		GameController.Instance.Players.TryGetValue (contactPlayer, out contact);
		GameController.Instance.Players.TryGetValue (attackedPlayer, out attacked);

		if (contactPlayer == 0) {
			//Toxic
			contact = GameController.Instance.ToxicPlayer;
		}
		if (attackedPlayer == 0) {
			//Toxic
			attacked = GameController.Instance.ToxicPlayer;
		}

		if(contact.Life <= 0 || attacked.Life <= 0) {
			return;
		}

		if(canKick && recentlyHit(contactPlayer, attackedPlayer)) {
			return;
		}

		if(body.gameObject.name.Equals("Head")
		   && attackedBodyPart.gameObject.name.Equals("Head")) {
			return;
		}

		if(PlayingTogether(contact, attacked)) {
			return;
		}

		// The impulse is skipped only for an untouchable contact on a kick; a FireArms attacker
		// doubles it, so power 100 becomes an impulse of 200 along the normal.
		if(!contact.untouchable || !canKick) {
			if(attacked.FireArms) {
				power *= 2;
			}
			body.AddForce (new Vector2 (normal.x * power, normal.y * power), ForceMode2D.Impulse);
		}

		// A kick on the toxic player ends its round at once and returns before hitTime is stamped.
		if(contactPlayer == 0 && canKick) {
			// toxic kick incomming
			GameController.Instance.IncommingHit(contact.PlayerId, body.position, attacked.IsKicking);
			GameController.Instance.ToxicFinished();
			return;
		} else {
			if(canKick) {
				if(!contact.untouchable) {
					// Damage to contact uses attacked's hit level plus power-up, combo and glove
					// bonus; the victim's combo then resets, and the hitter's grows with a fresh
					// LastComboTime, which Update reads.
					contact.applyDamage(attacked.HitLvl +attacked.HitLvlPowerUp, 1f, attacked.Combo, attacked.SelectedGloves.skillImprovedAmount, attacked.IsKicking, attacked.FireArms);
					GameController.Instance.IncommingHit(contact.PlayerId, body.position, attacked.IsKicking);
					GameController.Instance.UpdatePlayerLife(contact.PlayerId, contact.Life);
					
					GameController.Instance.Report.incommingHits++;
					
					contact.Combo = 0;
					GameController.Instance.UpdatePlayerCombo(contact.PlayerId, contact.Combo);
					
					attacked.Combo = attacked.Combo + 1;
					attacked.LastComboTime = Time.time;
					GameController.Instance.UpdatePlayerCombo(attacked.PlayerId, attacked.Combo);
					
					if(contact.Life <= 0) {
						GameController.Instance.GameFinished(contact.PlayerId);
					}
				}
			} else {
				if(!contact.untouchable) {

					// Only contact with the head or body counts as an outgoing hit; any other part
					// counts as a defense hit.
					if(attackedBodyPart.gameObject.name.Equals("Head") || attackedBodyPart.gameObject.name.Equals("Body")) {
						GameController.Instance.OutgoingHit(contact.PlayerId, attackedBodyPart.position, contact.IsKicking);
						GameController.Instance.Report.outgoingHits++;
						GameController.Instance.Report.combos++;
						if(GameController.Instance.Report.maxCombo < contact.Combo) {
							GameController.Instance.Report.maxCombo = contact.Combo;
						}
					} else {
						GameController.Instance.Report.defenseHits++;
						GameController.Instance.DefenseHit(body.position);
					}
				}
			}
		}
		hitTime = Time.time;
	}

	/// <summary>
	/// A pair never stored reads time 0, so it is blocked only in the first half second of play.
	/// Example: accepted at 3.0 s, a repeat at 3.3 s is blocked without refreshing the stamp, and
	/// one at 3.6 s passes and becomes the new stamp.
	/// </summary>
	private bool recentlyHit(int player1, int player2) {
		Vector2 pairKey = new Vector2 (player1, player2);
		float time = 0f;
		recentHits.TryGetValue (pairKey, out time);
		float now = Time.time;
		if (now - time < 0.5f) {
			return true;
		} else {
			updateRecentHits(player1, player2);
			return false;
		}
	}

	private void updateRecentHits(int player1, int player2) {
		recentHitTime = Time.time;
		Vector2 pairKey = new Vector2 (player1, player2);

		if(recentHits.ContainsKey(pairKey)) {
			recentHits[pairKey] = Time.time;
		} else {
			recentHits.Add(pairKey, Time.time);
		}
	}

	private bool PlayingTogether(GLPlayer p1, GLPlayer p2) {
		// Clan 0 counts as no clan, so two clanless players always fight.
		return (p1.Clan != 0 && p2.Clan != 0 && p1.Clan == p2.Clan); 
	}

	void Update()
	{
		// Only a local player id of 1 or lower runs the combo expiry.
		if(GameController.Instance.Player.PlayerId > 1) {
			return;
		}
		// check if combo is still valid
		foreach(GLPlayer player in GameController.Instance.Players.Values) {
			if(player.Combo != 0) {
				// The window is max(10 - combo, 1) seconds after the last combo hit: combo 3
				// expires after 7 s, and combo 9 or more after 1 s.
				if(Time.time > player.LastComboTime + Mathf.Max(DEFAULT_COMBO_SECONDS - (DEFAULT_COMBO_STEP_SECONDS * player.Combo), 1)) {
					player.Combo = 0;
					GameController.Instance.UpdatePlayerCombo(player.PlayerId, player.Combo);
				}
			}
		}
	}

	void OnGUI() {
	}

	/// <summary>
	/// Null until Start has run on some instance; a later Start replaces it.
	/// </summary>
	public static HitManager Instance {
		get {return instance;}
	}
}
