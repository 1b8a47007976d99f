/*
 * Turns collision hits on a fighter into physics impulses and match statistics kept on
 * GameController. RPCs enter through LocalHit or RemoteHit, and RemoteHit first filters duplicates
 * through recentlyHit. Both then reach applyHit, which pushes the matching rigidbody, updates
 * incoming, outgoing, defense and combo counters, ends the game at zero life, and stamps the part
 * pair in recentHits. Rigidbodies and the isPlayer flag are set only on the owned view. Update on
 * that view drops the combo once its shrinking time window passes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HitsManager : Photon.MonoBehaviour {

    /// <summary>
    /// Filled only on the owned view, keyed by each child Rigidbody2D's tag parsed as an int, so
    /// every tag must be numeric and unique, or Start throws on Convert or Add.
    /// </summary>
    Dictionary<int, Rigidbody2D> rigidBodies = new Dictionary<int, Rigidbody2D>();

    /// <summary>
    /// Time of the last applied hit, used by recentlyHit as a 0.1 second throttle across all part
    /// pairs.
    /// </summary>
    float recentHitTime = 0f;

    /// <summary>
    /// The combo window is max(10 - 1 × Combo, 1) seconds: with Combo 3 it lasts 7 seconds, and
    /// from Combo 9 upward it stays at 1 second.
    /// </summary>
    public static float DEFAULT_COMBO_SECONDS = 10f;
    public static float DEFAULT_COMBO_STEP_SECONDS = 1f;

    private float hitTime;
    private float hitDeltaTime;

    /// <summary>
    /// Maps a (part, other part) pair, stored as a Vector2, to the Time.time of its last applied
    /// hit, and is written in both orders.
    /// </summary>
    Dictionary<Vector2, float> recentHits = new Dictionary<Vector2, float>();

    private GameController gameController;

    private bool isPlayer;

    private int maxCombo;

    void Start() {

        gameController = GameController.Instance;

        if (photonView.isMine) {

            ArrayList body = new ArrayList(gameObject.GetComponentsInChildren<Rigidbody2D>());

            foreach (Rigidbody2D currentRigidbody in body) {
                rigidBodies.Add(System.Convert.ToInt32(currentRigidbody.tag), currentRigidbody);
            }

            // Only the owned instance sets isPlayer, so only it runs the combo decay in Update.
            isPlayer = true;

        }

    }

    /// <summary>
    /// Lets applyHit count a combo only when two outgoing hits follow each other without an
    /// incoming hit on part 0 between them.
    /// </summary>
    private bool lastHitWasOutgoing = false;


    private float lastComboTime = 0f;

    /// <summary>
    /// Expects six boxed values in the order part, normal, impact, second part, second normal,
    /// second impact, and a wrong boxed type throws InvalidCastException at the cast.
    /// </summary>
    void Hit (object[] args) {

        int part = (int) args[0];
        Vector2 normal = (Vector2) args[1];
        float impact = (float)args[2];

        int part2 = (int) args[3];
        Vector2 normal2nd = (Vector2) args[4];
        float impact2nd = (float)args[5];

        if(recentlyHit(part, part2)) {
            return;
        }

        hitTime = Time.time;

    }

    /// <summary>
    /// No recentlyHit check runs here, so every LocalHit call is applied, and attackedPart becomes
    /// part2 in applyHit.
    /// </summary>
    [PunRPC]
    void LocalHit(int part, int attackedPart, Vector2 normal, float impact, int comboOpp) {

        applyHit(part, normal, impact, attackedPart, comboOpp);
    }


    /// <summary>
    /// Drops the hit when the same pair, in either order, was applied within 0.5 seconds or any hit
    /// within 0.1 seconds.
    /// </summary>
    [PunRPC]
    void RemoteHit(int part, int attackingPart, Vector2 normal, Vector2 normalReact, float impact, float impactReact, int comboOpp) {

        if(recentlyHit(part, attackingPart)) {
            return;
        }

        applyHit(part, normal, impact, attackingPart, comboOpp);
    }

    /// <summary>
    /// Part 0 on this side counts as an incoming hit and resets Combo; part2 0 counts as outgoing;
    /// both 0 count as a defense hit. For example, two outgoing hits in a row raise combos on the
    /// second and set Combo to 1.
    /// </summary>
    void applyHit(int part, Vector2 normal, float impact, int part2, int comboOpp) {

        Rigidbody2D rigidbody = null;

        // TryGetValue leaves rigidbody null for an unknown part or a non-owned view, whose
        // dictionary is empty, so only the owned view receives force.
        rigidBodies.TryGetValue(part, out rigidbody);

        if (rigidbody != null) {
            // The impulse is the normal scaled by impact: for example, normal (0, 1) with impact 5
            // gives (0, 5).
            rigidbody.AddForce(new Vector2(normal.x * impact, normal.y * impact), ForceMode2D.Impulse);
            Debug.DrawRay(rigidbody.transform.position, new Vector3(normal.x * impact, normal.y * impact, 0), Color.green, 5);
        }

        if(part == 0) {
            gameController.photonView.RPC("UpdatePlayerLife", PhotonTargets.Others, gameController.Player.Life);
            gameController.Report.incommingHits++;
            gameController.Player.Combo = 0;
            lastHitWasOutgoing = false;

        } 

        if(part2 == 0) {
            
            gameController.Report.outgoingHits++;
            // A combo is counted only when the previous hit was also outgoing; an incoming hit on
            // part 0 resets the flag.
            if(lastHitWasOutgoing) {
                gameController.Report.combos++;
                gameController.Player.Combo++;
                lastComboTime = Time.time;
                if(gameController.Report.maxCombo < gameController.Player.Combo) {
                    gameController.Report.maxCombo = gameController.Player.Combo;
                }
            } 
            lastHitWasOutgoing = true;

        }

        if(part == 0 && part2 == 0) {
            gameController.Report.defenseHits++;

        }

        // Player.Life is only read here, not reduced, so finishing depends on whatever lowered it
        // before this hit was applied.
        if(gameController.Player.Life <= 0) {

            gameController.GameFinished(gameController.Player.PlayerId);
            gameController.photonView.RPC("GameFinished", PhotonTargets.Others);
            gameController.PlayerGameObject.SendMessage("RagdollBreakUp");

        }

        
        
        // The pair is stamped even when no rigidbody matched, so duplicates are suppressed either
        // way.
        updateRecentHits(part, part2);
    }


    /// <summary>
    /// Returns true within 0.1 seconds of any applied hit, or within 0.5 seconds of this pair in
    /// either order. For example, pair (2,0) stamped at t = 3.0 blocks (0,2) at 3.3 but allows it
    /// at 3.6.
    /// </summary>
    private bool recentlyHit(int part1, int part2) {

        if(Time.time - recentHitTime < 0.1) {
            return true;
        }

        Vector2 key = new Vector2(part1, part2);

        float value = 0f;

        recentHits.TryGetValue(key, out value);

        // A missing key leaves value at 0, so an unseen pair passes once Time.time reaches 0.5.
        if(Time.time - value < 0.5) {
            return true;
        }

        Vector2 key2 = new Vector2(part2, part1);

        float value2 = 0f;

        recentHits.TryGetValue(key2, out value2);

        if(Time.time - value2 < 0.5) {
            return true;
        }

        
        return false;
    }




    /// <summary>
    /// Both orderings are stored so that a later lookup matches regardless of which side reports as
    /// attacker.
    /// </summary>
    void updateRecentHits(int part1, int part2) {

        recentHitTime = Time.time;

        Vector2 key = new Vector2(part1, part2);

        if(recentHits.ContainsKey(key)) {
            recentHits[key] = Time.time;
        } else {
            recentHits.Add(key, Time.time);
        }

        Vector2 key2 = new Vector2(part2, part1);

        if(recentHits.ContainsKey(key2)) {
            recentHits[key2] = Time.time;
        } else {
            recentHits.Add(key2, Time.time);
        }

    }

    void Update() {

        if(isPlayer) {

            // With Combo 2 the combo resets 8 seconds after lastComboTime, and the window shrinks
            // as Combo grows.
            if(Time.time >  lastComboTime + Mathf.Max(DEFAULT_COMBO_SECONDS - DEFAULT_COMBO_STEP_SECONDS * gameController.Player.Combo, 1f)) {
                gameController.Player.Combo = 0;
            }

        }

    }

    void OnGUI()
    {
        GUI.Label(new Rect(Screen.width - 100, Screen.height - 50, 100, 50), hitDeltaTime.ToString());

    }
}
