using System.Collections;
using UnityEngine;

public class CarScript : MonoBehaviour {

    // Use this for initialization
    void Start () {

        // Each child collider ignores the fourth collider on Boundaries. Given BoundaryScript's
        // add order, that collider is the right wall.
        ArrayList rbs = new ArrayList(GetComponentsInChildren<Collider2D>());
        BoundaryScript wall = GameObject.Find("Boundaries").GetComponent<BoundaryScript>();
        Collider2D[] collider2D = wall.GetComponents<Collider2D>();
        foreach (Collider2D col1 in rbs)
        {
            int j = 0;
            foreach (Collider2D col2 in collider2D)
            {
                j = j + 1;
                if (j == 4) Physics2D.IgnoreCollision(col1, col2);
            }
        }


        ArrayList rbs2 = new ArrayList(GetComponentsInChildren<Rigidbody2D>());
        foreach (Rigidbody2D rb in rbs2)
        {
            // The bodies are switched to dynamic only after the ignore pairs are set.
            rb.isKinematic = false;
        }



    }

	
	// Update is called once per frame
	void Update () {
		
	}

}
