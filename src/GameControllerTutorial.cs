/*
 * Runs one tutorial lesson, chosen by a number passed in ScreenManager.Args, on top of the shared
 * GameController loop. Awake only reads the arguments and the saved player definition. Start then
 * spawns the player's ragdoll, the lesson's extra objects and the instruction windows: a moving
 * target in lesson 1 and a computer opponent in lesson 4. The kick and special-skill overrides set
 * flags that Update polls. Update, TargetMovementHit and the right-arrow button each raise
 * tutorialStage and save it when a lesson goal is met.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameControllerTutorial : GameController {

	protected Tutorial1Window tutorialWindow;
	protected Tutorial0Window tutorialStartWindow;
	/// <summary>
	/// Shown in lesson 4 once either fighter's life drops to 1 or below.
	/// </summary>
	protected Tutorial2Window tutorialEndWindow;
	private int tutorialId;
	private PlayerDefinition playerDef;

	protected Texture2D i_tutorial1;
	protected Texture2D i_tutorial2;
	protected Texture2D i_tutorial3;
	protected Texture2D i_tutorial4;
	protected Texture2D i_right;

	/// <summary>
	/// Last opponent life sent to the opponent's object. Starting at 0 differs from lesson 4's
	/// starting life of 15, so the first check after load always sends the bar.
	/// </summary>
	private float lastLife = 0;
	/// <summary>
	/// Number of lesson 1 targets hit so far.
	/// </summary>
	private int targetMovementId = 0;

	/// <summary>
	/// Set by the kick overrides; lesson 2 ends only once both are true.
	/// </summary>
	private bool kickedClockwise = false;
	private bool kickedCounterClockwise = false;
	
	/// <summary>
	/// Set by FireSpecialSkill; Update reads it whatever the lesson number.
	/// </summary>
	private bool firedSpecial = false;

	public override void Awake()
	{
		// The caller must fill Args in this layout: 1 the player, 2 the players dictionary, 3
		// specials-disabled, 4 power-ups-disabled, 5 the lesson number, 6 kicks-disabled. A value
		// of the wrong type throws InvalidCastException at its cast.
		player = (GLPlayer)ScreenManager.Args[1];
		report = new GameReport();
		overallProgress = PreferencesManager.LoadSingleplayerOverallProgress ();
		players = (Dictionary<int, GLPlayer>)ScreenManager.Args[2];
		powerUpsDisabled = (bool)ScreenManager.Args[4];
		specialsDisabled = (bool)ScreenManager.Args[3];
		tutorialId = (int)ScreenManager.Args [5];
		kicksDisabled = (bool)ScreenManager.Args[6];

		playersGameObjects = new Dictionary<int, GameObject> ();

		playerDef = PreferencesManager.PlayerDefinition;
	}
	
	public override void Start()
	{
		base.Start ();

		i_tutorial1 = (Texture2D)Resources.Load("tutorial1", typeof(Texture2D));
		i_tutorial2 = (Texture2D)Resources.Load("tutorial2", typeof(Texture2D));
		i_tutorial3 = (Texture2D)Resources.Load("tutorial3", typeof(Texture2D));
		i_tutorial4 = (Texture2D)Resources.Load("tutorial4", typeof(Texture2D));
		i_right = (Texture2D)Resources.Load("Icons/i_right", typeof(Texture2D));

		// Set to 1 before the player prefab is created and to 2 before the opponent's, matching
		// the object being instantiated.
		ongoingInstantiationPlayerId = 1;

		// load player prefab
		playerGameObject = (GameObject)Instantiate(Resources.Load("RagdollPhotonPlayer4", typeof(GameObject)), new Vector3(-1.5f, 0, 9),new Quaternion());
		playerGameObject.tag = player.PlayerId.ToString ();
		playerGameObject.SendMessage ("SetPlayer", player);
		
		RagdollScript ragdollScript = playerGameObject.GetComponent<RagdollScript>();
		ragdollScript.PlayerId = player.PlayerId;

		SpecialSkillScript skillScript = playerGameObject.GetComponent<SpecialSkillScript>();
		// Update polls this activator's ReloadRatio after a special is fired.
		specialSkill = skillScript.SpecialSkillActivator;

		player.ControlEnabled = true;

		if(tutorialId == 1)
		{
			// Only the first of lesson 1's three targets is placed here; TargetMovementHit spawns
			// the other two.
			UnityEngine.Object.Instantiate(Resources.Load("TargetMovement", typeof(GameObject)), new Vector3(3, 0.2f, 9.2f), new Quaternion());
		}

		// Lessons 1 to 3 have no opponent, so no opponent status is shown.
		showingOpponentStatus = tutorialId == 4;

		if(tutorialId == 4)
		{
			ongoingInstantiationPlayerId = 2;

			opponent = new GLPlayer (2, 0, 0, 0, 0, Color.grey, Color.black, 0, 0, 0, 0, 0, "OPPONENT");
			opponent.DifficultyLvl = 1;
			opponent.Life = 15;
			
			// Dictionary.Add throws ArgumentException if id 2 is already in the dictionary
			// received through Args.
			players.Add (opponent.PlayerId, opponent);
			
			// load opponent prefab
			GameObject opponentGameObject = (GameObject)Instantiate(Resources.Load("RagdollPhotonComputer4", typeof(GameObject)), new Vector3(1.5f, 0, 9),new Quaternion());
			opponentGameObject.tag = opponent.PlayerId.ToString();
			opponentGameObject.SendMessage ("SetPlayer", opponent);
			
			RagdollScript opponentRagdollScript = opponentGameObject.GetComponent<RagdollScript>();
			opponentRagdollScript.PlayerId = opponent.PlayerId;

			ComputerScript script = opponentGameObject.GetComponent<ComputerScript>();
			// From the computer's side, its own object and GLPlayer are PlayerGameObject and
			// Player, and the human's are the opponent ones.
			script.OpponentGameObject = playerGameObject;
			script.PlayerGameObject = opponentGameObject;
			script.Player = opponent;
			script.Opponent = player;

		}


		// Both windows are 280 by 278 scaled by ratio and centred; on a 1280 by 720 screen with
		// ratio 1 the rectangle starts at x 500, y 221.
		tutorialStartWindow = new Tutorial0Window(new Rect(Screen.width/2-140*ratio, Screen.height/2-139*ratio, 280*ratio, 278*ratio), this);
		tutorialEndWindow = new Tutorial2Window(new Rect(Screen.width/2-140*ratio, Screen.height/2-139*ratio, 280*ratio, 278*ratio), this);

		if(tutorialId == 1)
		{
			tutorialStartWindow.Showing = true;
		}
		
		if(tutorialId == 1)
		{
			tutorialWindow = new Tutorial1Window(new Rect(Screen.width/2-275*ratio, Screen.height/2-216*ratio, 550*ratio, 432*ratio), this, 
			                                     Lang.GetString ("tutorial1"),
			                                     Lang.GetString ("tutorial1_msg"),
			                                     i_tutorial1);
		}
		
		if(tutorialId == 2)
		{
			tutorialWindow = new Tutorial1Window(new Rect(Screen.width/2-275*ratio, Screen.height/2-216*ratio, 550*ratio, 432*ratio), this, 
			                                     Lang.GetString ("tutorial2"),
			                                     Lang.GetString ("tutorial2_msg"),
			                                     i_tutorial2);
		}
		
		
		if(tutorialId == 3)
		{
			tutorialWindow = new Tutorial1Window(new Rect(Screen.width/2-275*ratio, Screen.height/2-216*ratio, 550*ratio, 432*ratio), this, 
			                                     Lang.GetString ("tutorial3"),
			                                     Lang.GetString ("tutorial3_msg"),
			                                     i_tutorial3);
		}
		
		if(tutorialId == 4)
		{
			tutorialWindow = new Tutorial1Window(new Rect(Screen.width/2-275*ratio, Screen.height/2-216*ratio, 550*ratio, 432*ratio), this, 
			                                     Lang.GetString ("tutorial4"),
			                                     Lang.GetString ("tutorial4_msg"),
			                                     i_tutorial4);
		}


		// Only lesson numbers 1 to 4 assign tutorialWindow, so this line needs tutorialId in that
		// range.
		tutorialWindow.Showing = true;

	}
	
	public override void Update ()
	{
		base.Update ();

		// Each kick resets kickDeltaTime to 0, so after kicking both ways the lesson ends only
		// once kickDeltaTime passes 2 after the latest kick.
		if(kickedClockwise && kickedCounterClockwise && tutorialId == 2 && player.kickDeltaTime > 2)
		{
			playerDef.tutorialStage++;
			PreferencesManager.SavePlayerDefinition();
			ScreenManager.LoadLevel ("LoadingScreenTutorial");
		}

		// Once a special has been fired, the lesson ends as soon as the skill's reload ratio
		// passes 0.2.
		if(firedSpecial && specialSkill.ReloadRatio() > 0.2f)
		{
			playerDef.tutorialStage++;
			PreferencesManager.SavePlayerDefinition();
			ScreenManager.LoadLevel ("LoadingScreenTutorial");
		}

		// The tutorialId test comes first, so opponent, set up here only in lesson 4, is not read
		// in other lessons. The value sent is 1 minus the life fraction, so a full-life opponent
		// sends 0.
		if(tutorialId == 4 && opponent.Life != lastLife && Time.timeSinceLevelLoad > 0.2f)
		{
			GameObject opponentObject = null;
			playersGameObjects.TryGetValue (opponent.PlayerId, out opponentObject);
			opponentObject.SendMessage("LifeChanged", (1 - opponent.Life / opponent.LifeFull));
			
			lastLife = opponent.Life;
		}

		// The end window stays up until the scene changes, so the stage is raised once.
		if(tutorialId == 4 && !tutorialEndWindow.Showing && (opponent.Life <= 1 || player.Life <= 1))
		{
			playerDef.tutorialStage++;
			PreferencesManager.SavePlayerDefinition();
			tutorialEndWindow.Showing = true;

		}
	}

	public override void OnGUI()
	{
		base.OnGUI ();

		// Empty label that only draws labelRightStyle's background behind the skip button.
		GUI.Label(new Rect(Screen.width-110*ratio, Screen.height-65*ratio, 134*ratio, 70*ratio), string.Empty, labelRightStyle);

		// The arrow skips to the next stage in any lesson; GUI.Button returns true on the frame of
		// the click.
		if(GUI.Button(new Rect(Screen.width-67*ratio, Screen.height-58*ratio, 57*ratio, 48*ratio), i_right))
		{
			playerDef.tutorialStage++;
			PreferencesManager.SavePlayerDefinition();
			ScreenManager.LoadLevel ("LoadingScreenTutorial");
		}

		// IMGUI draws later calls on top, so the end window covers the start window, which covers
		// the lesson window.
		if(tutorialWindow != null && tutorialWindow.Showing)
		{
			tutorialWindow.drawOnGUI();
		}

		if(tutorialStartWindow != null && tutorialStartWindow.Showing)
		{
			tutorialStartWindow.drawOnGUI();
		}

		if(tutorialEndWindow != null && tutorialEndWindow.Showing)
		{
			tutorialEndWindow.drawOnGUI();
		}
	}

	/// <summary>
	/// Called by a target when a collider enters its trigger. The first two hits spawn the next
	/// target and the third raises the stage, so lesson 1 takes three hits.
	/// </summary>
	public void TargetMovementHit()
	{
		targetMovementId++;

		if(targetMovementId == 1)
		{
			UnityEngine.Object.Instantiate(Resources.Load("TargetMovement", typeof(GameObject)), new Vector3(-5, -2, 9.2f), new Quaternion());
		}

		if(targetMovementId == 2)
		{
			UnityEngine.Object.Instantiate(Resources.Load("TargetMovement", typeof(GameObject)), new Vector3(0, 2, 9.2f), new Quaternion());
		}

		if(targetMovementId > 2)
		{
			playerDef.tutorialStage++;
			PreferencesManager.SavePlayerDefinition();
			ScreenManager.LoadLevel ("LoadingScreenTutorial");
		}
	}

	/// <summary>
	/// Nothing happens until the kick is charged; after that the flag is set even when control is
	/// disabled.
	/// </summary>
	public override void MakeKickClockwise()
	{
		if(!player.isKickCharged())
		{
			return;
		}
		player.kickDeltaTime = 0;
		player.IsKicking = true;
		if(player.ControlEnabled)
		{
			playerGameObject.SendMessage ("MakeKickClockwise");
			soundScript.PlayKickSound ();
		}
		kickedClockwise = true;
	}

	public override void MakeKickCounterClockwise()
	{
		if(!player.isKickCharged())
		{
			return;
		}
		player.kickDeltaTime = 0;
		player.IsKicking = true;
		if(player.ControlEnabled)
		{
			playerGameObject.SendMessage ("MakeKickCounterClockwise");
			soundScript.PlayKickSound ();
		}
		kickedCounterClockwise = true;
	}

	/// <summary>
	/// Unlike the kicks there is no charge check, so each call sets firedSpecial.
	/// </summary>
	public override void FireSpecialSkill()
	{
		if(player.ControlEnabled)
		{
			playerGameObject.SendMessage("FireSpecialSkill");
		}

		firedSpecial = true;
	}

	/// <summary>
	/// Spawns the ball at the firing player's position, tells that player's object through
	/// PowerBallBlown and returns the ball.
	/// </summary>
	public override GameObject FirePowerBall(GLPlayer player)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load("PowerBall", typeof(GameObject)), player.Position, new Quaternion());
		GameObject playerObject = null;
		playersGameObjects.TryGetValue (player.PlayerId, out playerObject);
		playerObject.SendMessage("PowerBallBlown", go);
		return go;
	}

	public override void DestroyPowerBall (GameObject powerBall)
	{
		// Unity's Destroy removes the object at the end of the current frame, not at once.
		Destroy (powerBall);
	}

	public override void GameStarted()
	{
		// Sets the state directly without calling the base GameStarted.
		state = GameState.PLAYING;
	}
}
