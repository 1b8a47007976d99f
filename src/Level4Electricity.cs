using UnityEngine;

public class Level4Electricity : MonoBehaviour {

	float time;
	ParticleEmitter emitter;
	float toggle_time = 2;
	bool showing = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;

		if(time>toggle_time)
		{
			showing = !showing;
			GetComponent<ParticleSystem>().enableEmission = showing;
			time = 0;
			// Integer overload: the next interval is a whole number of seconds from 0 to 4.
			toggle_time = Random.Range(0,5);		
		}
	
	}
}
