using UnityEngine;

public class LoadingLevelScript : MonoBehaviour {
	private string nextScreen;

	// Use this for initialization
	void Awake () {
		nextScreen = ScreenManager.NextScreen;
	}

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update () {
		// Loads only once the streamed level reports complete progress; until then this check
		// repeats every frame.
		if (Application.GetStreamProgressForLevel (nextScreen) == 1) {
			Application.LoadLevel (nextScreen);
		}
	}

	public void OnGUI()
	{
		GUI.Label (new Rect(Screen.width*0.5f, Screen.height*0.5f, 300, 100), "Loading");
	}
}
