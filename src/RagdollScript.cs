/*
 * Drives one fighter's ragdoll. Awake registers the object with GameController under its player id
 * and gathers every child collider, rigidbody, joint and sprite renderer. Start sets up physics,
 * draw order and hidden blood sprites, and the other methods act on those lists. Kicks are queued
 * and applied as torque on the body in FixedUpdate. Update copies the body position into the
 * player record and ends power-ups after 10 seconds, while LifeChanged crops the blood sprites by
 * life. Start must run before resizing, kicks or LifeChanged, because it picks the body rigidbody
 * and records the spring distances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RagdollScript : Photon.MonoBehaviour {

	private float angularDrag = 1;
	private float drag = 0.7f;
	private float mass = 1.4f;
	private int playerId;
	private GLPlayer player;

	/// <summary>
	/// Chosen by position in the child rigidbody list during Start: index 1 is the body, and 8 and
	/// 9 the lower legs. Reordering child objects changes which parts these are.
	/// </summary>
	private Rigidbody2D bodyRigidBody, leftLowerLegRigidBody, rightLowerLegRigidBody;
	private ArrayList partsColliders = new ArrayList ();
	private ArrayList partsRigidbodies = new ArrayList ();
	private ArrayList partsHingeJoints = new ArrayList ();
	private ArrayList partsDistanceJoints = new ArrayList ();
	private ArrayList distancesDistanceJoints = new ArrayList ();
	private ArrayList partsRenderers = new ArrayList ();
	private ArrayList partsBloodRenderers = new ArrayList ();
	/// <summary>
	/// Original blood sprite heights, captured in Awake before Start cuts those sprites to zero
	/// height.
	/// </summary>
	private ArrayList partsBloodRendererHeights = new ArrayList ();
	public float life;
	private GameObject untouchableAura;
	private ArrayList fireEffects = new ArrayList ();
	private SoundsScript soundScript;
	private Queue<PlayerAction> actions = new Queue<PlayerAction> ();

	public enum PlayerAction {KICK_RIGHT, KICK_LEFT};
	/// <summary>
	/// Big multiplies part scale, body offsets and spring distances by this value; small divides
	/// them by it.
	/// </summary>
	private float resizeCoef = 1.5f;
	/// <summary>
	/// Each delta counts seconds since its power-up was last set, and the paired flag says whether
	/// that power-up is on.
	/// </summary>
	private float bigDelta;
	private bool big = false;
	private float smallDelta;
	private bool small = false;
	private float heavyDelta;
	private bool heavy = false;
	private float flexibleDelta;
	private bool flexible = false;
	private int bigLvl = 1;
	private int smallLvl = 1;

	private void Awake () {
		// A networked instance (non-zero view id) takes its id from its first instantiation-data
		// item. A local instance takes the id GameController is currently creating.
		if (photonView.viewID != 0) {
			playerId = (int) photonView.instantiationData [0];
		} else {
			playerId = GameController.Instance.OngoingInstantiationPlayerId;
		}
		GameController.Instance.PlayersGameObjects.Add (playerId, gameObject);
		// The tag holds the player id as text, and IsPlayerOfClient parses it back, so it must
		// stay numeric.
		gameObject.tag = playerId.ToString();
		Debug.Log ("instantiated " + playerId);
		partsColliders = new ArrayList (gameObject.GetComponentsInChildren<Collider2D> ());
		partsRigidbodies = new ArrayList (gameObject.GetComponentsInChildren<Rigidbody2D> ());
		partsHingeJoints = new ArrayList (gameObject.GetComponentsInChildren<HingeJoint2D> ());
		partsDistanceJoints = new ArrayList (gameObject.GetComponentsInChildren<SpringJoint2D> ());
		partsRenderers = new ArrayList (gameObject.GetComponentsInChildren<SpriteRenderer> ());
		foreach (SpriteRenderer r in partsRenderers) {
			if (r.tag.Equals ("Blood")) {
				partsBloodRendererHeights.Add (r.sprite.rect.height);

			}
		}

		// The player must already be in Players under this id, because its colors and equipment
		// are read next.
		GameController.Instance.Players.TryGetValue (playerId,out player);
		SetFillColor (player.ColorFill);
		SetOutlineColor (player.ColorOutline);
		SetHats (player.hatId);
		SetGloves (player.glovesId);
		SetShorts (player.shortsId);
	}

	void Start () {
		soundScript = GameObject.Find ("SoundsGameplay").GetComponent<SoundsScript> ();

		int iA = 0;

		// Every pair of this ragdoll's own colliders ignores each other, so its limbs never
		// collide among themselves.
		foreach (Collider2D c in partsColliders) {
			foreach (Collider2D c2 in partsColliders) {
				if (!c.Equals (c2)) {
					Physics2D.IgnoreCollision (c, c2);
				}
			}
			iA++;
		}
		// When the local client's player id is above 1, every part becomes kinematic, so forces no
		// longer move them on this client.
		if (GameController.Instance.Player.PlayerId > 1) {
			
			foreach (Rigidbody2D r in partsRigidbodies) {
				r.isKinematic = true;				
			}
		}

		iA = 0;
		foreach (Rigidbody2D r in partsRigidbodies) {
			r.angularDrag = angularDrag;
			r.drag = drag;
			r.mass = mass;
			if (iA == 1) {
				bodyRigidBody = r;
			}
			if (iA == 8) {
				leftLowerLegRigidBody = r;
			}
			if (iA == 9) {
				rightLowerLegRigidBody = r;
			}
			iA++;
		}

		foreach (SpriteRenderer r in partsRenderers) {
			r.castShadows = true;
		}

		// Outline renderers get orders 2, 3, 4 and so on. Fill renderers take the next number plus
		// 20, and every other renderer is raised by 100. For outline, fill, outline, the orders
		// are 2, 23 and 4.
		iA = 1;
		foreach (SpriteRenderer r in partsRenderers) {
			Material material = new Material (Shader.Find ("Sprites/Diffuse"));
			r.material = material;
			if (r.tag.Equals ("Outline")) {
				r.sortingOrder = iA = iA + 1;
			} 
			if (r.tag.Equals ("Fill")) {
				r.sortingOrder = iA = iA + 1;
				r.sortingOrder = r.sortingOrder + 20;
			} 
			if ((!r.tag.Equals ("Fill")) && (!r.tag.Equals ("Outline"))) {
				r.sortingOrder = r.sortingOrder + 100;
			}
		}

		// Blood renderers are renumbered 41, 42 and so on in renderer order, replacing the +100
		// above. LifeChanged picks each one's life range from these numbers, so adding or removing
		// a blood sprite shifts the mapping.
		iA = 40;
		foreach (SpriteRenderer r in partsRenderers) {
			if (r.tag.Equals ("Blood")) {
				Sprite spriteToCut = new Sprite ();
				Rect rectToCut = r.sprite.rect;

				// Multiplying by 0 leaves a zero-height sprite, so no blood shows until
				// LifeChanged sets a fill.
				rectToCut.height = rectToCut.height * 0.0f;

				spriteToCut = Sprite.Create (r.sprite.texture, rectToCut, new Vector2 (0.5f, 1.5f), 100f);
				SpriteRenderer sr = r.gameObject.GetComponent<SpriteRenderer> ();
				sr.sprite = spriteToCut;
				sr.sortingOrder = iA = iA + 1;

			}
		}
			
		SetupBodyPartsTags (playerId);

		gameObject.tag = playerId.ToString ();

		// A particle child named AuraEffect is needed, since it is switched off right after; every
		// FireEffect child is collected and hidden too.
		ParticleSystem[] particles = gameObject.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem p in particles) {
			if (p.name == "AuraEffect") {
				untouchableAura = p.gameObject;
			}
			if (p.name == "FireEffect") {
				fireEffects.Add (p.gameObject);
			}
		}
		untouchableAura.SetActive (false);
		foreach (GameObject o in fireEffects) {
			o.SetActive (false);
		}
		// Recorded in joint order; the resize methods index this list alongside
		// partsDistanceJoints.
		foreach (SpringJoint2D d in partsDistanceJoints) {
			distancesDistanceJoints.Add (d.distance);
		}

	}

	/// <summary>
	/// Disabling every hinge and spring joint lets the parts come apart as loose pieces.
	/// </summary>
	public void RagdollBreakUp () {
		foreach (HingeJoint2D h in partsHingeJoints) {
			h.enabled = false;
		}
		foreach (SpringJoint2D d in partsDistanceJoints) {
			d.enabled = false;
		}
	}

	void Update () {
		if (player != null) {
			player.Position = new Vector3 (bodyRigidBody.position.x, bodyRigidBody.position.y, gameObject.transform.position.z);
		}

		// The deltas grow every frame whether or not the effect is on, and each Set method zeroes
		// its own delta. An effect therefore ends 10 seconds after its latest Set call: SetBig at
		// 3 s and again at 8 s ends at 18 s.
		bigDelta += Time.deltaTime;
		if (big && bigDelta > 10) {
			UnsetBig ();
		}
		smallDelta += Time.deltaTime;
		if (small && smallDelta > 10) {
			UnsetSmall ();
		}
		heavyDelta += Time.deltaTime;
		if (heavy && heavyDelta > 10) {
			UnsetHeavy ();
		}
		flexibleDelta += Time.deltaTime;
		if (flexible && flexibleDelta > 10) {
			UnsetFlexible ();
		}
	}

	public int PlayerId {
		get { return playerId; }
		set { playerId = value; }
	}

	public void SetupBodyPartsTags(int playerId) {
		this.playerId = playerId;
		foreach (Rigidbody2D r in partsRigidbodies) {
			r.tag = playerId.ToString ();
		}
		foreach (Collider2D c in partsColliders) {
			c.tag = playerId.ToString ();
		}
	}

	public void SlowSpeed() {
		foreach (Rigidbody2D r in partsRigidbodies) {
			// 2.1 is three times the default drag of 0.7 that NormalSpeed restores.
			r.drag = 2.1f;
		}
	}

	public void NormalSpeed() {
		foreach (Rigidbody2D r in partsRigidbodies) {
			r.drag = drag;
		}
	}
	
	void FixedUpdate () {
		if (actions.Count > 0) {
			// Only one queued action is applied per physics step, so several kicks requested in
			// one frame are spread over the steps that follow.
			PlayerAction action = actions.Dequeue ();
			// The coefficient is squared, so big gives 100 × 2.25 = 225 and small about 43.6.
			// Small is checked last, so it wins if both flags are set.
			float coef = 1;
			if (big) {
				coef = 1.5f;
			}
			if (small) {
				coef = 0.66f;
			}

			if (action.Equals(PlayerAction.KICK_LEFT) == true) {
				bodyRigidBody.AddTorque (-100*coef*coef, ForceMode2D.Impulse);
			}
			if (action.Equals(PlayerAction.KICK_RIGHT) == true) {
				bodyRigidBody.AddTorque (+100*coef*coef, ForceMode2D.Impulse);
			}
		}
	}

	public void MakeKickClockwise () {
		for (int i = 0; i < 1; i++) {
			actions.Enqueue (PlayerAction.KICK_RIGHT);
		}
	}

	public void MakeKickCounterClockwise () {
		for (int i = 0; i < 1; i++) {
			actions.Enqueue (PlayerAction.KICK_LEFT);
		}
	}

	public void SetPlayer (GLPlayer player) {
		// Only the colors are reapplied from the new player; the equipment set in Awake stays as
		// it is.
		this.player = player;
		SetFillColor (player.ColorFill);
		SetOutlineColor (player.ColorOutline);
	}

	public void SetInvisible () {
		foreach (SpriteRenderer r in partsRenderers) {
			Color color = r.color;
			// The local client still sees its own fighter at half opacity, while every other
			// fighter vanishes completely.
			color.a = (IsPlayerOfClient() ? 0.5f : 0.0f);
			r.color = color;
		}

		soundScript.PlayInvisibleInSound ();
	}

	public void UnsetInvisible () {
		foreach (SpriteRenderer r in partsRenderers) {
			Color color = r.color;
			color.a = 1;
			r.color = color;
		}

		soundScript.PlayInvisibleOutSound ();
	}

	public void SetTeleport () {
		foreach (SpriteRenderer r in partsRenderers) {
			Color color = r.color;
			color.a = (IsPlayerOfClient() ? 0.5f : 0.0f);
			r.color = color;
		}
	}

	public void UnsetTeleport () {
		foreach (SpriteRenderer r in partsRenderers) {
			Color color = r.color;
			color.a = 1.0f;
			r.color = color;
		}
	}

	public void SetUntouchable () {
		untouchableAura.SetActive (true);
		soundScript.PlayArmorSound ();
	}

	public void UnsetUntouchable () {
		untouchableAura.SetActive (false);
		soundScript.PlayArmorSound ();
	}

	public void SetFireArms () {
		foreach (GameObject o in fireEffects) {
			o.SetActive (true);
		}

		soundScript.PlayFireArmsSound ();
	}

	public void UnsetFireArms () {
		foreach (GameObject o in fireEffects) {
			o.SetActive (false);
		}
	}

	public void PowerBallBlown (GameObject powerBall) {
		foreach (Collider2D collider in partsColliders) {
			// Each part stops colliding with the power ball, so the ball passes through this
			// fighter.
			Physics2D.IgnoreCollision (collider, powerBall.GetComponent<Collider2D> ());
		}

		soundScript.PlayPowerBallSound ();
	}

	public void SetFillColor (Color color) {
		foreach (SpriteRenderer r in partsRenderers) {
			if (r.tag == "Fill") {
				r.color = color;
			}
		}
	}

	public void SetOutlineColor (Color color) {
		foreach (SpriteRenderer r in partsRenderers) {
			if (r.tag == "Outline") {
				r.color = color;
			}
		}
	}

	private bool IsPlayerOfClient () {
		// Convert.ToInt32 throws if the tag is not numeric, so this relies on the playerId tag set
		// in Awake and Start.
		return (GameController.Instance.Player.PlayerId == Convert.ToInt32 (gameObject.tag));
	}

	public void SetHats (int id) {
		// Id 0 keeps the default sprite. Any other id loads the sprite of that name onto a child
		// found by a path under this object's name; gloves and shorts do the same with _r and _l
		// suffixes.
		if (id == 0) {
			return;
		}
		SpriteRenderer hatSprite = GameObject.Find (gameObject.name + "/Head/Hat").GetComponent<SpriteRenderer> ();
		hatSprite.sprite = SpriteHelper.LoadSpriteByName ("hats", id.ToString ());
	}

	public void SetGloves (int id) {
		if (id == 0) {
			return;
		}
		SpriteRenderer gloveSprite = GameObject.Find (gameObject.name + "/ArmLowerRight/Glove").GetComponent<SpriteRenderer> ();
		gloveSprite.sprite = SpriteHelper.LoadSpriteByName ("gloves", id.ToString () + "_r");
		SpriteRenderer gloveSprite2 = GameObject.Find (gameObject.name + "/ArmLowerLeft/Glove").GetComponent<SpriteRenderer> ();
		gloveSprite2.sprite = SpriteHelper.LoadSpriteByName ("gloves", id.ToString () + "_l");
	}

	public void SetShorts (int id) {
		if (id == 0) {
			return;
		}
		SpriteRenderer shortsSprite = GameObject.Find (gameObject.name + "/LegUpperRight/ShortsO").GetComponent<SpriteRenderer> ();
		shortsSprite.sprite = SpriteHelper.LoadSpriteByName ("shorts", id.ToString () + "_r");
		SpriteRenderer shortsSprite2 = GameObject.Find (gameObject.name + "/LegUpperRight/ShortsF").GetComponent<SpriteRenderer> ();
		shortsSprite2.sprite = SpriteHelper.LoadSpriteByName ("shorts", id.ToString () + "_r");
		SpriteRenderer shortsSprite3 = GameObject.Find (gameObject.name + "/LegUpperLeft/ShortsO").GetComponent<SpriteRenderer> ();
		shortsSprite3.sprite = SpriteHelper.LoadSpriteByName ("shorts", id.ToString () + "_l");
		SpriteRenderer shortsSprite4 = GameObject.Find (gameObject.name + "/LegUpperLeft/ShortsF").GetComponent<SpriteRenderer> ();
		shortsSprite4.sprite = SpriteHelper.LoadSpriteByName ("shorts", id.ToString () + "_l");
		SpriteRenderer shortsSprite5 = GameObject.Find (gameObject.name + "/Body/ShortsO").GetComponent<SpriteRenderer> ();
		// Ids 3041 and 3045 load the _l sprite for the body's ShortsO piece, while every other id
		// uses _m there.
		if (id == 3041 || id == 3045) {
			shortsSprite5.sprite = SpriteHelper.LoadSpriteByName ("shorts", id.ToString () + "_l");
		} else {
			shortsSprite5.sprite = SpriteHelper.LoadSpriteByName ("shorts", id.ToString () + "_m");
		}
		SpriteRenderer shortsSprite6 = GameObject.Find (gameObject.name + "/Body/ShortsF").GetComponent<SpriteRenderer> ();
		shortsSprite6.sprite = SpriteHelper.LoadSpriteByName ("shorts", id.ToString () + "_m");
	}

	public void LifeChanged (float life) {
		int bloodPartsIterator = 0;
		float min = 0;
		float max = 0;
		// Each blood renderer's sort order selects a life range from min to max. A renderer whose
		// order matches no case keeps the previous blood renderer's range.
		foreach (SpriteRenderer r in partsRenderers) {
			if (r.tag.Equals ("Blood")) {
				Sprite spriteToCut = new Sprite ();
				Rect rectToCut = r.sprite.rect;
				if ((r.sortingOrder == 54) || (r.sortingOrder == 52)) {
					min = 0;
					max = 0.03f;
				}
				if ((r.sortingOrder == 53) || (r.sortingOrder == 51)) {
					min = 0.03f;
					max = 0.21f;
				}
				if ((r.sortingOrder == 50) || (r.sortingOrder == 49)) {
					min = 0.21f;
					max = 0.46f;
				}
				if ((r.sortingOrder == 50) || (r.sortingOrder == 49)) {
					min = 0.21f;
					max = 0.46f;
				}
				if ((r.sortingOrder == 48) || (r.sortingOrder == 46)) {
					min = 0.46f;
					max = 0.49f;
				}
				if ((r.sortingOrder == 47) || (r.sortingOrder == 45)) {
					min = 0.49f;
					max = 0.64f;
				}
				if ((r.sortingOrder == 44) || (r.sortingOrder == 43)) {
					min = 0.64f;
					max = 0.85f;
				}
				if (r.sortingOrder == 42) {
					min = 0.85f;
					max = 0.89f;
				}
				if (r.sortingOrder == 41) {
					min = 0.89f;
					max = 1f;
				}
				float factor = max - min;
				// Fill is how far life has moved through the range, clamped to 0..1. For order 43
				// (min 0.64, max 0.85), life 0.745 gives 0.105 / 0.21 = 0.5, which keeps half the
				// original height. Life at or below 0.64 gives 0.
				float fill = (life - min) / factor;

				fill = Mathf.Max (fill, 0);
				fill = Mathf.Min (fill, 1);
				// The counter walks the heights from Awake in the same renderer order, so the nth
				// blood renderer uses the nth original height.
				rectToCut.height = (float)partsBloodRendererHeights [bloodPartsIterator++] * fill;

				float pFactor = 0;
				if (fill > 0) {
					// The pivot is raised as the fill shrinks so the cut sprite stays in place; at
					// fill 0.5 the pivot y is 1.
					pFactor = 0.5f / fill;
				}
				spriteToCut = Sprite.Create (r.sprite.texture, rectToCut, new Vector2 (0.5f, pFactor), 100f);

				SpriteRenderer sr = r.gameObject.GetComponent<SpriteRenderer> ();
				sr.sprite = spriteToCut;
			}
		}
	}

	public void SetBig () {
		bigDelta = 0;
		big = true;
		small = false;
		float natCoef = 0.5f;
		int i = 0;
		foreach (Rigidbody2D r in partsRigidbodies) {
			// Scale is set to an absolute 0.5 times 1.5, and each part's offset from the body's
			// position at that moment grows 1.5 times with it.
			r.transform.localScale = new Vector3 (natCoef * resizeCoef, natCoef * resizeCoef, 1f);
			Vector3 partPosition = r.transform.position;
			Vector3 bodyPosition = bodyRigidBody.transform.position;
			Vector3 offset = partPosition - bodyPosition;
			r.transform.position = offset * resizeCoef + bodyPosition;
		}
		foreach (SpringJoint2D sj in partsDistanceJoints) {
			// With bigLvl 1, a recorded distance of 0.4 becomes 0.6.
			sj.distance = (float) distancesDistanceJoints [i] * resizeCoef * bigLvl;
			i++;
		}
		soundScript.PlayUpSound ();
	}

	public void UnsetBig () {
		big = false;
		float natCoef = 0.5f;
		int i = 0;
		foreach (Rigidbody2D r in partsRigidbodies) {
			r.transform.localScale = new Vector3 (natCoef, natCoef, 1f);
			Vector3 partPosition = r.transform.position;
			Vector3 bodyPosition = bodyRigidBody.transform.position;
			Vector3 offset = partPosition - bodyPosition;
			// Dividing each offset by 1.5, measured from the body's current position, undoes
			// SetBig's spread, and the springs return to their recorded distances.
			r.transform.position = offset / resizeCoef + bodyPosition;
		}
		foreach (SpringJoint2D sj in partsDistanceJoints) {
			sj.distance = (float) distancesDistanceJoints [i];
			i++;
		}
	}

	public void SetSmall () {
		smallDelta = 0;
		small = true;
		float natCoef = 0.5f;
		int i = 0;
		// Scale becomes 0.5 / 1.5 ≈ 0.33 and part offsets shrink by 1.5. Springs become the
		// recorded distance / 1.5 / smallLvl, and each part's mass drops to 0.9.
		foreach (Rigidbody2D r in partsRigidbodies) {
			r.transform.localScale = new Vector3 (natCoef / resizeCoef, natCoef / resizeCoef, 1f);
			Vector3 partPosition = r.transform.position;
			Vector3 bodyPosition = bodyRigidBody.transform.position;
			Vector3 offset = partPosition - bodyPosition;
			r.transform.position = offset / resizeCoef + bodyPosition;
		}
		foreach (SpringJoint2D sj in partsDistanceJoints) {
			sj.distance = (float) distancesDistanceJoints [i] / resizeCoef / smallLvl;
			i++;
		}
		foreach (Rigidbody2D r in partsRigidbodies) {
			r.mass = 0.9f;	
		}
		soundScript.PlayDownSound ();
	}

	public void UnsetSmall () {
		small = false;
		float natCoef = 0.5f;
		int i = 0;
		big = false;
		foreach (Rigidbody2D r in partsRigidbodies) {
			r.transform.localScale = new Vector3 (natCoef, natCoef, 1f);
			Vector3 partPosition = r.transform.position;
			Vector3 bodyPosition = bodyRigidBody.transform.position;
			Vector3 offset = partPosition - bodyPosition;
			// Multiplying by 1.5 undoes SetSmall's shrink; this method also clears big and
			// restores the default mass of 1.4.
			r.transform.position = offset * resizeCoef + bodyPosition;
		}
		foreach (SpringJoint2D sj in partsDistanceJoints) {
			sj.distance = (float) distancesDistanceJoints [i];
			i++;
		}
		foreach (Rigidbody2D r in partsRigidbodies) {
			r.mass = mass;	
		}
	}

	public void SetHeavy () {
		heavyDelta = 0;
		heavy = true;
		foreach (Rigidbody2D r in partsRigidbodies) {
			// Mass 4 is about 2.9 times the default of 1.4. The sound plays, and OnGUI's red
			// overlay shows, only for the local client's own fighter.
			r.mass = 4;
		}
		if (IsPlayerOfClient ()) {
			soundScript.PlayPowerUpRedSound ();
		}
	}

	public void UnsetHeavy () {
		heavy = false;
		foreach (Rigidbody2D r in partsRigidbodies) {
			r.mass = mass;	
		}
	}

	public void SetFlexible () {
		flexibleDelta = 0;
		flexible = true;
		foreach (SpringJoint2D d in partsDistanceJoints) {
			d.enabled = false;
		}
		foreach (HingeJoint2D hj in partsHingeJoints) {
			hj.useLimits = false;
		}
	}

	public void UnsetFlexible () {
		flexible = false;
		foreach (SpringJoint2D d in partsDistanceJoints) {
			d.enabled = true;
		}
		foreach (HingeJoint2D hj in partsHingeJoints) {
			hj.useLimits = true;
		}
	}

	public void OnGUI () {
		if (IsPlayerOfClient ()) {
			if (heavy) {
				// A full-screen red tint at 0.2 alpha is drawn, then GUI.color is reset to white
				// so later GUI drawing is not tinted.
				GUI.color = new Color (1, 0, 0, 0.2f);
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Images.Instance.i_rect);
				GUI.color = new Color (1, 1, 1);
			}
		}
	}
}
