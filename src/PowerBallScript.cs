/*
 * Expands an object by 0.1 scale per physics step, hides it at 1.5 and destroys it at 3.0, roughly
 * 15 and 30 steps from zero. FixedUpdate fixes each step's start and end scale and resets the
 * timer; Update interpolates between them per frame.
 */
using UnityEngine;
using System.Collections;

public class PowerBallScript : MonoBehaviour {

	private float scale;
	private float size = 1.5f;
	private float oldScale;
	private Vector3 oldScaleVector;
	private Vector3 scaleVector;
	private SpriteRenderer spriteRenderer;
	private float dt;

	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponentInChildren<SpriteRenderer> ();
		GameObject player = GameController.Instance.PlayerGameObject;
		ArrayList players = new ArrayList(player.GetComponentsInChildren<Collider2D>());
		GameObject car = GameObject.Find ("Car");
		if (car != null) {
			Collider2D[] cars = car.GetComponentsInChildren<Collider2D>();
			foreach (Collider2D c in cars) {
				Physics2D.IgnoreCollision(c, gameObject.GetComponent<Collider2D>(), true);
			}
		}
	}

	void Update() {
		dt += Time.deltaTime;
		// t is the elapsed fraction of the fixed step; the size check stops interpolation once
		// FixedUpdate has zeroed the scale, so the hidden ball stays at zero.
		float t = dt / Time.fixedDeltaTime;
		if (scale < size && t < 1) {
			gameObject.transform.localScale = Vector3.Lerp (oldScaleVector, scaleVector, t);
		}
	}

	void FixedUpdate() {
		dt = 0;
		oldScale = scale;
		scale += 0.1f;
		oldScaleVector = new Vector3 (oldScale, oldScale, 1);
		scaleVector = new Vector3 (scale, scale, 1);

		if (scale >= size) {
			spriteRenderer.sprite = null;
			gameObject.transform.localScale = new Vector3 ();
		}
		
		if (scale >= 3.0f) {
			Destroy(gameObject);
		}
	}
}
