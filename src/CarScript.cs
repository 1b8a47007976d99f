/*
 * Makes every child collider ignore one boundary collider, then switches all child rigidbodies to
 * dynamic physics.
 */
using System.Collections;
using UnityEngine;

public class CarScript : MonoBehaviour {

    // Use this for initialization
    void Start () {

        ArrayList colliders = new ArrayList(GetComponentsInChildren<Collider2D>());
        BoundaryScript boundaries = GameObject.Find("Boundaries").GetComponent<BoundaryScript>();
        Collider2D[] boundaryColliders = boundaries.GetComponents<Collider2D>();
        foreach (Collider2D col1 in colliders)
        {
            int j = 0;
            foreach (Collider2D col2 in boundaryColliders)
            {
                j = j + 1;
                // Only the fourth Collider2D returned is ignored; if Boundaries holds only the
                // walls BoundaryScript adds, that is rightWall.
                if (j == 4) Physics2D.IgnoreCollision(col1, col2);
            }
        }


        ArrayList bodies = new ArrayList(GetComponentsInChildren<Rigidbody2D>());
        foreach (Rigidbody2D rb in bodies)
        {
            rb.isKinematic = false;
        }



    }

	
	// Update is called once per frame
	void Update () {
		
	}

}
