/*
 * Drives a ragdoll built from child sprites, colliders, rigidbodies and spring joints: it tints
 * parts by tag, makes the controllable part hop upward every three seconds, and applies six
 * special effects by id. Awake and Start gather the parts into lists and record each joint's
 * original distance in the same order, which SetBig, SetSmall and SetNormal index into when they
 * rescale parts around the body rigidbody. FireSpecial resets alpha, the aura and the fire
 * particles shared between effects before applying a new one.
 */
using UnityEngine;
using System.Collections;

public class RagdollColorScript : MonoBehaviour {

	ArrayList partsRenderers = new ArrayList();

	float angularDrag = 1;
	float drag = 0.7f;
	float mass = 1.4f;
	ArrayList partsColliders = new ArrayList();
	ArrayList partsRigidbodies = new ArrayList();
	/// <summary>
	/// Starts at 0, so the first hop comes once Time.time passes three seconds.
	/// </summary>
	float lastJumpTime;
	public GameObject controllablePart;
	private Rigidbody2D controllablePartRigidBody;
	/// <summary>
	/// Last known position of the controllable part with this object's z; specials spawn here.
	/// </summary>
	Vector3 position = new Vector3();
	private GameObject untouchableAura;
	ArrayList fireEffects = new ArrayList();
	private SoundsScript soundScript;
	ArrayList partsDistanceJoints = new ArrayList();
	ArrayList distancesDistanceJoints = new ArrayList();
	public GameObject invisibilityEffect;
	/// <summary>
	/// Shared factor for resizing part scale, body offsets and joint distances.
	/// </summary>
	private float resizeCoef = 1.5f;
	bool big;
	float bigDelta;
	int bigLvl = 1;
	bool small;
	float smallDelta;
	int smallLvl = 1;

	private Rigidbody2D bodyRigidBody;

	// Use this for initialization
	void Awake () {
		partsRenderers = new ArrayList( gameObject.GetComponentsInChildren<SpriteRenderer>());
		partsColliders = new ArrayList (gameObject.GetComponentsInChildren<Collider2D> ());
		partsRigidbodies = new ArrayList (gameObject.GetComponentsInChildren<Rigidbody2D> ());
		partsDistanceJoints = new ArrayList (gameObject.GetComponentsInChildren<SpringJoint2D> ());
		int i = 0;
		foreach (Rigidbody2D rb in partsRigidbodies) {
			rb.angularDrag = angularDrag;
			rb.drag = drag;
			rb.mass = mass;
			// The second rigidbody in child order becomes the pivot body for resizing, so the
			// hierarchy must keep it in that position.
			if (i == 1) {
				bodyRigidBody = rb;
			}
			i++;
		}
	}

	void Start () {
		soundScript = GameObject.Find ("SoundsGameplay").GetComponent<SoundsScript> ();
		// Visits each ordered pair, so both directions are set; 10 colliders mean 90 calls, and
		// parts of one ragdoll never collide with each other.
		foreach (Collider2D c1 in partsColliders) {
			foreach (Collider2D c2 in partsColliders) {
				if (!c1.Equals(c2)) {
					Physics2D.IgnoreCollision(c1, c2, true);
				}
			}
		}

		foreach (Rigidbody2D rb in partsRigidbodies) {
			rb.angularDrag = angularDrag;
			rb.drag = drag;
			rb.mass = mass;
		}

		foreach (SpriteRenderer r in partsRenderers) {
			r.castShadows = true;
		}
		controllablePartRigidBody = controllablePart.GetComponent<Rigidbody2D> ();
		ParticleSystem[] particles = gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem p in particles) {
			if (p.name == "AuraEffect") {
				untouchableAura = p.gameObject;		
			}
			if (p.name == "FireEffect") {
				fireEffects.Add(p.gameObject);		
			}
		}
		// Requires a child particle system named AuraEffect, found above.
		untouchableAura.SetActive (false);
		foreach (object o in fireEffects) {
			((GameObject)o).SetActive(false);
		}
		foreach (SpringJoint2D joint in partsDistanceJoints) {
			// Distances are stored in the order of partsDistanceJoints so the resize methods can
			// pair them by index.
			distancesDistanceJoints.Add(joint.distance);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time - lastJumpTime > 3.0f) {
			if (controllablePart != null && controllablePartRigidBody != null) {
				// An upward impulse of 30 along y, applied once per interval rather than per
				// frame.
				controllablePartRigidBody.AddForce(new Vector2(0, 30), ForceMode2D.Impulse);
			}
			lastJumpTime = Time.time;	
		}
		if (controllablePartRigidBody != null) {
			// Keeps this object's z, used by the power ball spawn.
			position = new Vector3(controllablePartRigidBody.position.x, controllablePartRigidBody.position.y, gameObject.transform.position.z);
		}
	}

	public void SetFillColor(Color color) {
		foreach (SpriteRenderer r in partsRenderers) {
			// Only renderers tagged Fill change; SetOutlineColor does the same for Outline.
			if (r.tag == "Fill") {
				r.color = color;
			}
		}
	}
	
	public void SetOutlineColor(Color color) {
		foreach (SpriteRenderer r in partsRenderers) {
			if (r.tag == "Outline") {
				r.color = color;
			}
		}
	}

	public void FireSpecial(int specialId) {
		if (specialId == 0) // power ball
		{
			// SetNormal undoes a big or small resize before this special applies.
			SetNormal();
			untouchableAura.SetActive(false);
			foreach (SpriteRenderer r in partsRenderers)
			{
				Color oldColor = r.color;
				oldColor.a = 1.0f;
				r.color = oldColor;
			}
			foreach (object o in fireEffects) {
				((GameObject)o).SetActive(false);
			}
		
			//blow effect
			GameObject powerBall = (GameObject)Instantiate(Resources.Load("PowerBall", typeof(GameObject)), position, new Quaternion());
			foreach (Collider2D c in partsColliders) {
				// The ball gets no contacts with this ragdoll's parts, so it never collides with
				// the ragdoll that fired it.
				Physics2D.IgnoreCollision(c, powerBall.GetComponent<Collider2D>(), true);
			}
			soundScript.PlayPowerBallSound();

		} else if (specialId == 1) // armor
		{
			SetNormal();
			foreach (SpriteRenderer r in partsRenderers)
			{
				Color oldColor = r.color;
				oldColor.a = 1.0f;
				r.color = oldColor;
			}
			foreach (object o in fireEffects) {
				((GameObject)o).SetActive(false);
			}
			untouchableAura.SetActive(true);
			soundScript.PlayArmorSound ();
		} else if (specialId == 2) { // invisibility
			SetNormal();
			untouchableAura.SetActive(false);
			foreach (object o in fireEffects) {
				((GameObject)o).SetActive(false);
			}
			// Alpha 0 on every part is the invisibility; every other branch sets alpha back to 1.
			foreach (SpriteRenderer r in partsRenderers)
			{
				Color oldColor = r.color;
				oldColor.a = 0.0f;
				r.color = oldColor;
			}
			GameObject effect = CFX_SpawnSystem.GetNextObject(invisibilityEffect, true);
			effect.transform.position = new Vector3(position.x, position.y, -5);
			soundScript.PlayInvisibleInSound();
		} else if (specialId == 3) // fire
		{
			SetNormal();
			untouchableAura.SetActive(false);
			foreach (SpriteRenderer r in partsRenderers)
			{
				Color oldColor = r.color;
				oldColor.a = 1.0f;
				r.color = oldColor;
			}
			foreach (object o in fireEffects) {
				((GameObject)o).SetActive(true);
			}
			soundScript.PlayFireArmsSound();
		} else if (specialId == 4) // skull 1 - big
		{
			untouchableAura.SetActive(false);
			foreach (SpriteRenderer r in partsRenderers)
			{
				Color oldColor = r.color;
				oldColor.a = 1.0f;
				r.color = oldColor;
			}
			foreach (object o in fireEffects) {
				((GameObject)o).SetActive(false);
			}
			// Skull branches skip SetNormal and resize straight from the current size.
			SetBig();
		} else if (specialId == 5) // skull 2 - small
		{
			untouchableAura.SetActive(false);
			foreach (SpriteRenderer r in partsRenderers)
			{
				Color oldColor = r.color;
				oldColor.a = 1.0f;
				r.color = oldColor;
			}
			foreach (object o in fireEffects) {
				((GameObject)o).SetActive(false);
			}
			SetSmall();
		}
	}

	/// <summary>
	/// Part scale 0.5 is normal; here it becomes 0.75, and offsets from the body grow 1.5 times
	/// with it. Example: offset 2 becomes 3.
	/// </summary>
	public void SetBig() {
		big = true;
		small = false;
		int i = 0;
		foreach (Rigidbody2D rb in partsRigidbodies)
		{
			rb.transform.localScale = new Vector3(0.5f * resizeCoef, 0.5f * resizeCoef, 1);
			Vector3 partPosition = rb.transform.position;
			Vector3 bodyPosition = bodyRigidBody.transform.position;
			Vector3 offset = partPosition - bodyPosition;
			// The body, at offset zero, stays in place while the other parts move outward around
			// it.
			rb.transform.position = offset * resizeCoef + bodyPosition;
		}
		foreach (SpringJoint2D joint in partsDistanceJoints)
		{
			// With bigLvl 1, a recorded distance of 2 becomes 3; always computed from the recorded
			// originals.
			joint.distance = (float)distancesDistanceJoints[i] * resizeCoef * bigLvl;
			i++;
		}
		foreach (Rigidbody2D rb in partsRigidbodies)
		{
			// Restores the normal mass, which SetSmall lowers.
			rb.mass = mass;
		}
		soundScript.PlayUpSound ();
	}

	/// <summary>
	/// Scale drops to 0.5/1.5 ≈ 0.33 and offsets from the body shrink with it; joints become
	/// original / 1.5 / smallLvl and mass 0.9.
	/// </summary>
	public void SetSmall() {
		// Does not clear big, so SetNormal after SetSmall treats the ragdoll as small.
		small = true;
		int i = 0;
		foreach (Rigidbody2D rb in partsRigidbodies)
		{
			rb.transform.localScale = new Vector3(0.5f / resizeCoef, 0.5f / resizeCoef, 1);
			Vector3 partPosition = rb.transform.position;
			Vector3 bodyPosition = bodyRigidBody.transform.position;
			Vector3 offset = partPosition - bodyPosition;
			rb.transform.position = offset / resizeCoef + bodyPosition;
		}
		foreach (SpringJoint2D joint in partsDistanceJoints)
		{
			// With smallLvl 1, a recorded distance of 3 becomes 2.
			joint.distance = (float)distancesDistanceJoints[i] / resizeCoef / smallLvl;
			i++;
		}
		foreach (Rigidbody2D rb in partsRigidbodies)
		{
			rb.mass = 0.9f;
		}
		soundScript.PlayDownSound ();
	}

	public void SetNormal() {
		// Already normal: nothing to undo, so repeated calls change nothing.
		if (!small && !big) return;
		// Offsets undo the resize that is set; SetBig clears small, so small means it was last.
		int i = 0;
		foreach (Rigidbody2D rb in partsRigidbodies)
		{
			rb.transform.localScale = new Vector3(0.5f, 0.5f, 1);
			Vector3 partPosition = rb.transform.position;
			Vector3 bodyPosition = bodyRigidBody.transform.position;
			Vector3 offset = partPosition - bodyPosition;
			// Example: after SetSmall an offset of 2 is about 1.33, and multiplying by 1.5 brings
			// it back to 2.
			rb.transform.position = offset * (small ? resizeCoef : 1 / resizeCoef) + bodyPosition;
		}
		foreach (SpringJoint2D joint in partsDistanceJoints)
		{
			// Reset to the recorded originals rather than divided back, so distances do not drift.
			joint.distance = (float)distancesDistanceJoints[i];
			i++;
		}
		foreach (Rigidbody2D rb in partsRigidbodies)
		{
			rb.mass = mass;
		}
		big = false;
		small = false;
	}
}
