/*
 * Fades the attached LensFlare toward 0 after a 2D collider enters this trigger and back toward
 * 0.2 after one exits. It moves 0.05 per frame, so each full fade takes four frames.
 */
using UnityEngine;

public class SunTrigger : MonoBehaviour
{
	private bool turnOff = false;
	private LensFlare sun;
	private float brightness = 0.2f;
	
	private void Start()
	{
		sun = gameObject.GetComponent<LensFlare>();
	}
	
	private void Update()
	{
		if (turnOff) {
			brightness -= 0.05f;
			brightness = Mathf.Max(brightness, 0);
		} else {
			brightness += 0.05f;
			brightness = Mathf.Min(brightness, 0.2f);
		}
		
		sun.brightness = brightness;
	}

	void OnTriggerEnter2D(Collider2D c)
	{
		turnOff = true;
	}

	void OnTriggerExit2D(Collider2D c)
	{
		turnOff = false;
	}
}
