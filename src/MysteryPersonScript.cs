/*
 * Fades the sprite in or out by 0.01 alpha per frame, clamped to 0..1, switching direction after 2
 * seconds, then every 5 to 9.
 */
using UnityEngine;

public class MysteryPersonScript : MonoBehaviour {

	float time;
	bool showing;
	float toggle_time = 2;
	float alpha;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		time+=Time.deltaTime;
		if(showing)
		{
			alpha+=0.01f;
		}
		else
		{
			alpha-=0.01f;
		}

		alpha = Mathf.Min(alpha,1);
		alpha = Mathf.Max(alpha,0);

		gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,alpha);

		if(time>toggle_time)
		{
			showing= !showing;
			time = 0;
			toggle_time = Random.Range(5,10);

		}
	
	}
}
