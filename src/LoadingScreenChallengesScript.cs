/*
 * Shows a "loading" label with animated dots while the scene named by ScreenManager.NextScreen
 * streams in, then starts a challenge fight. Awake reads the scene name and the challenge passed
 * as ScreenManager.Args[0]. Start builds the local fighter from saved preferences and fixed stat
 * values, then adds the challenge's opponents to one dictionary keyed by PlayerId. In three
 * challenge types it raises the defense of every fighter except PlayerId 1. Update hands the
 * player, the dictionary and the challenge to the next scene once streaming is complete.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LoadingScreenChallengesScript : MonoBehaviour {
	public GUISkin Skin;

	private string nextScreen;
	private int connectedPlayers;
	private GLPlayer player;
	private Dictionary<int, GLPlayer> players;
	private int difficultyId2;
	private int difficultyId3;
	private bool useMyPlayer = true;
	private int difficultyId1 = 1;
	private GLChallenge challenge;
	private float ratio;
	private Lang lang;

	public Font plainFont;


	// Use this for initialization
	void Awake () {
		nextScreen = ScreenManager.NextScreen;

		players = new Dictionary<int, GLPlayer> ();
		// The cast throws if Args is empty or its first element is not a GLChallenge.
		challenge = (GLChallenge)ScreenManager.Args [0];
	}
	
	void Start(){
		lang = new Lang((TextAsset)Resources.Load ("lang", typeof(TextAsset)), Application.systemLanguage.ToString());
		ratio = ScreenHelper.GetScreenRatio ();

		PlayerDefinition player_def = PreferencesManager.PlayerDefinition;

		player = new GLPlayer (1, 
		                       2,
		                       2, 
		                       3,
		                       3, 
		                       player_def.fillClr, 
		                       player_def.outlineClr, 
		                       player_def.specialSkillId, 
		                       player_def.hatEqupId, 
		                       player_def.shortsEqupId, 
		                       player_def.glowesEqupId, 
		                       player_def.bootsEqupId, 
		                       player_def.nick);

		players.Add (player.PlayerId, player);

		List<GLPlayer> opponents = ChallengesManager.BuildOpponents (challenge.orderId);

		foreach (GLPlayer npc in opponents) {
			// Dictionary.Add throws on a duplicate key, so an opponent that shares a PlayerId with
			// the player or with another opponent stops Start at this line.
			players.Add (npc.PlayerId , npc);
		}

		float textRatio = 0.8f;
		// Sizes scale with screen ratio and a 0.8 factor, e.g. ratio 1.5 gives a label size of
		// 16*1.5*0.8 = 19.2, rounded to 19, and a button size of 20*1.5*0.8 = 24.
		Skin.label.fontSize = Mathf.RoundToInt (16 * ScreenHelper.GetScreenRatio () * textRatio);
		Skin.button.fontSize = Mathf.RoundToInt (20 * ScreenHelper.GetScreenRatio () * textRatio);

		if (lang.Language == "Russian") {
			Skin.font = plainFont;
		}

		if (challenge.type == GLChallenge.ChallengeType.KICKS || challenge.type == GLChallenge.ChallengeType.COMBO || challenge.type == GLChallenge.ChallengeType.HOLD_ON) {
			foreach(GLPlayer opponent in players.Values){
				// This loop runs after all opponents are in the dictionary, so every fighter
				// except PlayerId 1 gets DefenseLvl 10.
				if(opponent.PlayerId != 1){

					opponent.DefenseLvl = 10;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Progress reaches 1 only when the scene is fully available, so until then the loading
		// label keeps showing.
		if (Application.GetStreamProgressForLevel (nextScreen) == 1) {
			// The first element selects the mode for the next screen; the player, the
			// dictionary of all fighters and the challenge follow in this order.
			ScreenManager.LoadLevel (nextScreen, new object[]{Mode.CHALLENGE, this.player, this.players, nextScreen, null, challenge});
		}
	
	}

	void OnGUI()
	{
		GUI.skin = Skin;
		GUILayout.BeginArea (new Rect(Screen.width/2 - 130*ratio, Screen.height/2 - 30*ratio, 260*ratio, 60*ratio));

		string txt = lang.GetString("loading");
		
		// Adds one to three dots, cycling once a second; at 7.4 s, 7 % 3 + 1 gives 2 dots.
		for(int i=(int)Time.realtimeSinceStartup%3+1; i>0;i--){
			
			txt += ".";
		}
		
		GUILayout.Label(txt, GUILayout.Height(57*ratio));
		
		GUILayout.EndArea ();
	}
	private int calculateSkill(int difficulty){
		float middle = (player.HitLvl + player.DefenseLvl + player.SpeedLvl + player.SpecialLvl)/4.0f;

		if (difficulty==1) {
			return Mathf.RoundToInt(middle)-2;
		}else if(difficulty==2){
			return Mathf.RoundToInt(middle);
		}else if(difficulty==3){
			return Mathf.RoundToInt(middle)+3;
		}else if(difficulty==4){
			return Mathf.RoundToInt(middle)+6;
		}else{
			return (difficulty*2-4)+Mathf.RoundToInt(middle);
		}

	}
}
