/*
 * On Start, reads the first screen argument as a Mode and instantiates the matching scripts prefab
 * from Resources at the origin. Tutorial, singleplayer, multiplayer, friend and challenge each
 * load their own prefab, and any other value creates nothing.
 */
using UnityEngine;

public class GameplayInitializer : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if ((Mode)ScreenManager.Args[0] == Mode.TUTORIAL)
		{
			GameObject.Instantiate(Resources.Load<GameObject>("ScriptsTutorial"), new Vector3(), new Quaternion());
		}
		else if ((Mode)ScreenManager.Args[0] == Mode.SINGLEPLAYER)
		{
			GameObject.Instantiate(Resources.Load<GameObject>("ScriptsSingleplayer"), new Vector3(), new Quaternion());
		}
		else if ((Mode)ScreenManager.Args[0] == Mode.MULTIPLAYER)
		{
			GameObject.Instantiate(Resources.Load<GameObject>("ScriptsMultiplayer"), new Vector3(), new Quaternion());
		}
		else if ((Mode)ScreenManager.Args[0] == Mode.FRIEND)
		{
			GameObject.Instantiate(Resources.Load<GameObject>("ScriptsFriend"), new Vector3(), new Quaternion());
		}
		else if ((Mode)ScreenManager.Args[0] == Mode.CHALLENGE)
		{
			GameObject.Instantiate(Resources.Load<GameObject>("ScriptsChallenges"), new Vector3(), new Quaternion());
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
