using UnityEngine;

public class FPSScript : MonoBehaviour
{
	public float updateInterval = 0.5f;
	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private string format = string.Empty;
	
	void Start()
	{
		timeleft = updateInterval;  
	}
	
	void Update()
	{
		// At timeScale 0 deltaTime is 0: the frame is not counted, as timeScale/deltaTime is 0/0.
		if (Time.deltaTime == 0) return;
		timeleft -= Time.deltaTime;
		// deltaTime is already scaled, so this gives real frames per second.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			format = System.String.Format("{0:F2} FPS",fps);
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		 }
	}

	void OnGUI() {
		GUI.Label(new Rect(0, 0, 100, 100), format);
	}
}
