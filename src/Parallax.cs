using UnityEngine;

public class Parallax : MonoBehaviour {

	public float velocity;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The camera position is scaled by velocity. With 0.5, the layer moves half as far as the
		// camera.
		gameObject.transform.position = new Vector3(Camera.main.transform.position.x*velocity,Camera.main.transform.position.y*velocity,gameObject.transform.position.z);
	
	}
}
