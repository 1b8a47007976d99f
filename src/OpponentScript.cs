/*
 * Drives a ragdoll from touch on the owning client and from forces on the host. The client maps a
 * touch to a target in level coordinates, inverts it while switched control is active, and sends
 * it by RPC only when it changes. The host rounds the received target, and each physics step
 * pushes the controllable part toward it with a force of fixed size. OnGUI draws the fading touch
 * marker, a dotted line from the head, kick and special indicators, power-up text and a red
 * overlay while switched.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class OpponentScript : Photon.MonoBehaviour {

	public Vector2 speed = new Vector2(50f, 50f);
	private Vector2 movement = new Vector2(0.0f, 0.0f);
	private Vector2 control = new Vector2(0.0f, 0.0f);

	private float levelWidth;
	private float levelHeight;

	private Vector2 touch = new Vector2(0.0f, 0.0f);

	public float touchDeltaTime = 1f;

	private float ortographicWidth;
	private float ortographicHeight;

	public GameObject controllablePart;
	public GameObject body;

	private Texture2D touchTexture;
	private Texture2D touchGuidingLineTexture;

	private bool controlling;

	private bool touchStartInside;

	private Texture2D specialIndicatorTexture;
	private Texture2D kickIndicatorTexture;

	private Vector2 lastSentControl = new Vector2(0f, 0f);

	private Queue<TimeQueuePositionItem> movementPoints = new Queue<TimeQueuePositionItem>();
	
	private Camera cam;
	private float ratio;

	private SoundsScript soundScript;

	private bool showingPowerUpInfo;

	private string powerUpInfoText = string.Empty;

	private Vector2 headPosInPx;

	void Start () {
		ratio = ScreenHelper.GetScreenRatio ();
		soundScript = GameObject.Find ("SoundsGameplay").GetComponent<SoundsScript> ();

		//Get the level size
		GameObject board = GameObject.Find ("Boundaries");
		BoundaryScript boardScript = board.GetComponent<BoundaryScript> ();
		levelWidth = boardScript.levelSize.x;
		levelHeight = boardScript.levelSize.y;

		cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		// Visible world width is aspect ratio times the full orthographic height: 1920 by 1080
		// with size 5 gives 17.78 by 10 units.
		ortographicWidth = ((float)cam.pixelWidth / cam.pixelHeight) * cam.orthographicSize * 2;
		ortographicHeight = cam.orthographicSize * 2;

		touchTexture = (Texture2D) Resources.Load ("touch", typeof(Texture2D));
		touchGuidingLineTexture = (Texture2D) Resources.Load ("guiding_line", typeof(Texture2D));

		specialIndicatorTexture = Resources.Load("icons/indicator_special", typeof(Texture2D)) as Texture2D;
		kickIndicatorTexture = Resources.Load("icons/indicator_kick", typeof(Texture2D)) as Texture2D;
	}

	void Update () {
		touchDeltaTime += Time.deltaTime;
		bool hasTouch = Input.touchCount > 0;
		if(hasTouch && IsPlayerOfClient() && !GameController.Instance.IsGameServer()) {
			// A touch that began inside keeps steering even after it slides into the side margins.
			if(IsInsideGamePlayArea() || touchStartInside) {
				control = calculateControl();
				touchDeltaTime = 0;

				// touchStartInside is set only on the first controlling frame, while controlled is
				// still false.
				if(!GameController.Instance.Player.controlled) {
					touchStartInside = true;
				}
				GameController.Instance.Player.controlled = true;
			}
		}
		// Releasing every touch clears the target and the latch.
		if(!hasTouch && IsPlayerOfClient() && !GameController.Instance.IsGameServer()) {
			control = new Vector2(0f, 0f);
			GameController.Instance.Player.controlled = false;
			touchStartInside = false;
		}
		// Inverted control lasts 10 seconds after SetSwitchedControl, measured by switchedDelta.
		// Only the client inverts what it computes; the host steers by what it was sent.
		if(switched && IsPlayerOfClient() && !GameController.Instance.IsGameServer()) {
			control = -control;
		}
		switchedDelta += Time.deltaTime;
		if(switched && switchedDelta > 10) {
			UnsetSwitchedControl();
		}
	}

	void FixedUpdate() {
		if(GameController.Instance.IsGameServer() && !IsPlayerOfClient()) {
			// A target at the origin applies no force.
			if(control.x != 0 || control.y != 0) {
				float x = control.x;
				float y = control.y;
			
				// Dividing by the distance to the target gives a unit direction, so the force
				// does not grow with distance.
				float distance = Mathf.Sqrt(
					(controllablePart.transform.position.x - x) * (controllablePart.transform.position.x - x) +
					(controllablePart.transform.position.y - y) * (controllablePart.transform.position.y - y)
				);
				// Example: part at (0,0) and target (3,4) give distance 5 and direction (0.6,0.8);
				// with speed (50,50) the force is (450,600).
				float steerX = - (controllablePart.transform.position.x - x) / distance;
				float steerY = - (controllablePart.transform.position.y - y) / distance;
				
				
				movement = new Vector2(
				   speed.x * steerX,
				   speed.y * steerY
				);
				
				controllablePart.GetComponent<Rigidbody2D>().AddForce (movement * 15f);
			}
		}
		if(!GameController.Instance.IsGameServer() && IsPlayerOfClient() && GameController.Instance.Player.ControlEnabled) {
			// A frame without the primary button sends a zero target, which stops the host's
			// steering.
			if(Input.GetMouseButton(0))
				SendControl(control);
			else {
				SendControl(new Vector2(0, 0));
			}
			calculateHeadInPx();
		}
	}

	void SendControl(Vector2 m) {
		// Repeated values are not resent, so a touch held still costs one RPC.
		if(m.x != lastSentControl.x || m.y != lastSentControl.y) {
			photonView.RPC("UpdateControl", PhotonTargets.Others, GameController.Instance.Player.PlayerId, m.x, m.y);
			lastSentControl = m;
		}
	}

	[PunRPC]
	public void UpdateControl(int playerId, float x, float y) {
		if(GameController.Instance.IsGameServer()) {
			// Rounds to one decimal, so 1.234 becomes 1.2.
			control = new Vector2((float)System.Math.Round(x, 1), (float)System.Math.Round(y, 1));
		}
	}

	private Vector2 calculateControl() {
		float x = Input.touches[0].position.x;
		float y = Input.touches[0].position.y;
		// The horizontal position is clamped inside the 100*ratio pixel side margins, and the
		// vertical one to the screen.
		x = Mathf.Max(100 * ratio, x);
		x = Mathf.Min(Screen.width - 100 * ratio, x);
		y = Mathf.Max(0, y);
		y = Mathf.Min(Screen.height, y);
		
		// Screen pixels map to level coordinates centred on zero: a touch at mid-width gives 0,
		// and one at full width gives levelWidth/2.
		float controlX = x / Screen.width * levelWidth - levelWidth/2;
		float controlY = y / Screen.height * levelHeight - levelHeight/2;

		// While switched, the marker is mirrored through the screen centre, so it is drawn where
		// the inverted target points.
		if(switched) {
			touch = new Vector2(Screen.width - x, Screen.height - y);
		} else {
			touch = new Vector2(x, y);
		}

		return new Vector2(controlX, controlY);
	}

	private bool IsPlayerOfClient() {
		// The object's tag holds its player id as an integer.
		return GameController.Instance.Player.PlayerId == Convert.ToInt32(gameObject.tag);
	}

	private bool IsInsideGamePlayArea() {
		if(Input.touchCount == 0) {
			return false;
		}
		return Input.touches[0].position.x > 100 * ratio
			&& Input.touches[0].position.x < Screen.width - 100 * ratio;
	}

	public void OnGUI() {
		if(IsPlayerOfClient() && (control.x != 0 || control.y != 0)) {
			// Fades from 0.75 to 0 within 0.375 s after the last controlling touch.
			float alpha = Mathf.Max(0.75f - touchDeltaTime * 2, 0);
			
			GUI.color = new Color(1, 1, 1, alpha);
			
			// touch uses screen coordinates with y pointing up, while GUI rectangles count y
			// downward, hence Screen.height - touch.y.
			GUI.DrawTexture(new Rect(touch.x - 40 * ratio, Screen.height - touch.y - 40 * ratio, 80 * ratio, 80 * ratio), touchTexture);
			
			GUI.color = new Color(1, 1, 1, 0.75f);
			drawGuidingLine();
		}
		if(!GameController.Instance.KicksDisabled && IsPlayerOfClient() && GameController.Instance.Player.isKickCharged()) {
			// Pulses between 0.3 and 1.0 opacity.
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 5)) * 0.7f + 0.3f);
			GUI.DrawTexture(new Rect(headPosInPx.x-40 * ratio, headPosInPx.y - 25 * ratio, 24 * ratio, 24 * ratio), kickIndicatorTexture);
		}

		if(!GameController.Instance.SpecialsDisabled && IsPlayerOfClient() && GameController.Instance.SpecialSkill.Enabled) {
			GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * 5)) * 0.7f + 0.3f);
			GUI.DrawTexture(new Rect(headPosInPx.x-40 * ratio, headPosInPx.y + 5 * ratio, 24 * ratio, 24 * ratio), specialIndicatorTexture);
		}
		GUI.color = new Color(1, 1, 1, 1);
		if(showingPowerUpInfo) {
			GUI.Label (new Rect(headPosInPx.x-40 * ratio, headPosInPx.y - 60 * ratio, 80 * ratio, 24 * ratio), powerUpInfoText, Styles.Instance.powerUpStyle);
		}

		if(IsPlayerOfClient() && switched) {
			GUI.color = new Color(1, 0, 0, 0.2f);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Images.Instance.i_rect);
			GUI.color = new Color(1, 1, 1, 1);
		}
	}

	private void calculateHeadInPx() {
		// World to GUI pixels relative to the camera centre; y is flipped for the top-left GUI
		// origin. Only the client's FixedUpdate refreshes it.
		float x = ((controllablePart.transform.position.x - cam.transform.position.x) * cam.pixelWidth / ortographicWidth) + cam.pixelWidth / 2;
		float y = cam.pixelHeight - (((controllablePart.transform.position.y - cam.transform.position.y) * cam.pixelHeight / ortographicHeight) + cam.pixelHeight / 2);
		headPosInPx = new Vector2(x, y);
	}

	private void drawGuidingLine() {
		Vector2 end = new Vector2(touch.x, Screen.height - touch.y);
		float distance = Vector2.Distance(end, headPosInPx);
		Vector2 start;
		start = headPosInPx;
		Vector2 d = end - start;
		// One dot per 20 pixels, skipping the first two and last three steps so the line stops
		// short of both ends: 200 px gives iter 10 and dots from 20% to 70% of the way.
		int iter = Mathf.RoundToInt(distance / 20);
		for(int i = 2; i <= iter - 3; i++) {
			GUI.DrawTexture(new Rect(start.x -2 * ratio + (float)i / iter * d.x, start.y -2 * ratio + (float)i / iter * d.y, 4 * ratio, 4 * ratio), touchGuidingLineTexture);
		}
	}

	private float switchedDelta;
	private bool switched;
	/// <summary>
	/// Calling again restarts the 10 s timer counted in Update.
	/// </summary>
	public void SetSwitchedControl() {
		switchedDelta = 0;
		switched = true;
		if(IsPlayerOfClient()) {
			soundScript.PlayPowerUpRedSound();
		}
	}

	public void UnsetSwitchedControl() {
		switched = false;
	}

	public void ShowPowerUpInfo(string info) {
		showingPowerUpInfo = true;
		powerUpInfoText = info;
		// Cancelling the pending hide lets a new message stay for its full 3 s.
		CancelInvoke("HidePowerUpInfo");
		Invoke("HidePowerUpInfo", 3f);
	}

	public void HidePowerUpInfo() {
		showingPowerUpInfo = false;
	}

}
