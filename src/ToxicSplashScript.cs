/*
 * Loads the splash prefab in Start, then on any trigger entry places a spawned effect at the
 * entering body's x and fixed height -5.1, and calls GameController.ToxicStart.
 */
using UnityEngine;

public class ToxicSplashScript : MonoBehaviour {

    private GameObject splashEffect;

    // Use this for initialization
    void Start () {
    
        splashEffect = (GameObject) Resources.Load("ToxicSplashEffect", typeof(GameObject));
    }
    
    // Update is called once per frame
    void Update () {
    
    }
    
    void OnTriggerEnter2D(Collider2D c) {

        Vector2 position = c.attachedRigidbody.position;

        GameObject effect = CFX_SpawnSystem.GetNextObject(splashEffect, true);

        effect.transform.position = new Vector3(position.x, -5.1f, 0f);

        GameController.Instance.ToxicStart();

    }
}
