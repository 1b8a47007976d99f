/*
 * A mutable record for one physics step of the computer player's plan: the step kind, a direction
 * that ComputerScript normalizes before use, and an angular velocity that it applies to the body
 * only when non-zero.
 */
using UnityEngine;

public class ComputerPlayerAction {
    public enum ActionType {
        CHASING,
        KICKING,
        WAITING,
        DODGING,
        SPECIAL
    }
    
    private ActionType type;
    private Vector2 position;
    private float angular;
    
    public ComputerPlayerAction (ActionType type, Vector2 position, float angular) {
        this.type = type;
        this.position = position;
        this.angular = angular;
    }
    
    public ActionType Type {
        get { return type; }
        set { type = value; }
    }
    
    
    public Vector2 Position {
        get { return position; }
        set { position = value; }
    }
    
    
    public float Angular {
        get { return angular; }
        set { angular = value; }
    }
}
