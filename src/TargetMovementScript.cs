using UnityEngine;

public class TargetMovementScript : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any trigger contact counts as a hit, and the cast requires the active controller to be the
	/// tutorial one.
	/// </summary>
	void OnTriggerEnter2D(Collider2D c)
	{
		((GameControllerTutorial) GameController.Instance).TargetMovementHit();
		Destroy (gameObject);
	}
}
