/*
 * Sets up a computer-controlled ragdoll drawn in green and, each frame, points its ComputerScript
 * at the nearest player. Start gathers the child colliders, rigidbodies, spring joints and sprite
 * renderers, and stops the parts colliding with each other. It applies shared drag and mass, picks
 * the body and lower-leg rigidbodies by their place in the child order, sets sorting orders and
 * cuts blood sprites to zero height. FixedUpdate applies at most one queued kick per physics step
 * as a torque impulse on the body.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ToxicComputerScript : MonoBehaviour {

	private float angularDrag = 1f;
	private float drag = 0.7f;
	private float mass = 1.4f;
	private int playerId;

	private ArrayList partsColliders = new ArrayList();
	private ArrayList partsRigidbodies = new ArrayList();
	private ArrayList partsHingeJoints = new ArrayList();
	private ArrayList partsDistanceJoints = new ArrayList();
	private ArrayList distancesDistanceJoints = new ArrayList();
	private ArrayList partsRenderers = new ArrayList();
	private ArrayList partsBloodRenderers = new ArrayList();
	/// <summary>
	/// Original blood sprite heights, recorded in renderer order before each sprite is cut to zero
	/// height.
	/// </summary>
	private ArrayList partsBloodRendererHeights = new ArrayList();
	public float life;

	public enum PlayerAction {KICK_RIGHT, KICK_LEFT};
	private System.Collections.Generic.Queue<PlayerAction> actions = new System.Collections.Generic.Queue<PlayerAction>();
	private GLPlayer player;

	private Rigidbody2D bodyRigidBody;
	private Rigidbody2D leftLowerLegRigidBody;
	private Rigidbody2D rightLowerLegRigidBody;

	private GameObject untouchableAura;
	private SoundsScript soundScript;

	// Use this for initialization
	void Start () {
		partsColliders = new ArrayList(gameObject.GetComponentsInChildren<Collider2D>());
		partsRigidbodies = new ArrayList(gameObject.GetComponentsInChildren<Rigidbody2D>());
		partsHingeJoints = new ArrayList(gameObject.GetComponentsInChildren<HingeJoint2D>());
		partsDistanceJoints = new ArrayList(gameObject.GetComponentsInChildren<SpringJoint2D>());
		partsRenderers = new ArrayList(gameObject.GetComponentsInChildren<SpriteRenderer>());

		SetFillColor(new Color(0, 1, 0));
		SetOutlineColor(new Color (0,1,0));

		soundScript=GameObject.Find("SoundsGameplay").GetComponent<SoundsScript>();

		foreach(Collider2D c1 in partsColliders)
		{
			foreach(Collider2D c2 in partsColliders)
			{
				if(!c1.Equals(c2))
				{
					Physics2D.IgnoreCollision(c1, c2, true);
				}
			}
		}

		// disable physics for all players but the first one
		if(GameController.Instance.Player.PlayerId > 1)
		{
			// The test reads the local player's id from GameController, not this ragdoll's own id.
			foreach(Rigidbody2D rigidBody in partsRigidbodies)
			{
				rigidBody.isKinematic = true;
			}
		}
		
		int rigidbodyIndex = 0;
		foreach(Rigidbody2D rigidBody in partsRigidbodies)
		{
			rigidBody.angularDrag = angularDrag;
			rigidBody.drag = drag;
			rigidBody.mass = mass;

			// Indices follow GetComponentsInChildren order, so the prefab needs at least ten
			// rigidbodies in this hierarchy order. With fewer than two, bodyRigidBody stays null
			// and FixedUpdate and Update throw.
			if(rigidbodyIndex == 1) bodyRigidBody = rigidBody;
			if(rigidbodyIndex == 8) leftLowerLegRigidBody = rigidBody;
			if(rigidbodyIndex == 9) rightLowerLegRigidBody = rigidBody;

			rigidbodyIndex++;
		}

		foreach(SpriteRenderer r in partsRenderers)
		{
			r.castShadows = true;
		}

		// Outline and Fill sprites share one counter. If the first renderer is Outline it gets 2,
		// and a following Fill gets 3 + 20 = 23. Renderers with any other tag keep their own order
		// plus 100.
		int index = 1;
		foreach(SpriteRenderer r in partsRenderers)
		{

			if(r.tag.Equals("Outline"))
			{
				r.sortingOrder = ++index;
			}
			else if(r.tag.Equals("Fill"))
			{
				r.sortingOrder = ++index + 20;
			}
			if(!r.tag.Equals("Fill") && !r.tag.Equals("Outline"))
			{
				r.sortingOrder += 100;
			}

		}

		// Blood sprites are numbered from 41 upward on a separate counter.
		index = 40;
		foreach(SpriteRenderer r in partsRenderers)
		{
			if(r.tag.Equals("Blood"))
			{
				Sprite sprite = new Sprite();
				Rect rect = r.sprite.rect;
				partsBloodRendererHeights.Add(rect.height);
				rect.height = rect.height * 0;

				// The new sprite keeps the texture and width but has zero height, a pivot of (0.5,
				// 1.5) in normalized units and 100 pixels per unit.
				sprite = Sprite.Create(r.sprite.texture, rect, new Vector2(0.5f, 1.5f), 100);
				SpriteRenderer renderer = r.gameObject.GetComponent<SpriteRenderer>();
				renderer.sprite = sprite;

				renderer.sortingOrder = ++index;
				
			}
		}

		// Tags every part, and then the root object, with "0"; Unity throws if that tag isn't
		// defined in the project.
		SetupBodyPartsTags(0);

		gameObject.tag = this.playerId.ToString ();

		foreach(SpringJoint2D j in partsDistanceJoints)
		{
			distancesDistanceJoints.Add(j.distance);
		}
	}

	public void SetupBodyPartsTags(int playerId)
	{
		this.playerId = playerId;
		foreach(Rigidbody2D rigidbody in partsRigidbodies)
		{
			rigidbody.tag = playerId.ToString();
		}

		foreach(Collider2D c in partsColliders)
		{
			c.tag = playerId.ToString();
		}
	}
	
	void FixedUpdate () {

		if(actions.Count > 0)
		{
			PlayerAction action = actions.Dequeue ();
			if(action == PlayerAction.KICK_LEFT)
			{
				// Unity treats positive 2D torque as counterclockwise, so KICK_RIGHT spins the
				// body counterclockwise and KICK_LEFT clockwise.
				bodyRigidBody.AddTorque(-100, ForceMode2D.Impulse);
			}
			else if(action == PlayerAction.KICK_RIGHT)
			{
				bodyRigidBody.AddTorque(100, ForceMode2D.Impulse);
			}
		}

	}

	public void SetFillColor(Color color)
	{
		foreach(SpriteRenderer r in partsRenderers)
		{
			if(r.tag == "Fill")
			{
				r.color = color;
			}
		}
	}

	public void SetOutlineColor(Color color)
	{
		foreach(SpriteRenderer r in partsRenderers)
		{
			if(r.tag == "Outline")
			{
				r.color = color;
			}
		}
	}

	void Update()
	{
		Dictionary<int, GLPlayer> players = GameController.Instance.Players;
		Dictionary<int, GameObject> playersGameObjects = GameController.Instance.PlayersGameObjects;

		GLPlayer nearestPlayer = GameController.Instance.Player;
		GameObject nearestGameObject = GameController.Instance.PlayerGameObject;
		
		Vector2 ourPosition = new Vector2 (bodyRigidBody.transform.position.x, bodyRigidBody.transform.position.y);
		// The search starts at 100 units with the local player as the default, so if nobody is
		// closer than 100 the local player is chosen. On equal distances the first one found wins.
		float nearestDistance = 100;
		
		foreach(GLPlayer p in players.Values)
		{
			float d = Vector2.Distance (ourPosition, p.Position);
			if(d < nearestDistance)
			{
				nearestDistance = d;
				nearestPlayer = p;
				GameObject playerObject = null;
				playersGameObjects.TryGetValue (p.PlayerId, out playerObject);
				nearestGameObject = playerObject;
			}
		}

		// Requires a ComputerScript on the same object, fetched again every frame.
		ComputerScript script = gameObject.GetComponent<ComputerScript>();
		script.OpponentGameObject = nearestGameObject;
		script.Opponent = nearestPlayer;
	}
}
