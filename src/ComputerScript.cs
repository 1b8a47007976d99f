/*
 * Drives a computer-controlled fighter by filling a queue of per-physics-step actions and carrying
 * out at most one of them on each FixedUpdate. When the opponent's body is more than 2.5 units
 * away, it queues a chase toward it, or ten pushes away from a nearby arena border. When the
 * opponent is close, it queues ten kicking steps followed by ten idle steps. Each step it carries
 * out becomes a normalized force on the controllable part, an angular velocity on the body, or a
 * special-skill fire. The setters for the players and their objects must run before Start and
 * FixedUpdate read them, and IncommingHit and OutgoingHit replace the whole plan with 50 waits.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComputerScript : MonoBehaviour {

    public Vector2 speed = new Vector2(50, 50);
    private Vector2 movement = new Vector2(0, 0);
    private Vector2 control = new Vector2(0, 0);
    private Vector2 lastSentMovement = new Vector2(0,0);

    private Queue<TimeQueuePositionItem> movementPoints = new Queue<TimeQueuePositionItem> ();
	/// <summary>
	/// The plan shared by doAction and the hit handlers. doAction checks the situation on every
	/// call but refills the queue only once it has drained, so a 20-step kick-and-wait plan runs to
	/// the end before a new decision takes effect.
	/// </summary>
	private Queue<ComputerPlayerAction> actions = new Queue<ComputerPlayerAction> ();
	
    /// <summary>
    /// Used as half-extents: the border test compares positions with plus and minus levelWidth and
    /// levelHeight around the origin.
    /// </summary>
    private float levelWidth;
    private float levelHeight;

    private GameObject opponentGameObject;
    private GameObject playerGameObject;

    public GameObject body;
    public GameObject head;
    public GameObject controllablePart;
    public GameObject leg;

    private GameObject opponentControllablePart;
    private GameObject opponentHead;
    private GameObject opponentBody;

    private GLPlayer player;
    private GLPlayer opponent;

    private Rigidbody2D opponentBodyRigidBody;
    private Rigidbody2D controllablePartRigidBody, bodyRigidBody;

    private GLSpecialSkill specialSkill;

    private float timeDiff;

    private int kickingLevel = 3;

    private float lastActionTime;
    private Vector2 normal;
    /// <summary>
    /// These are defaults until the Player setter replaces them by speed level.
    /// generalSpeedMultiplier scales every push, and kickingSpeed is the magnitude of the body's
    /// angular velocity during a kick.
    /// </summary>
    private float generalSpeedMultiplier = 8.0f;
    private float kickingSpeed = 800;
    private float kickingSpeedMultiplierInterval = 0.5f;
    /// <summary>
    /// Holds the kick spin chosen on the latest close-range call; it is stored into queued actions
    /// only when the queue is refilled.
    /// </summary>
    private float angularVelocity;

    // Use this for initialization
    private void Start () {
        // Reads the arena size and caches rigidbodies. The opponent object needs a PlayerScript or
        // an OpponentScript so that opponentBody is set before its rigidbody is read.
        GameObject boundaries = GameObject.Find("Boundaries");
        BoundaryScript boundaryScript = boundaries.GetComponent<BoundaryScript>();

        levelWidth = boundaryScript.levelSize.x;
        levelHeight = boundaryScript.levelSize.y;

        // Requires opponentGameObject to be set before Start runs. Its setter has read the parts
        // already; they are read again here only from a PlayerScript that no OpponentScript
        // overrides, as the setter does.
        PlayerScript opponentPlayerScript = opponentGameObject.GetComponent<PlayerScript>();
        if (opponentPlayerScript != null && opponentGameObject.GetComponent<OpponentScript>() == null) {
            opponentControllablePart = opponentPlayerScript.controllablePart;
            opponentHead = opponentPlayerScript.head;
            opponentBody = opponentPlayerScript.body;
        }

        opponentBodyRigidBody = opponentBody.GetComponent<Rigidbody2D>();

        bodyRigidBody = body.GetComponent<Rigidbody2D>();
        controllablePartRigidBody = controllablePart.GetComponent<Rigidbody2D>();

        // specialSkill stays null when the player object has no SpecialSkillScript, and doAction
        // then never queues SPECIAL actions.
        SpecialSkillScript specialSkillScript = playerGameObject.GetComponent<SpecialSkillScript>();
        if (specialSkillScript != null) {
            specialSkill = specialSkillScript.SpecialSkillActivator;
        }
    }
	
    /// <summary>
    /// While the player has no life left, no step is taken and the queue is left untouched.
    /// </summary>
    private void FixedUpdate () {
        if (player != null && player.LifeRatioRemaining <= 0)
            return;

        doAction();
        timeDiff = 0;
    }

    public GameObject OpponentGameObject
    {
        get { return opponentGameObject; }
        // Reads the opponent's parts from a PlayerScript and then from an OpponentScript, so the
        // OpponentScript values win when both are present. The body rigidbody is cached at once,
        // so the object must carry one of these scripts.
        set {
            opponentGameObject = value;
            PlayerScript ps = opponentGameObject.GetComponent<PlayerScript>();
            if (ps != null)
            {
                opponentControllablePart = ps.controllablePart;
                opponentHead = ps.head;
                opponentBody = ps.body;
            }

            OpponentScript os = opponentGameObject.GetComponent<OpponentScript>();
            if (os != null) {
                opponentControllablePart = os.controllablePart;
                opponentHead = os.controllablePart;
                opponentBody = os.body;
            }

            opponentBodyRigidBody = opponentBody.GetComponent<Rigidbody2D>();
        }			
    }

    /// <summary>
    /// Plans when the queue is empty and then carries out one queued step. While debugging is on or
    /// the player's control is disabled, it returns before touching the queue.
    /// </summary>
    public void doAction () {
        if (GameController.DEBUGGING)
            return;

        if (!player.ControlEnabled) // not ready
        	return;

        lastActionTime = Time.time;

        Vector2 opponentBodyPosition = new Vector2(opponentBodyRigidBody.position.x, opponentBodyRigidBody.position.y);
        // An invisible opponent is treated as standing at the origin, so the AI heads for the
        // arena centre instead of the opponent's real position.
        if (opponent.Invisible)
            opponentBodyPosition = new Vector2();
        // For example, with the own body at (0,0), an opponent at (3,0) gives a distance of 3 >
        // 2.5, so the chase branch runs; an opponent at (2,0) selects the kick branch.
        if ( Vector2.Distance (
            opponentBodyPosition, bodyRigidBody.position
            ) > 2.5) {
            // CHASING //			

            float controlX = controllablePartRigidBody.position.x;
            float controlY = controllablePartRigidBody.position.y;
            // Inside the margin means |y| < |levelHeight − 1.5| and |x| < |levelWidth − 1.5|. With
            // levelWidth 10, a controllable part at x = 9 fails 9 < 8.5 and takes the border
            // branch.
            const float MIN_DIST_TO_BORDER = 1.5f;
            //if its away from border
            if (Mathf.Abs(controlY) < Mathf.Abs(levelHeight - MIN_DIST_TO_BORDER) && Mathf.Abs(controlX) < Mathf.Abs(levelWidth - MIN_DIST_TO_BORDER)) {
                if (actions.Count == 0) {
                    // Stores the raw offset to the opponent. Only its direction matters, because
                    // the step is normalized when it is carried out.
                    Vector3 playerDirection = opponentBodyPosition - bodyRigidBody.position;
                    actions.Enqueue(new ComputerPlayerAction(ComputerPlayerAction.ActionType.CHASING, 
                                                             new Vector2(playerDirection.x, playerDirection.y), 
                                                             0));

                    // While it is enabled, one special is queued behind each chasing action.
                    if (!GameController.Instance.SpecialsDisabled && specialSkill != null && specialSkill.Enabled)
                        actions.Enqueue(new ComputerPlayerAction(ComputerPlayerAction.ActionType.SPECIAL, new Vector2(), 0));
                }
            }
            else {
                //is too near border -> go away from border
                 if (actions.Count == 0) {
                    // The tests run bottom, top, left, right, so in a corner only the first match
                    // gives the push direction. If none matches, the direction stays zero; it then
                    // normalizes to NaN and the NaN test below skips the push.
                    Vector2 dodjeDirection = new Vector2();
                    if (controlY < -levelHeight + MIN_DIST_TO_BORDER) {
                        dodjeDirection = new Vector2(0, 2);
                    }
                    else if (controlY > levelHeight - MIN_DIST_TO_BORDER) {
                        dodjeDirection = new Vector2(0, -2);
                    }
                    else if (controlX < -levelWidth + MIN_DIST_TO_BORDER) {
                         dodjeDirection = new Vector2(2, 0);
                    }
                    else if (controlX > levelWidth - MIN_DIST_TO_BORDER) {
                         dodjeDirection = new Vector2(-2, 0);
                    }

                    for (int i=0; i<10; ++i)
                        actions.Enqueue (new ComputerPlayerAction(ComputerPlayerAction.ActionType.CHASING, 
                                                                dodjeDirection, 
                                                                0));
                 }
            }

        } 
        else {
            // KICKING OR WAITING //

            Vector2 kickingDirection = new Vector2();

            // Builds the body's local frame: the head offset from the body, rotated clockwise to
            // give (y, −x) on the right and counter-clockwise to give (−y, x) on the left.
            Vector2 kickingHeadVector = head.GetComponent<Rigidbody2D>().position - body.GetComponent<Rigidbody2D>().position;
            Vector2 kickingRightVector = new Vector2(kickingHeadVector.y, -kickingHeadVector.x);
            Vector2 kickingLeftVector = new Vector2(-kickingHeadVector.y, kickingHeadVector.x);

            // The perpendicular n of the body-to-opponent-head offset, together with c = −n·body,
            // makes n·p + c = 0 the line through the body toward the opponent's head.
            Vector2 opponentHeadTransformed = opponentHead.GetComponent<Rigidbody2D>().position - body.GetComponent<Rigidbody2D>().position;
            Vector2 opponentHeadNormalToBody = new Vector2(opponentHeadTransformed.y, -opponentHeadTransformed.x);

            //line param
            float opponentHeadNormalToBodyParamC = -opponentHeadNormalToBody.x * body.GetComponent<Rigidbody2D>().position.x - 
                                                    opponentHeadNormalToBody.y * body.GetComponent<Rigidbody2D>().position.y;

            // The sign of legValue tells which side of that line the leg is on. For example, with
            // the body at (0,0) and the opponent's head at (1,0), n = (0,−1) and c = 0. A leg at
            // (0,1) then gives −1, so the kick spins at −kickingSpeed along the right vector.
            float legValue = opponentHeadNormalToBody.x * leg.GetComponent<Rigidbody2D>().position.x + opponentHeadNormalToBody.y * leg.GetComponent<Rigidbody2D>().position.y + opponentHeadNormalToBodyParamC;
            if (legValue < 0)
            {
                angularVelocity = -kickingSpeed;
                kickingDirection = kickingRightVector;
            }
            else
            {
                angularVelocity = kickingSpeed;
                kickingDirection = kickingLeftVector;
            }

            // Side and spin are computed on every close-range call but saved only here. The refill
            // holds 10 kicking steps and 10 idle steps, 20 physics steps in all, even if the leg
            // moves meanwhile.
            if (actions.Count == 0)
            {
                for (int i=0; i<10; ++i) {
                    actions.Enqueue( 
                        new ComputerPlayerAction(ComputerPlayerAction.ActionType.KICKING, 
                                                 kickingDirection, 
                                                 angularVelocity));
                }
                
                 for (int i=0; i<10; ++i)
                     actions.Enqueue (new ComputerPlayerAction(ComputerPlayerAction.ActionType.WAITING, new Vector2(), 0)); 

                normal = new Vector2 ();
            }
        }

        // The queue cannot be empty here, because every branch above refills it when it finds it
        // empty.
        ComputerPlayerAction nextAction = actions.Dequeue();
        if (nextAction == null)
            return;

        if  (nextAction.Type == ComputerPlayerAction.ActionType.WAITING)
            return;

        // A SPECIAL entry is queued only after specialSkill has been checked to be non-null.
        if (nextAction.Type == ComputerPlayerAction.ActionType.SPECIAL) {
             specialSkill.Fire();
             return;
        }
        
        float x = nextAction.Position.x;
        float y = nextAction.Position.y;

        if (nextAction.Type == ComputerPlayerAction.ActionType.CHASING)
            normal = new Vector2(0,0);

        // Kicking steps push at 80% strength; chasing and dodging steps use full strength.
        float additionalVertical = 1;
        float additionalHorizontal = 1;

        if (nextAction.Type == ComputerPlayerAction.ActionType.KICKING) {
            //kicking phase
            additionalVertical = .8f;
            additionalHorizontal = .8f;
        }

        // Normalizing makes the push independent of distance. For example, at speed level 3
        // (multiplier 6), a chase toward (3,4) becomes (0.6, 0.8) × 6 = (3.6, 4.8), which is then
        // scaled by SpeedScale and by 15 in AddForce.
        float lengthOfX_Y = Mathf.Sqrt(x*x + y*y);
        float computerSpeedX = x / lengthOfX_Y;
        float computerSpeedY = y / lengthOfX_Y;
        
        Vector2 force = new Vector2(
            computerSpeedX * additionalHorizontal * generalSpeedMultiplier,
            computerSpeedY * additionalVertical  * generalSpeedMultiplier
        );

        force = force * player.SpeedScale;

        // A push is skipped only when both axes are 0; straight horizontal or vertical moves, such
        // as the border dodges, still push.
        if ((force.x != 0 || force.y != 0) &&
            !float.IsNaN(force.x) && !float.IsNaN(force.y)) {

            controllablePart.GetComponent<Rigidbody2D>().AddForce(
                ( force * 15) );
        }

        // Only kicking steps carry a non-zero angular value, and it replaces the body's angular
        // velocity instead of adding to it.
        if (nextAction.Angular != 0)
                body.GetComponent<Rigidbody2D>().angularVelocity = nextAction.Angular;
    }

    /// <summary>
    /// Drops any pending plan, including a queued special fire. The next 50 steps that are carried
    /// out do nothing, and planning resumes on the one after.
    /// </summary>
    public void IncommingHit() {
        // after the hit, the AI waits for 50 physics frames
        actions.Clear();
        for (int i=0; i<50; ++i)
            actions.Enqueue(new ComputerPlayerAction(ComputerPlayerAction.ActionType.WAITING, new Vector2(), 0));

    }

    /// <summary>
    /// Performs the same reset as IncommingHit: 50 waits replace whatever was queued.
    /// </summary>
    public void OutgoingHit() {
        actions.Clear();
        for (int i=0; i<50; ++i)
            actions.Enqueue(new ComputerPlayerAction(ComputerPlayerAction.ActionType.WAITING, new Vector2(), 0));
    }

    public GLPlayer Player {
        get { return player; }
        set {
            player = value;

            // The speed level picks the tuning for push multiplier and kick spin: 2 or less gives
            // 4 and 400, 3 gives 6 and 600, 4 gives 9 and 900, and 5 or more gives 12 and 1200.
            if (player.SpeedLvl <= 2)
            {
                generalSpeedMultiplier = 4.0f;
                kickingSpeed = 400;
                kickingSpeedMultiplierInterval = 0.3f;
            }
            if (player.SpeedLvl == 3)
            {
                generalSpeedMultiplier = 6.0f;
                kickingSpeed = 600;
                kickingSpeedMultiplierInterval = 0.4f;
            }
            if (player.SpeedLvl == 4)
            {
                generalSpeedMultiplier = 9.0f;
                kickingSpeed = 900;
                kickingSpeedMultiplierInterval = 0.5f;
            }
            if (player.SpeedLvl >= 5)
            {
                generalSpeedMultiplier = 12.0f;
                kickingSpeed = 1200;
                kickingSpeedMultiplierInterval = 0.6f;
            }
        }
    }

    /// <summary>
    /// doAction reads Invisible from this value on every step, so it must be assigned before the
    /// first FixedUpdate.
    /// </summary>
    public GLPlayer Opponent
    {
        get { return opponent; }
        set { opponent = value; }
    }

	/// <summary>
	/// Start looks up the SpecialSkillScript on this object, so it must be assigned before Start
	/// runs.
	/// </summary>
	public GameObject PlayerGameObject {
		get { return playerGameObject; }
		set { playerGameObject = value; }
	}
}
