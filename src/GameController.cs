using System;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using System.Linq;

/// <summary>
/// Base match controller for a Photon fighting scene. Start runs once to load assets and build the
/// player maps, Update advances timers every frame, and OnGUI draws the HUD and turns touches into
/// kicks or specials. The many empty virtual methods are hooks for the networked or local game
/// flow.
/// </summary>
public class GameController : Photon.MonoBehaviour {
	
	protected string levelName;
	
	public static bool DEBUGGING = false;

	/// <summary>
	/// Assigned in Start, so the static Instance property returns null until some controller's
	/// Start has run.
	/// </summary>
	protected static GameController instance;
	
	/// <summary>
	/// Time.time captured in Start; Update waits until one second after this before it will call
	/// GameStarted.
	/// </summary>
	protected float startTime;
	/// <summary>
	/// Set by GameStarted when play actually begins, which is later than startTime.
	/// </summary>
	protected float playingStartTime;
	/// <summary>
	/// Starts at -3 and grows by Time.deltaTime every frame unless the state is FINISHED or
	/// DISCONNECTED, so it crosses zero about three seconds after the scene begins.
	/// </summary>
	protected float playingDelta = -3.0f;

	protected GameObject playerGameObject;
	protected GameObject opponentGameObject;

	protected GLPlayer player;
	protected GLPlayer opponent;
	protected GameReport report;
	
	protected GLTournament tournament;
	
	protected MultiplayerTournamentProgress progress;
	protected MultiplayerTournamentProgress overallProgress;
	
	/// <summary>
	/// These maps are all keyed by player id; the same id selects a player's GLPlayer and its scene
	/// object.
	/// </summary>
	protected Dictionary<int, GameObject> playersGameObjects;
	protected Dictionary<int, GameObject> opponentsGameObjects;
	protected Dictionary<int, GLPlayer> players;
	/// <summary>
	/// Filled in Start with every entry of players, the local one included.
	/// </summary>
	protected Dictionary<int, GLPlayer> alivePlayers;
	protected Dictionary<int, GLPlayer> opponents;
	
	/// <summary>
	/// Filled by AddTeleport, which uses the current count as the key, so ids run 0, 1, 2 in the
	/// order pads register.
	/// </summary>
	protected Dictionary<int, Vector2> teleportPositions = new Dictionary<int, Vector2>();
	
	protected GLSpecialSkill specialSkill;
	

	/// <summary>
	/// -1 means no player id is set.
	/// </summary>
	protected int ongoingInstantiationPlayerId = -1;
	
	protected int finishedCount = 0;
	
	/// <summary>
	/// Seconds since the local player was last hit. It starts at 10 so the red flash in OnGUI
	/// begins fully transparent: 0.5 - 10 is clamped to 0.
	/// </summary>
	protected float incommingDelta = 10.0f;
	
	protected float boundariesWidth;
	protected float boundariesHeight;
	/// <summary>
	/// Checked in Start: 20 or less hides the object named "Vpredu", and 21 sends Initialize to
	/// objects tagged Teleport. With the default 23 neither branch runs.
	/// </summary>
	protected int gameVersion = 23;

	#region HUD GUI atributes
	
	// Kicks security area
	private Texture2D kickLeftTexture;
	private Texture2D kickRightTexture;
	private Texture2D specialTexture;
	
	/// <summary>
	/// Touch areas tested in OnGUI; they are wider than the drawn button because the x positions
	/// start at -24 * ratio, off the left edge.
	/// </summary>
	private Rect kickLeftRect;
	private Rect kickRightRect;
	private Rect specialLeftRect;
	
	private Vector2 kickLeftPos;
	private Vector2 kickRightPos;
	private Vector2 specialLeftPos;
	
	private Vector2 kickLeftCenter;
	private Vector2 kickRightCenter;
	private Vector2 specialLeftCenter;
	
	private GUISkin skin;
	
	public GUIStyle labelLeftStyle;
	public GUIStyle labelRightStyle;
	public GUIStyle kickLeftStyle;
	public GUIStyle kickRightStyle;
	public GUIStyle specialLeftStyle;
	public GUIStyle frameLabelStyle;
	
	private Texture2D lifeGreenTexture;
	private Texture2D lifeYellowTexture;
	private Texture2D lifeRedTexture;
	
	private Texture2D buttonTexture;
	private Texture2D rectTexture;
	
	/// <summary>
	/// Eleven frames, indexes 0 to 10, loaded in Start and picked by a charge or reload ratio times
	/// ten.
	/// </summary>
	private List<Texture2D> progressBarTextures = new List<Texture2D>();
	
	protected BaseWindow readyWindow;
	protected BaseWindow wonWindow;
	protected BaseWindow lostWindow;
	protected BaseWindow finishWindow;
	protected BaseWindow diconnectedWindow;	
	
	public Texture2D i_attack;
	public Texture2D i_defense;
	public Texture2D i_special;
	public Texture2D i_kick;
	public Texture2D i_wins;
	public Texture2D i_looses;
	public Texture2D i_coins;
	public Texture2D i_level;
	public Texture2D i_xp;
	public Texture2D i_pause;

	#endregion
	
	// Sounds
	public List<AudioClip> incommingHitSounds; // punch
	public List<AudioClip> defenseHitSounds; // clothes
	public List<AudioClip> kickHitSounds; // thig
	public List<AudioClip> missHitSounds; // wind
	public List<AudioClip> painSounds; // pain
	public List<AudioClip> music; // music
	
	// Effects
	public List<GameObject> defenseHitEffects; 
	public List<GameObject> incommingHitEffects;
	public List<GameObject> kickHitEffects;
	
	public GameObject invisibilityEffect;
	public GameObject teleportEffect;
	
	protected int reward = 0;
	protected int xpPoints = 0;
	protected float damage = 0;
	
	protected bool globalRulesActive = false;
	
	protected bool specialsDisabled = false;
	protected bool kicksDisabled = false;
	protected bool powerUpsDisabled = false;
	protected bool powerUpsSpecialDisabled = false;
	
	protected bool playersLoaded = false;
	
	protected bool showingOpponentStatus = true;
	
	protected float ratio;
	
	protected Lang lang;
	
	protected GLPlayer toxicPlayer;
	protected GameObject toxicPlayerObject;
	
	protected GameObject cameraObj;
	
	public enum GameState { INGAME, READY, PLAYING, FINISHED, DISCONNECTED, PAUSED, WAITING };
	/// <summary>
	/// Update only calls GameStarted once the state is PLAYING, so other code must set PLAYING
	/// first.
	/// </summary>
	protected GameState state = GameState.INGAME;
	
	// other
	public Font plainFont;
	
	private AudioSource audioSource;
	protected SoundsScript soundScript;
	
	/// <summary>
	/// Guards GameStarted so that its body runs once, even though Update calls it every frame after
	/// the first second of play.
	/// </summary>
	private bool startedGame = false;
	
	private float lastClickL;
	private float lastClickR;
	
	private int clickCount;
	
	/// <summary>
	/// Time of the last defense hit shown; DefenseHit uses it to space hits at least 0.02 seconds
	/// apart.
	/// </summary>
	private float lastDefenseHitSoundPlayed;
		
	public virtual void Awake() {
	}
	
	/// <summary>
	/// Finds the camera and sound objects by name, loads HUD and effect assets, and builds
	/// alivePlayers and opponents from players. Both players and player must be assigned before
	/// this runs, because the loop at the end reads players and player.PlayerId.
	/// </summary>
	public virtual void Start() {
		cameraObj = GameObject.Find("Main Camera");
		audioSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		soundScript = GameObject.Find("SoundsGameplay").GetComponent<SoundsScript>();
		
		// The language name comes from Application.systemLanguage. The Russian check below
		// compares against that same string.
		lang = new Lang((TextAsset) Resources.Load("lang", typeof(TextAsset)), Application.systemLanguage.ToString());
		
		// Set before the HUD setup so other scripts can reach the controller through Instance from
		// here on.
		instance = this;
		
		startTime = Time.time;

		skin = Resources.Load("SFSkinGameplay", typeof(GUISkin)) as GUISkin;
		
		ratio = ScreenHelper.GetScreenRatio();
		
		// Screens shorter than 480 pixels are scaled before the ratio-based sizes below are used.
		if (Screen.height < 480) {
			ScreenHelper.ScaleScreen();
		}
		
		// Font sizes are base size times screen ratio times this factor. With ratio 1.5, a label
		// is 16 * 1.5 * 0.8 = 19.2, which rounds to 19.
		float skinScale = 0.8f;
		
		skin.label.fontSize = Mathf.RoundToInt(16.0f * ratio * skinScale);
		skin.button.fontSize = Mathf.RoundToInt(20.0f * ratio * skinScale);
		skin.window.fontSize = Mathf.RoundToInt(20.0f * ratio * skinScale);
		labelLeftStyle.fontSize = Mathf.RoundToInt(16.0f * ratio * skinScale);
		labelRightStyle.fontSize = Mathf.RoundToInt(16.0f * ratio * skinScale);
		frameLabelStyle.fontSize = Mathf.RoundToInt(16.0f * ratio * skinScale);
		labelLeftStyle.padding.left = Mathf.RoundToInt(30.0f * ratio);
		labelRightStyle.padding.right = Mathf.RoundToInt(30.0f * ratio);
		
		// For Russian the skin and the three HUD label styles switch to plainFont; the other
		// styles keep their fonts.
		if (lang.Language == "Russian") {
			skin.font = plainFont;
			labelLeftStyle.font = plainFont;
			labelRightStyle.font = plainFont;
			frameLabelStyle.font = plainFont;
		}
		
		kickLeftTexture = Resources.Load("kick_l2", typeof(Texture2D)) as Texture2D;
		kickRightTexture = Resources.Load("kick_r2", typeof(Texture2D)) as Texture2D;
		specialTexture = Resources.Load("special2", typeof(Texture2D)) as Texture2D;
		
		// Both kick buttons sit 100 * ratio above the vertical middle, one at the left edge and
		// one 100 * ratio from the right edge. The special button sits 100 * ratio above the
		// bottom.
		kickLeftPos = new Vector2(-24.0f * ratio, Screen.height / 2 - 100.0f * ratio);
		kickRightPos = new Vector2(Screen.width - 100.0f * ratio, Screen.height / 2 - 100.0f * ratio);
		specialLeftPos = new Vector2(-24.0f * ratio, Screen.height - 100.0f * ratio);
		
		kickLeftRect = new Rect(kickLeftPos.x, kickLeftPos.y, 124.0f * ratio, 200.0f * ratio);
		kickRightRect = new Rect(kickRightPos.x, kickRightPos.y, 124.0f * ratio, 200.0f * ratio);
		specialLeftRect = new Rect(specialLeftPos.x, 0, 124.0f * ratio, 100.0f * ratio);
		
		kickLeftCenter = new Vector2(0, Screen.height / 2);
		kickRightCenter = new Vector2(Screen.width, Screen.height / 2);
		specialLeftCenter = new Vector2(0, Screen.height);
		
		buttonTexture = Resources.Load("head", typeof(Texture2D)) as Texture2D;
		rectTexture = Resources.Load("rect", typeof(Texture2D)) as Texture2D;
		lifeRedTexture = Resources.Load("life_r", typeof(Texture2D)) as Texture2D;
		lifeGreenTexture = Resources.Load("life_g", typeof(Texture2D)) as Texture2D;
		lifeYellowTexture = Resources.Load("life_y", typeof(Texture2D)) as Texture2D;
		
		i_attack = (Texture2D) Resources.Load("Icons/i_attack", typeof(Texture2D));
		i_defense = (Texture2D) Resources.Load("Icons/i_defense", typeof(Texture2D));
		i_special = (Texture2D) Resources.Load("Icons/i_special", typeof(Texture2D));
		i_kick = (Texture2D) Resources.Load("Icons/i_kick", typeof(Texture2D));
		i_wins = (Texture2D) Resources.Load("Icons/i_wins_color", typeof(Texture2D));
		i_looses = (Texture2D) Resources.Load("Icons/i_looses_color", typeof(Texture2D));
		i_coins = (Texture2D) Resources.Load("Icons/i_coins", typeof(Texture2D));
		i_level = (Texture2D) Resources.Load("Icons/i_levels", typeof(Texture2D));
		i_xp = (Texture2D) Resources.Load("Icons/i_xp", typeof(Texture2D));
		i_pause = (Texture2D) Resources.Load("Icons/i_pause", typeof(Texture2D));
		
		defenseHitSounds.Add((AudioClip) Resources.Load("cloth_1", typeof(AudioClip)));
		defenseHitSounds.Add((AudioClip) Resources.Load("cloth_4", typeof(AudioClip)));
		
		kickHitSounds.Add((AudioClip) Resources.Load("kick_light", typeof(AudioClip)));
		kickHitSounds.Add((AudioClip) Resources.Load("kick_medium", typeof(AudioClip)));
		
		incommingHitSounds.Add((AudioClip) Resources.Load("punch_medium", typeof(AudioClip)));
		incommingHitSounds.Add((AudioClip) Resources.Load("punch_light", typeof(AudioClip)));
		incommingHitSounds.Add((AudioClip) Resources.Load("punch_heavy", typeof(AudioClip)));
		
		painSounds.Add((AudioClip) Resources.Load("short_pain_1", typeof(AudioClip)));
		painSounds.Add((AudioClip) Resources.Load("short_pain_4", typeof(AudioClip)));
		painSounds.Add((AudioClip) Resources.Load("short_pain_5", typeof(AudioClip)));
		painSounds.Add((AudioClip) Resources.Load("short_pain_6", typeof(AudioClip)));
		
		defenseHitEffects.Add((GameObject) Resources.Load("DefenseHit2", typeof(GameObject)));
		incommingHitEffects.Add((GameObject) Resources.Load("IncommingHit2", typeof(GameObject)));
		kickHitEffects.Add((GameObject) Resources.Load("KickHit1", typeof(GameObject)));

		invisibilityEffect = (GameObject) Resources.Load("Invisibility", typeof(GameObject));
		teleportEffect = (GameObject) Resources.Load("InvisibilityPoof", typeof(GameObject));
		
		// The loop includes 10, so it loads frames 0 through 10. That matches the clamp
		// Mathf.Min(..., 10) in OnGUI, where a full ratio of 1.0 selects frame 10.
		for (int i = 0; i <= 10; i++) {
			progressBarTextures.Add((Texture2D) Resources.Load("gui/circleprogressbar_big_" + i, typeof(Texture2D)));
		}
		
		// Both maps are rebuilt here, so entries from an earlier Start are not kept.
		alivePlayers = new Dictionary<int, GLPlayer>();
		opponents = new Dictionary<int, GLPlayer>();
		
		foreach (KeyValuePair<int, GLPlayer> entry in players) {
			// Every player, including the local one, is counted as alive at start, but only other
			// ids go into opponents; the last of them is the opponent.
			alivePlayers.Add(entry.Key, entry.Value);
			
			// Dictionary enumeration order decides which non-local player ends up in opponent.
			// With one opponent that order does not matter.
			if (entry.Key != player.PlayerId) {
				opponents.Add(entry.Key, entry.Value);
				opponent = entry.Value;
			}
		}
		
		if (gameVersion <= 20) {
			GameObject teleportObj = GameObject.Find("Vpredu");
			if (teleportObj != null) {
				teleportObj.SetActive(false);
			}
		}
		else if (gameVersion <= 21) {
			GameObject[] teleports = GameObject.FindGameObjectsWithTag("Teleport");
			foreach (GameObject teleport in teleports) {
				teleport.SendMessage("Initialize");
			}
		}
	}
	
	/// <summary>
	/// Runs every frame: it advances playingDelta, starts the game once ready, and ages each
	/// player's kick and teleport timers.
	/// </summary>
	public virtual void Update() {
		if (state != GameState.FINISHED && state != GameState.DISCONNECTED) {
			playingDelta += Time.deltaTime;
		}

		// The one-second wait after Start plus the startedGame guard means GameStarted does its
		// work only on the first frame that passes both checks.
		if (Time.time - startTime > 1.0f && state == GameState.PLAYING) {
			GameStarted();
		}
		
		// These per-player timers are reset elsewhere, UseTeleport resetting TeleportDelta for
		// example, and here they expire states.
		foreach (GLPlayer p in players.Values) {
			p.kickDeltaTime += Time.deltaTime;
			p.TeleportDelta += Time.deltaTime;
			
			// After three seconds a teleport ends even if EndTeleport never cleared it. TeleportId
			// goes back to -1, so the next EndTeleport call is not ignored.
			if (p.TeleportDelta > 3.0f) {
				p.Teleporting = false;
				p.TeleportId = -1;
			}
			
			if (p.kickDeltaTime > 1.0f) {
				p.IsKicking = false;
			}
		}
		
		// Both counters grow without limit. The flash in OnGUI only responds while incommingDelta
		// is below 0.5.
		incommingDelta += Time.deltaTime;
		toxicDelta += Time.deltaTime;
	}
	
	/// <summary>
	/// Enables control on every player and records playingStartTime. Later calls return at once
	/// because startedGame is already true.
	/// </summary>
	public virtual void GameStarted() {
		if (startedGame) {
			return;
		}
		
		state = GameState.PLAYING;
		
		foreach (GLPlayer p in players.Values) {
			p.ControlEnabled = true;
		}

		playingStartTime = Time.time;
		
		startedGame = true;
	}
	
	public virtual void RestartGame() { 
		
	}
	
	/// <summary>
	/// Draws the HUD every GUI event and polls touches. Kicks and specials therefore fire from
	/// here, not from Update.
	/// </summary>
	public virtual void OnGUI() {
		
		// This local copy hides the ratio field and is recomputed on each GUI event.
		float ratio = ScreenHelper.GetScreenRatio();
		
		GUI.skin = skin;
		
		// Records the click count from mouse-down events only. Other event types leave the last
		// value in place.
		if (Event.current.type == EventType.MouseDown) {
			clickCount = Event.current.clickCount;
		}

        #region Kick buttons drawing
		
		// Kick buttons are drawn and handled only while playing and when kicks are not disabled.
		if (!kicksDisabled && state == GameState.PLAYING) {
			
			GUI.color = new Color(0f, 0f, 0f, 0.5f);
			
			GUI.DrawTexture(new Rect(-10 * ratio, kickLeftPos.y + 40.0f * ratio, 120.0f * ratio, 120.0f * ratio), buttonTexture);
			GUI.DrawTexture(new Rect(kickRightPos.x - 10 * ratio, kickRightPos.y + 40.0f * ratio, 120.0f * ratio, 120.0f * ratio), buttonTexture);
			
			GUI.color = new Color(0.93f, 1f, 0f, 1f);
			
			// Charge ratio times ten, floored and clamped, picks the ring frame. A ratio of 0.37
			// gives floor(3.7) = 3, so frame 3.
			GUI.DrawTexture(new Rect(0, kickLeftPos.y + 50.0f * ratio, 100.0f * ratio, 100.0f * ratio), progressBarTextures[Mathf.Min(Mathf.FloorToInt(Player.kickChargeRatio() * 10), 10)]);
			GUI.DrawTexture(new Rect(kickRightPos.x, kickRightPos.y + 50.0f * ratio, 100.0f * ratio, 100.0f * ratio), progressBarTextures[Mathf.Min(Mathf.FloorToInt(Player.kickChargeRatio() * 10), 10)]);
			
			// The kick icon is drawn at half alpha until the kick is charged and at full alpha
			// once it is.
			if (!player.isKickCharged()) {
				GUI.color = new Color(0.93f, 1f, 0f, 0.5f);
			} else {
				GUI.color = new Color(0.93f, 1f, 0f, 1f);
			}
			
			GUI.DrawTexture(new Rect(0, kickLeftPos.y + 50.0f * ratio, 100.0f * ratio, 100.0f * ratio), kickLeftTexture);
			GUI.DrawTexture(new Rect(kickRightPos.x, kickRightPos.y + 50.0f * ratio, 100.0f * ratio, 100.0f * ratio), kickRightTexture);
			
			GUI.color = new Color(1f, 1f, 1f, 1f);
			
			// This reads as (touch 0 inside and the player not controlled) or (touch 1 inside). A
			// second touch always counts; a first touch only counts when player.controlled is
			// false. The left button makes the counter-clockwise kick.
			if (TouchHelper.IsTouchInsideArea(kickLeftRect, 0) && !player.controlled || TouchHelper.IsTouchInsideArea(kickLeftRect, 1)) {
				if (player.isKickCharged()) {
					MakeKickCounterClockwise();
				}
			}
			
			if (TouchHelper.IsTouchInsideArea(kickRightRect, 0) && !player.controlled || TouchHelper.IsTouchInsideArea(kickRightRect, 1)) {
				if (player.isKickCharged()) {
					MakeKickClockwise();
				}
			}
		}
		
		#endregion

        #region Special button drawing
		
		// The special button follows the kicks' pattern. Its ring shows the special skill's reload
		// ratio, and nothing of it is drawn unless playing with specials enabled.
		if (!specialsDisabled && state == GameState.PLAYING) {
			
			GUI.color = new Color(0f, 0f, 0f, 0.5f);
			
			GUI.DrawTexture(new Rect(-10 * ratio, specialLeftPos.y - 10.0f * ratio, 120.0f * ratio, 120.0f * ratio), buttonTexture);
			
			GUI.color = new Color(0.47f, 1f, 0f, 1f);
			
			// The reload ring is drawn only when a special skill is assigned. The icon below is
			// drawn either way.
			if (specialSkill != null) {
				GUI.DrawTexture(new Rect(0, specialLeftPos.y, 100.0f * ratio, 100.0f * ratio), progressBarTextures[Mathf.Min(Mathf.FloorToInt(specialSkill.ReloadRatio() * 10), 10)]);
			}
			
			if (specialSkill != null && !specialSkill.Enabled) {
				GUI.color = new Color(0.47f, 1f, 0f, 0.5f);
			} else {
				GUI.color = new Color(0.47f, 1f, 0f, 1f);
			}
			
			GUI.DrawTexture(new Rect(0, specialLeftPos.y, 100.0f * ratio, 100.0f * ratio), specialTexture);
			
			GUI.color = new Color(1f, 1f, 1f, 1f);
			if (specialSkill != null && !specialSkill.Enabled) {
				GUI.color = new Color(0.47f, 1f, 0f, 0.5f);
			} else {
				GUI.color = new Color(0.47f, 1f, 0f, 1f);
			}
			
			GUI.color = new Color(1f, 1f, 1f, 1f);
			
			if (TouchHelper.IsTouchInsideArea(specialLeftRect, 0) && !player.controlled || TouchHelper.IsTouchInsideArea(specialLeftRect, 1)) {
				if (specialSkill.Enabled) {
					FireSpecialSkill();
				}
			}
		}
		
		#endregion
		
		// Draws the local player's panel at the top left with its name. The panel label gets no
		// text and only shows the style's background.
		GUI.Label(new Rect(-24.0f * ratio, -5.0f * ratio, 134.0f * ratio, 150.0f * ratio), string.Empty, labelLeftStyle);
		GUI.Label(new Rect(0.0f * ratio, 10.0f * ratio, 100.0f * ratio, 48.0f * ratio), player.Name);
		
		GUI.color = new Color(1f, 1f, 1f, 0.25f);
		
		GUI.DrawTexture(new Rect(0.0f, 65f * ratio, 100.0f * ratio, 10.0f * ratio), lifeRedTexture);
		
		GUI.color = new Color(1f, 1f, 1f, 1f);
		
		// The first, faint bar is full width. This second bar's width scales with 1 -
		// Life/LifeFull, so the solid red part grows as life is lost.
		GUI.DrawTexture(new Rect(0.0f, 65f * ratio, 100.0f * (1f - player.Life/player.LifeFull) * ratio, 10.0f * ratio), lifeRedTexture);
		
		GUI.color = new Color(1f, 1f, 1f, 1f);
		
		// The opponent's panel mirrors the local one from the right edge and uses the opponent
		// chosen in Start.
		if (showingOpponentStatus) {
			GUI.Label(new Rect(Screen.width - 110.0f * ratio, -5.0f * ratio, 134.0f * ratio, 150.0f * ratio), string.Empty, labelRightStyle);
			GUI.Label(new Rect(Screen.width - 100.0f * ratio, 10.0f * ratio, 100.0f * ratio, 48.0f * ratio), opponent.Name);
			
			GUI.color = new Color(1f, 1f, 1f, 0.25f);
			
			GUI.DrawTexture(new Rect(Screen.width - 100.0f * ratio, 65f * ratio, 100.0f * ratio, 10.0f * ratio), lifeRedTexture);
			
			GUI.color = new Color(1f, 1f, 1f, 1f);
			
			GUI.DrawTexture(new Rect(Screen.width - 100.0f * ratio, 65f * ratio, 100.0f * (1f - opponent.Life/opponent.LifeFull) * ratio, 10.0f * ratio), lifeRedTexture);
			
			GUI.color = new Color(1f, 1f, 1f, 1f);
		}
		
		// Each result window is drawn only when it exists and reports Showing. Several can be
		// drawn in one frame, in this order.
		if (readyWindow != null && readyWindow.Showing) {
			readyWindow.drawOnGUI();
		}
		
		if (wonWindow != null && wonWindow.Showing) {
			wonWindow.drawOnGUI();
		}
		
		if (lostWindow != null && lostWindow.Showing) {
			lostWindow.drawOnGUI();
		}
		
		if (finishWindow != null && finishWindow.Showing) {
			finishWindow.drawOnGUI();
		}
		
		if (diconnectedWindow != null && diconnectedWindow.Showing) {
			diconnectedWindow.drawOnGUI();
		}
		
		// A combo label appears only from a combo of 2 upward.
		if (player.Combo > 1) {
			GUI.Label(new Rect(0.0f * ratio, 85.0f * ratio, 100.0f * ratio, 48.0f * ratio), this.Lang.GetString("combo") + "  " + player.Combo);
		}

		float flashDuration = 0.5f;
		
		// The alpha fades from 0.5 to 0 over half a second after a local hit. At incommingDelta
		// 0.25 it is (0.5 - 0.25) / 0.5 * 0.5 = 0.25.
		float red = Mathf.Max(flashDuration - incommingDelta, 0)/flashDuration*0.5f;
		GUI.color = new Color(1, 0, 0, red);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), rectTexture);
		GUI.color = new Color(1, 1, 1, 1);
	}
	
	public virtual void GameFinished(int playerId) {
	}
	
	public virtual void CloseGame() {
	}
	
	/// <summary>
	/// Recomputes damage and tells the player's object how much life is lost. The playerId must be
	/// present in both playersGameObjects and players.
	/// </summary>
	public virtual void UpdatePlayerLife(int playerId, float lifeOpp) {
		GLPlayer p = null;
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(playerId, out pgo);
		players.TryGetValue(playerId, out p);
		
		damage = 0;
		// damage is the sum of 1 - LifeRatioRemaining over every player other than playerId. With
		// one other player at 0.4 remaining, damage is 0.6.
		foreach (GLPlayer pl in players.Values) {
			if (pl.PlayerId != playerId) {
				damage += 1 - pl.LifeRatioRemaining;
			}
		}
		
		// The value sent is the fraction of life lost, for example 0.25 when three quarters
		// remain.
		pgo.SendMessage("LifeChanged", 1 - (p.Life/p.LifeFull));
	}
	
	public virtual void UpdatePlayerCombo(int playerId, int combo) {
	}
	
	public virtual void DefenseHit(Vector2 position) {
		// Hits closer together than 0.02 seconds are dropped entirely, so neither the sound nor an
		// effect plays for them.
		if (Time.time - lastDefenseHitSoundPlayed > 0.02) {
			
			soundScript.PlayDefenseHitSound();
			
			lastDefenseHitSoundPlayed = Time.time;
		
			// Random.Range with int bounds excludes the upper bound, so the index always lies
			// inside defenseHitEffects.
			int effectIndex = UnityEngine.Random.Range(0, defenseHitEffects.Count);
			GameObject effect = CFX_SpawnSystem.GetNextObject(defenseHitEffects[effectIndex], true); 
			effect.transform.position = new Vector3(position.x, position.y, 9);
		}
	}
	
	protected float toxicDelta;
	
	/// <summary>
	/// Plays a kick or punch sound and effect at the hit point and shakes the camera: 100 for
	/// kicks, 20 for punches.
	/// </summary>
	public virtual void IncommingHit(int playerId, Vector2 position, bool kick) {
		if (kick) {
			soundScript.PlayKickHitSound();
			
			GameObject effect = CFX_SpawnSystem.GetNextObject(kickHitEffects[0], true); 
			effect.transform.position = new Vector3(position.x, position.y, 9);
			cameraObj.SendMessage ("MakeCameraShake", 100.0f);
		} else {
			soundScript.PlayIncommingHitSound();
		
			GameObject effect = CFX_SpawnSystem.GetNextObject(incommingHitEffects[0], true); 
			effect.transform.position = new Vector3(position.x, position.y, 9);
			cameraObj.SendMessage ("MakeCameraShake", 20.0f);
		}
		
		// Range(0, 4) yields 0 to 3, so a pain sound plays for three of the four values.
		if (UnityEngine.Random.Range(0, 4) < 3) {
			soundScript.PlayPainSound();
		}
		
		// Only hits on the local player restart the red flash, count toward IncommingHits and
		// trigger a 500 ms vibration.
		if (playerId == player.PlayerId) {
			incommingDelta = 0.0f;
			player.IncommingHits++;
			
			MultiplatformVibrationManager.Vibrate(500);
		}
		
		UnityEngine.Debug.Log("INCOMMING");
	}
	
	/// <summary>
	/// Kicks are counted only for the local player's own hits. Any outgoing hit by the local player
	/// gives a 200 ms vibration.
	/// </summary>
	public virtual void OutgoingHit(int playerId, Vector2 position, bool kick) {
		UnityEngine.Debug.Log("OUTGOING");
		if (playerId == player.PlayerId && kick) {
			player.Kicks++;
		}
		
		if (playerId == player.PlayerId) {
			MultiplatformVibrationManager.Vibrate(200);
		}
	}

	public virtual void Ready() {
	}

	public virtual void MakeKickClockwise() {        
    }
	
	public virtual void MakeKickCounterClockwise() {

	}
	
	public virtual void FireSpecialSkill() {
	}
	
	/// <summary>
	/// Returns whichever controller last ran Start.
	/// </summary>
	public static GameController Instance {get { return instance; }}
	public GameObject PlayerGameObject { get { return playerGameObject; } set { playerGameObject = value; } }
	public GLPlayer Player { get { return player; } set { player = value; } }
	public GameReport Report { get { return report; } set { report = value; } }
	public Dictionary<int, GameObject> PlayersGameObjects { get { return playersGameObjects; } set { playersGameObjects = value; } }
	public Dictionary<int, GLPlayer> Players { get { return players; } set { players = value; } }
	public GLSpecialSkill SpecialSkill { get { return specialSkill; } set { specialSkill = value; } }
	
	public float BoundariesWidth { get { return boundariesWidth; } set { boundariesWidth = value; } }
	public float BoundariesHeight { get { return boundariesHeight; } set { boundariesHeight = value; } }
	
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
	}
	
	/// <summary>
	/// The base controller always answers true.
	/// </summary>
	public virtual bool IsGameServer() {
		return true;
	}
	
	/// <summary>
	/// True when p has the same id as the local player.
	/// </summary>
	public virtual bool IsPlayerOfClient(GLPlayer p) {
		return Player.PlayerId == p.PlayerId;
	}
	
	public int OngoingInstantiationPlayerId { get { return ongoingInstantiationPlayerId; } }

	/// <summary>
	/// Sends SlowSpeed to every player object except the given player's, looked up through Instance
	/// rather than this controller.
	/// </summary>
	public void SlowSpeedOpponents(GLPlayer player) {       
		UnityEngine.Debug.Log("special slow spoeed");
		foreach (KeyValuePair<int, GameObject> entry in Instance.PlayersGameObjects) {
			if (entry.Key != player.PlayerId) {
				entry.Value.SendMessage("SlowSpeed");
			}
		}
    }
	
	/// <summary>
	/// Unlike SlowSpeedOpponents, this reaches every player object, the caster included.
	/// </summary>
	public void NormalSpeedOpponents() {
		foreach (GameObject entry in Instance.PlayersGameObjects.Values) {                 
			entry.SendMessage("NormalSpeed");
		}
    }
	
	/// <summary>
	/// Looks up the player's object by id; the id must be present in playersGameObjects. It spawns
	/// the invisibility effect at the player's position.
	/// </summary>
	public virtual void SetInvisible(GLPlayer player) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		pgo.SendMessage("SetInvisible");
		
		GameObject effect = CFX_SpawnSystem.GetNextObject(invisibilityEffect, true); 
		// The effect is placed at z -5, while the hit effects use z 9.
		effect.transform.position = new Vector3(player.Position.x, player.Position.y, -5);
	}
	
	public virtual void UnsetInvisible(GLPlayer player) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		pgo.SendMessage("UnsetInvisible");
	}
	
	/// <summary>
	/// Tells the object and also sets the untouchable flag on the GLPlayer. UnsetUntouchable clears
	/// both.
	/// </summary>
	public virtual void SetUntouchable(GLPlayer player) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		pgo.SendMessage("SetUntouchable");
		
		player.untouchable = true;
	}
	
	public virtual void UnsetUntouchable(GLPlayer player) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		pgo.SendMessage("UnsetUntouchable");
		
		player.untouchable = false;
	}
	
	public virtual void SetFireArms(GLPlayer player) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		pgo.SendMessage("SetFireArms");
		
		player.FireArms = true;
	}
	
	public virtual void UnsetFireArms(GLPlayer player) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		pgo.SendMessage("UnsetFireArms");
		
		player.FireArms = false;
	}
	
	public virtual void SetHeavy(GLPlayer player, bool others) {
	}
	
	public virtual void UnsetHeavy(GLPlayer player) {
	}
	
	public virtual void SetFlexible(GLPlayer player, bool others) {
	}
	
	public virtual void UnsetFlexible(GLPlayer player) {
	}
	
	/// <summary>
	/// Enlarges the given player and raises every other player's hit multiplier to 3. UnsetBig puts
	/// the others back to 1.
	/// </summary>
	public virtual void SetBig(GLPlayer player, bool others) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		pgo.SendMessage("SetBig");
		
		foreach (GameObject gop in playersGameObjects.Values) {
			// Each object's tag is parsed as an integer player id. A tag that is not a number
			// makes int.Parse throw a FormatException.
			if (int.Parse(gop.tag) != player.PlayerId) {
				gop.BroadcastMessage("SetHitMultiplier", 3f);
			}
		}
	}
	
	public virtual void UnsetBig(GLPlayer player) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		pgo.SendMessage("UnsetBig");
		
		foreach (GameObject gop in playersGameObjects.Values) {
			if (int.Parse(gop.tag) != player.PlayerId) {
				gop.BroadcastMessage("SetHitMultiplier", 1f);
			}
		}
	}
	
	/// <summary>
	/// Only the given player's object is told. No multipliers change, unlike SetBig.
	/// </summary>
	public virtual void SetSmall(GLPlayer player, bool others) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		pgo.SendMessage("SetSmall");
	}
	
	public virtual void UnsetSmall(GLPlayer player) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		pgo.SendMessage("UnsetSmall");
	}
	
	public virtual void SetSwitchedControl(GLPlayer player, bool others) {
	}
	
	public virtual void UnsetSwitchedControl(GLPlayer player) {
	}
	
	public virtual void RecoverLife(GLPlayer player) {
	}
	
	public virtual GameObject FirePowerBall(GLPlayer player) {
		return null;
	}
	
	public virtual void DestroyPowerBall(GameObject powerBall) {
	}
	
	public virtual void Recharge(GLPlayer player) {
	}
	
	public virtual void AttackUpgrade(GLPlayer player) {
	}
	
	public virtual void DefenseUpgrade(GLPlayer player) {
	}
	
	public virtual void KickUpgrade(GLPlayer player) {
	}
	
	public float StartTime { get { return startTime; } }
	public float PlayingStartTime { get { return playingStartTime; } }
	public int Reward { set { reward = value; } get { return reward; } }
	public int XpPoints { set { xpPoints = value; } get { return xpPoints; } }
	public float Damage { set { damage = value; } get { return damage; } }
	
	public bool GlobalRulesActive { get { return globalRulesActive; } }
	
	public GLTournament Tournament { get { return tournament; } }
	
	public bool SpecialsDisabled { get { return specialsDisabled; } }
	public bool KicksDisabled { get { return kicksDisabled; } }
	public bool PowerUpsDisabled { get { return powerUpsDisabled; } }
	
	public bool PlayersLoaded { get { return playersLoaded; } }
	
	public float PlayingDelta { get { return playingDelta; } }
	public GameState State { get { return state; } set { state = value; } }
	public Lang Lang { set { lang = value; } get { return lang; } }
	
	/// <summary>
	/// Returns the id the pad must later pass to UseTeleport and EndTeleport.
	/// </summary>
	public int AddTeleport(Vector2 position) {
		int teleportId = teleportPositions.Count;
		teleportPositions.Add(teleportId, position);
		
		return teleportId;
	}
	
	/// <summary>
	/// Moves a player from pad teleportId to another pad. The move is skipped while the player is
	/// already teleporting or less than one second has passed since the last teleport.
	/// </summary>
	public virtual void UseTeleport(int teleportId, int playerId) {
		GLPlayer player = null;
		
		players.TryGetValue(playerId, out player);
		
		UnityEngine.Debug.Log("start a " + teleportId + " " + player.TeleportId + " " + player.Teleporting + " " + player.PlayerId);
		
		if (player.Teleporting) {
			return;
		}
		
		if (player.TeleportDelta < 1) {
			return;
		}
		
		int otherTeleportId = teleportId;
		
		// Takes the last key that differs from teleportId in enumeration order. With pads 0 and 1,
		// using 0 picks 1. With a single pad the id stays the same, diff is zero and the player
		// does not move.
		foreach(KeyValuePair<int, Vector2> entry in teleportPositions) {
			if (entry.Key != teleportId) {
				otherTeleportId = entry.Key;
			}
		}
		
		Vector2 otherTeleportPosition = new Vector2();
		teleportPositions.TryGetValue(otherTeleportId, out otherTeleportPosition);
		
		Vector2 teleportPosition = new Vector2();
		teleportPositions.TryGetValue(teleportId, out teleportPosition);
		
		// The player is shifted by the offset between the pads, not placed on the target pad. For
		// pads at (-3, 2) and (4, -1), a player at (-2.8, 2.1) moves by (7, -3) to (4.2, -0.9).
		Vector2 diff = otherTeleportPosition - teleportPosition;
		
		GameObject playerGameObj = null;
		
		playersGameObjects.TryGetValue(playerId, out playerGameObj);
		
		// z is kept so the player stays on its depth layer.
		playerGameObj.transform.position = new Vector3(playerGameObj.transform.position.x + diff.x, playerGameObj.transform.position.y + diff.y, playerGameObj.transform.position.z);
		
		// These three fields block a second teleport until EndTeleport or Update's three-second
		// timeout clears Teleporting.
		player.TeleportDelta = 0.0f;
		player.Teleporting = true;
		player.TeleportId = teleportId;
		
		UnityEngine.Debug.Log("start b " + teleportId + " " + otherTeleportPosition.y + " " + playerGameObj.transform.position.y + " " + player.PlayerId);
		
		// The poof appears at the pad the player left, not where the player arrives.
		GameObject effect = CFX_SpawnSystem.GetNextObject(teleportEffect, true); 
		effect.transform.position = new Vector3(teleportPosition.x, teleportPosition.y, 9);
	}
	
	/// <summary>
	/// Clears Teleporting when called with any pad other than the one the teleport started from. A
	/// call for the departure pad is ignored.
	/// </summary>
	public virtual void EndTeleport(int teleportId, int playerId) {
		GLPlayer player = null;
		
		players.TryGetValue(playerId, out player);
		
		UnityEngine.Debug.Log("end a " + teleportId + " " + player.TeleportId + " " + player.Teleporting + " " + player.PlayerId);
		
		if (teleportId == player.TeleportId) {
			return;
		}
		
		player.Teleporting = false;
		
		UnityEngine.Debug.Log("end b " + teleportId + " " + player.TeleportId + " " + player.Teleporting + " " + player.PlayerId);
	}
	
	public virtual void SetTeleport(GLPlayer player) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		pgo.SendMessage("SetTeleport");
		
		GameObject effect = CFX_SpawnSystem.GetNextObject(invisibilityEffect, true);
		effect.transform.position = new Vector3(player.Position.x, player.Position.y, -5);
	}
	
	/// <summary>
	/// Asks the object to undo the teleport look only while the player is not invisible.
	/// </summary>
	public virtual void UnsetTeleport(GLPlayer player) {
		GameObject pgo = null;
		
		playersGameObjects.TryGetValue(player.PlayerId, out pgo);
		
		if (!player.Invisible) {
			pgo.SendMessage("UnsetTeleport");
		}
	}
	
	public GLPlayer ToxicPlayer { get { return toxicPlayer; } set { toxicPlayer = value; } }
	
	public virtual void ToxicFinished() {
	}
	
	public virtual void ToxicStart() {
	}
	
	public GameObject ToxicPlayerObject { get { return toxicPlayerObject; } set { toxicPlayerObject = value; } }
	
	public Dictionary<int, GLPlayer> Opponents { get { return opponents; } }
	public bool PowerUpsSpecialDisabled { get { return powerUpsSpecialDisabled; } set { powerUpsSpecialDisabled = value; } }
}
