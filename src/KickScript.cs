using UnityEngine;

public class KickScript : MonoBehaviour {

    public GameObject controllablePart;
    public float KickStrength = 10f;
    
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }
      
    void MakeKickClockwise() {
        // Sets the angular velocity directly rather than adding torque, so any earlier spin is
        // replaced.
        controllablePart.GetComponent<Rigidbody2D>().angularVelocity = KickStrength;
    }

    void MakeKickCounterClockwise() {
        controllablePart.GetComponent<Rigidbody2D>().angularVelocity = -KickStrength;
    }
}
