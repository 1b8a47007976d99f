/*
 * Slides the object sideways 0.1 units per frame; at random intervals it restarts the object at x
 * of -8 or 8, heading inward, mirrors the sprite to match and picks a new vertical offset within
 * plus or minus devY.
 */
using UnityEngine;

public class MouseScript : MonoBehaviour {

	public float devY;
	float x = 8f;
	float y;
	bool walking;
	float time;
	float toggle_time = 8;
	float velocity = 0.1f;
	int direction = 1;
	float scaleX;
	float offY;


	// Use this for initialization
	void Start () {
		
		scaleX = gameObject.transform.localScale.x;
		y = gameObject.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {

		time+=Time.deltaTime;
		if(direction==0)
		{
			x+=0.1f;
		}
		else
		{
			x-=0.1f;

		}

		if(time>toggle_time)
		{
			walking = true;
			time = 0;
			// The integer overload returns 5 to 9 whole seconds, so the first restart comes after
			// 8 and later ones after 5 to 9.
			toggle_time = Random.Range(5,10);

			float rnd = Random.Range(0f,1f);
			// Rounding a value from 0 to 1 gives 0 or 1; 0 starts at -8 moving right with mirrored
			// scale.
			direction = Mathf.RoundToInt(rnd);

			if(direction==0)
			{
				x = -8;
				gameObject.transform.localScale = new Vector3(-scaleX,gameObject.transform.localScale.y,gameObject.transform.localScale.z);	
			}
			else 
			{
				x = 8;
				gameObject.transform.localScale = new Vector3(scaleX,gameObject.transform.localScale.y,gameObject.transform.localScale.z);
			}

			offY = Random.Range(-devY,devY);
			
		}

		gameObject.transform.position = new Vector3(x,y+offY,gameObject.transform.position.z);
			
		
	}
}
