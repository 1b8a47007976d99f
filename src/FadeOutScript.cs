/*
 * Draws a black-tinted texture over the whole screen whose alpha fades from 1 to 0 over duration
 * seconds after Start, then stops drawing.
 */
using UnityEngine;

public class FadeOutScript : MonoBehaviour {

	public Texture2D texture;
	private float startTime;
	public float duration = 2.0f;

	void Start() {
		startTime = Time.time;
	}

	void Update() {
		
	}

	void OnGUI(){
		if(Time.time-startTime < duration){
			Color c = Color.black;
			c.a = Mathf.Lerp(1.0f,0.0f,(Time.time-startTime)/duration);
			GUI.color = c;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),texture);
		}


	}


}
