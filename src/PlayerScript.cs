/*
 * Moves the local player's part toward the first touch and draws its touch feedback. Update, on
 * the client whose PlayerId matches this object's tag and only when IsGameServer is true, turns
 * the touch into a world-space target in control. FixedUpdate queues that target each physics step
 * and pushes the part toward each queued point once it is 0.1 s old. OnGUI draws a fading marker,
 * a dotted line from the head's screen position (set in FixedUpdate) to the touch, kick and
 * special indicators, the power-up label and a red overlay. SetSwitchedControl reverses the
 * control for 10 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerScript : Photon.MonoBehaviour
{

    /// <summary>
    /// Per-axis scale of the unit direction in CalculateMovement.
    /// </summary>
    public Vector2 speed = new Vector2(50, 50);
    private Vector2 movement = new Vector2( 0, 0 );
    private Vector2 control = new Vector2( 0, 0);
    private Vector2 touch = new Vector2(0, 0);

    private Vector2 lastSentMovement = new Vector2( 0, 0 );

    private float levelWidth;
    private float levelHeight;

    private float ortographicWidth;
    private float ortographicHeight;

    public GameObject controllablePart;
    public GameObject head;
    public GameObject body;

    private Queue<TimeQueuePositionItem> movementPoints = new Queue<TimeQueuePositionItem>();

    /// <summary>
    /// Seconds since the last accepted touch; it drives the marker's fade in OnGUI.
    /// </summary>
    public float touchDeltaTime = 1;
    private Texture2D touchTexture;
    private Texture2D touchGuidingLineTexture;
	private bool controlling = false;
	/// <summary>
	/// Once a touch begins inside the play area it keeps steering even when the finger moves into
	/// the side margins.
	/// </summary>
	private bool touchStartInside;

    private Texture2D specialIndicatorTexture;
    private Texture2D kickIndicatorTexture;
    private string powerUpInfoText = string.Empty;

    private Camera cam;

    private float ratio;

    private SoundsScript soundScript;

    private bool showingPowerUpInfo = false;

    private Vector2 headPosInPx;

    private float switchedDelta = 0;
    private bool switched = false;

    void Start ()
    {
        ratio = ScreenHelper.GetScreenRatio();

        soundScript = GameObject.Find("SoundsGameplay").GetComponent<SoundsScript>();

        GameObject boundaries = GameObject.Find("Boundaries");
        BoundaryScript boundaryScript = boundaries.GetComponent<BoundaryScript>();

        levelWidth = boundaryScript.levelSize.x;
        levelHeight = boundaryScript.levelSize.y;

        cam = GameObject.Find("Main Camera").GetComponent<Camera>();

        // Aspect ratio times the full view height; e.g. 1920x1080 with size 5 gives 10 high and
        // about 17.78 wide.
        ortographicWidth = cam.pixelWidth / (float)cam.pixelHeight * cam.orthographicSize * 2;
        ortographicHeight = cam.orthographicSize * 2;

        touchTexture = (Texture2D)Resources.Load("touch", typeof(Texture2D));
        touchGuidingLineTexture = (Texture2D)Resources.Load("guiding_line", typeof(Texture2D));

        specialIndicatorTexture = Resources.Load("icons/indicator_special", typeof(Texture2D)) as Texture2D;
        kickIndicatorTexture = Resources.Load("icons/indicator_kick", typeof(Texture2D)) as Texture2D;
    }

    void Update ()
    {
        touchDeltaTime += Time.deltaTime;
        bool hasTouch = Input.touchCount > 0;
        if (hasTouch && IsPlayerOfClient() && GameController.Instance.IsGameServer())
        {
            if(IsInsideGamePlayArea() || touchStartInside) {
                control = CalculateControl();
                this.touchDeltaTime = 0;

                // Player.controlled is false only on the first frame of a touch, so this records
                // where the touch started.
                if(!GameController.Instance.Player.controlled) {
                    touchStartInside = true;
                }

                GameController.Instance.Player.controlled = true;

            }
        }

        // A zero control also hides the marker and stops FixedUpdate from queueing points.
        if(!hasTouch && IsPlayerOfClient() && GameController.Instance.IsGameServer()) {
			control = new Vector2(0, 0);
			GameController.Instance.Player.controlled = false;
			touchStartInside = false;
		}

        if (switched) {
            // Negating the world-space target mirrors it through the world origin.
            control = -control;
        }

        switchedDelta += Time.deltaTime;
        if(switched && switchedDelta > 10) {
            UnsetSwitchedControl();
        }
    }

    private Vector2 CalculateMovement(Vector2 control) {
        float x = control.x;
        float y = control.y;

        float mag = Mathf.Sqrt((controllablePart.transform.position.x-x)*(controllablePart.transform.position.x-x)+(controllablePart.transform.position.y-y)*(controllablePart.transform.position.y-y));
        float xdelta = -(controllablePart.transform.position.x-x)/mag;
        float ydelta = -(controllablePart.transform.position.y-y)/mag;

        // Unit direction from the part to the target times speed, rounded to one decimal; part (0,
        // 0), target (3, 4) gives mag 5 and (30, 40). A target on the part gives mag 0 and NaN
        // components.
        return new Vector2( (float)System.Math.Round(speed.x * xdelta, 1), (float)System.Math.Round(speed.y * ydelta, 1));
    }

    private Vector2 CalculateControl() {
        float x = Input.touches[0].position.x;
        float y = Input.touches[0].position.y;

        // Clamped out of the 100*ratio pixel side margins and onto the screen.
        x = Mathf.Max (100*ratio, x);
        x = Mathf.Min (Screen.width-100*ratio, x);

        y = Mathf.Max (0, y);
        y = Mathf.Min (Screen.height, y);

        // Pixel to world mapping; x at half the pixel width gives the camera's x.
        float xc = x/cam.pixelWidth*ortographicWidth-ortographicWidth/2+cam.transform.position.x;
        float yc = y/cam.pixelHeight*ortographicHeight-ortographicHeight/2+cam.transform.position.y;

        if(switched) {
            // Mirrors the drawn marker through the screen center.
            touch = new Vector2(Screen.width - x, Screen.height - y);
        }else {
            touch = new Vector2(x, y);
        }

        return new Vector2( xc, yc);
    }

    void FixedUpdate()
    {
        if (GameController.Instance.IsGameServer() && IsPlayerOfClient() && GameController.Instance.Player.ControlEnabled)
        {
            // A target with either coordinate exactly 0 is not queued.
            if(Input.GetMouseButton(0) && control.x != 0 && control.y != 0) {
                movementPoints.Enqueue(new TimeQueuePositionItem(Time.time, control));
            }

            // Every point older than 0.1 s is applied in the same step, each as its own force.
            while(movementPoints.Count > 0 && Time.time-movementPoints.Peek().Time > 0.1f) {
                movement = CalculateMovement(movementPoints.Dequeue().Position);
                controllablePart.GetComponent<Rigidbody2D>().AddForce(movement * 15);
            }
        }

        calculateHeadInPx();
    }

    private bool IsPlayerOfClient() {
        // Convert.ToInt32 throws FormatException if the tag is not a number.
        return GameController.Instance.Player.PlayerId == System.Convert.ToInt32(this.gameObject.tag);
    }

    private bool IsInsideGamePlayArea() {
        if(Input.touchCount == 0) {
            return false;
        }
        return Input.touches[0].position.x > 100*ratio && Input.touches[0].position.x < Screen.width - 100*ratio;
    }


    public void OnGUI(){

        if(IsPlayerOfClient() && control.x != 0 && control.y != 0) {
            // Fades from 0.75 to 0 within 0.375 s after the last accepted touch.
            float alpha = Mathf.Max(0.75f - touchDeltaTime*2, 0);
            GUI.color = new Color(1,1,1,alpha);

            // GUI y runs down from the top, so the touch y is flipped.
            GUI.DrawTexture (new Rect (touch.x - 40*ratio, Screen.height - touch.y - 40*ratio, 80*ratio, 80*ratio), touchTexture);

            GUI.color = new Color(1,1,1,0.75f);

            drawGuidingLine();
        }

        if (!GameController.Instance.KicksDisabled && IsPlayerOfClient() && GameController.Instance.Player.isKickCharged()) {
            // Pulses alpha between 0.3 and 1.0.
            GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup*5)) * 0.7f + 0.3f);
            GUI.DrawTexture(new Rect(headPosInPx.x - 20 * 2 * ratio, headPosInPx.y - 12.5f * ratio - 12.5f * ratio, 24f * ratio, 24f * ratio), kickIndicatorTexture);

        }

        if (!GameController.Instance.SpecialsDisabled && IsPlayerOfClient() && GameController.Instance.SpecialSkill.Enabled) {
            GUI.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup*5)) * 0.7f + 0.3f);
            GUI.DrawTexture(new Rect(headPosInPx.x - 20 * 2 * ratio, headPosInPx.y + 5f * ratio, 24f * ratio, 24f * ratio), specialIndicatorTexture);
        }

        GUI.color = new Color(1, 1, 1, 1);

        if (showingPowerUpInfo) {
            GUI.Label(new Rect(headPosInPx.x - 40f * ratio, headPosInPx.y - 60f * ratio, 80f * ratio, 24f * ratio), powerUpInfoText, Styles.Instance.powerUpStyle);
        }

        if (IsPlayerOfClient() && switched) {
            GUI.color = new Color(1, 0, 0, 0.2f);

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Images.Instance.i_rect);
        }

        GUI.color = new Color(1, 1, 1, 1);
    }

    private void calculateHeadInPx() {
        float xInPx = (controllablePart.transform.position.x - cam.transform.position.x) * (cam.pixelWidth / ortographicWidth) + (cam.pixelWidth / 2);
        // Flipped for GUI coordinates, whose y grows downward.
        float yInPx = cam.pixelHeight - ((controllablePart.transform.position.y - cam.transform.position.y) * (cam.pixelHeight / ortographicHeight) + (cam.pixelHeight / 2));
        headPosInPx = new Vector2(xInPx, yInPx);
    }

    private void drawGuidingLine() {
        Vector2 touchPos = new Vector2(touch.x, Screen.height - touch.y);
        float dist = Vector2.Distance(touchPos, headPosInPx);

        Vector2 diff = touchPos - headPosInPx;

        // One dot per 20 pixels; the loop leaves out the first two and last three, so dist 200
        // gives dots at 20% to 70% of the way.
        int times = Mathf.RoundToInt(dist / 20);

        //luodaan viiva
        for (int i = 2; i <= times-3; ++i) {
            GUI.DrawTexture((new Rect(headPosInPx.x - 2 * ratio + i / (float)times * diff.x, headPosInPx.y - 2 * ratio + i / (float)times * diff.y, 4 * ratio, 4 * ratio)), touchGuidingLineTexture);
        }
    }

    public void SetSwitchedControl() {
        switchedDelta = 0;
        switched = true;

        if (IsPlayerOfClient()) {
            soundScript.PlayPowerUpRedSound();
        }
    }

    public void UnsetSwitchedControl() {
        switched = false;
    }

    public void ShowPowerUpInfo(string info) {
        showingPowerUpInfo = true;
        powerUpInfoText = info;
        // The label hides 3 seconds after the last call.
        CancelInvoke("HidePowerUpInfo");
        Invoke("HidePowerUpInfo", 3);
    }

    public void HidePowerUpInfo() {
        showingPowerUpInfo = false;
    }
}
