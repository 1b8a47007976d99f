/*
 * Keeps the state of one fighter: current, full and pre-hit life, skill levels with separate
 * power-up boosts, equipment, match statistics and flags exposed through properties. The longer
 * constructors set full life to 150 plus 5 per defense level and look up the hat, gloves and
 * shorts by id. applyDamage later reads the hat and kickChargeTime reads the shorts, so both rely
 * on a constructor that did that lookup. applyDamage lowers life, clamps it at 0 and marks the
 * player DEAD, after which it ignores further hits.
 */
using UnityEngine;

public class GLPlayer
{
	public enum LifeState
	{
		ALIVE,
		DEAD
	}

	public enum SpecialSkillType
	{
		POWER_BALL,
		RECOVERY,
		TIME_FREEZE,
		INVISIBLE,
		UNTOUCHABLE		
	}

	public enum LifeLevel
	{
		LOW,
		MEDIUM,
		HIGH
	}

	private int playerId;
	
	private float life;
	private float lifeFull;
	private float lifeLast;

	private int hitLvl;
	private int speedLvl;
	private int defenseLvl;
	private int specialLvl;
	private float speedScale = 1f;

	/// <summary>
	/// These static fields can be written, so a change only reaches players constructed afterwards.
	/// DEFAULT_LIFE is the base of lifeFull, DEFAULT_HIT is the damage at equal levels and
	/// DEFAULT_KICK is the base kick charge time.
	/// </summary>
	public static float DEFAULT_LIFE = 150f;
	public static float DEFAULT_HIT = 10f;
	public static float DEFAULT_KICK = 5f;
	/// <summary>
	/// DEFAULT_DEFENSE and DEFAULT_SKILL have no initializer, so they are 0 until assigned.
	/// </summary>
	public static float DEFAULT_DEFENSE;
	public static float DEFAULT_SKILL;

	private Color colorFill;
	private Color colorOutline;
	private string name;
	private LifeState lifeState;
	private int healthLabelsCount;
	private int combo;
	private int startingPosition;
	private bool controlEnabled;
	private float lastComboTime;
	private int lastCombo;
	private Vector3 position;

	private SpecialSkillType specialSkill;
	private int specialSkillId;
	public int hatId;
	public int shortsId;
	public int glovesId;
	public int bootsId;

	public bool untouchable;

	public bool controlled;

	private int wons;
	private int looses;
	private int level;
	private int maxCombo;
	private int kicks;
	private int incommingHits;
	public float kickDeltaTime;
	private float lastKickTime;

	private bool isKicking;

	private GLEquipment selectedHat;
	private GLEquipment selectedGloves;
	private GLEquipment selectedShorts;

	private float lastAliveInfoReceivedTime;

	private int difficultyLvl;
	private bool invisible;
	private float teleportDelta;
	private bool teleporting;
	private int teleportId;
	private int clan;

	private bool fireArms;

	/// <summary>
	/// Power-up boosts are kept apart from the base levels and are added to them where a level is
	/// used, as in applyDamage and kickChargeTime.
	/// </summary>
	private int hitLvlPowerUp;
	private int speedLvlPowerUp;
	private int defenseLvlPowerUp;

	/// <summary>
	/// Sets full life of 150 with all levels at 0. It does no equipment lookup, so selectedHat and
	/// selectedShorts stay null.
	/// </summary>
	public GLPlayer(int playerId)
	{
		this.playerId = playerId;
		lifeFull = DEFAULT_LIFE;
		life = DEFAULT_LIFE;
		lifeLast = DEFAULT_LIFE;
		hitLvl = 0;
		speedLvl = 0;
		defenseLvl = 0;
	}

	public GLPlayer(int playerId, int hitLvl, int defenseLvl, int speedLvl, int specialLvl, Color fill, Color outline, int specialSkillId, 
	                int hatId, int shortsId, int glovesId, int bootsId, string name, int level, int wons, int looses, float health)
	{
		this.playerId = playerId;
		// Defense 4 gives 150 + 20 = 170 for full, current and last life.
		lifeFull = DEFAULT_LIFE + 5 * defenseLvl;
		life = DEFAULT_LIFE + 5 * defenseLvl;
		lifeLast = DEFAULT_LIFE + 5 * defenseLvl;
		this.hitLvl = hitLvl;
		this.speedLvl = speedLvl;
		this.defenseLvl = defenseLvl;
		colorFill = fill;
		colorOutline = outline;
		SpecialSkillId = specialSkillId;
		this.hatId = hatId;
		this.shortsId = shortsId;
		this.glovesId = glovesId;
		this.bootsId = bootsId;
		this.name = name;
		this.level = level;
		this.wons = wons;
		this.looses = looses;
		this.specialLvl = specialLvl;
		// health is a fraction of full life: defense 4 with health 0.5 sets Life to 85 while
		// LifeLast stays 170.
		Life = lifeFull * health;

		selectedHat = EquipmentsManager.GetEquipmentById(hatId);
		selectedGloves = EquipmentsManager.GetEquipmentById(glovesId);
		selectedShorts = EquipmentsManager.GetEquipmentById(shortsId);

	}


	/// <summary>
	/// Same setup as the constructor above, but without level, record or health. Those stay 0, and
	/// life stays full.
	/// </summary>
	public GLPlayer(int playerId, int hitLvl, int defenseLvl, int speedLvl, int specialLvl, Color fill, Color outline, int specialSkillId,
		                                            int hatId, int shortsId, int glovesId, int bootsId, string name = "")
	{
		this.playerId = playerId;
		lifeFull = DEFAULT_LIFE + 5 * defenseLvl;
		life = DEFAULT_LIFE + 5 * defenseLvl;
		lifeLast = DEFAULT_LIFE + 5 * defenseLvl;
		this.hitLvl = hitLvl;
		this.speedLvl = speedLvl;
		this.defenseLvl = defenseLvl;
		colorFill = fill;
		colorOutline = outline;
		SpecialSkillId = specialSkillId;
		this.hatId = hatId;
		this.shortsId = shortsId;
		this.glovesId = glovesId;
		this.bootsId = bootsId;
		this.name = name;
		this.specialLvl = specialLvl;

		selectedHat = EquipmentsManager.GetEquipmentById(hatId);
		selectedGloves = EquipmentsManager.GetEquipmentById(glovesId);
		selectedShorts = EquipmentsManager.GetEquipmentById(shortsId);
	}

	public void applyDamage(int hitLvlOpp, float strength, int comboOpp, float glovesSkillImprovedAmount, bool kick, bool firearm)
	{
		// A dead player takes no further damage, so life and LifeLast keep their values from the
		// moment of death.
		if (lifeState == LifeState.DEAD)
		{
			return;
		}

		// LifeLast holds the life from before this hit.
		lifeLast = life;

		float kickMultipler = 1;
		if (kick)
		{
			kickMultipler = 1.5f;
		}

		float firearmMultipler = 1;
		if (firearm)
		{
			firearmMultipler = 2;
		}

		float strengthPoints = 0;
		// When the attacker's hit level is at or above the effective defense (base plus power-up),
		// damage is 2 per level of difference plus DEFAULT_HIT. Hit 5 against defense 2 gives 3 *
		// 2 + 10 = 16.
		if (hitLvlOpp >= defenseLvl + defenseLvlPowerUp)
		{
			strengthPoints = (hitLvlOpp - (defenseLvl + defenseLvlPowerUp)) * 2 + DEFAULT_HIT;
		}
		else
		{
			// When defense is higher, damage is 8.9 times the difference to the power -0.154, so a
			// difference of 1 gives 8.9 and 2 gives about 8.0. The difference here is at least 1.
			strengthPoints = 8.9f * Mathf.Pow(-hitLvlOpp + (defenseLvl + defenseLvlPowerUp), -0.154f);							
		}

		// Kick and firearm multiply in turn: the 16 above becomes 24 as a kick, and 48 with a
		// firearm too.
		strengthPoints *= kickMultipler;
		strengthPoints *= firearmMultipler;

		// Each opponent combo step adds 20%, so combo 2 turns 24 into 24 + 9.6 = 33.6.
		strengthPoints += strengthPoints * comboOpp * 0.2f;

		// These three lines net to strengthPoints * (1 + (hat amount + gloves amount) / 100). With
		// a hat amount of 10 and gloves 5, 33.6 becomes 38.64.
		float oldStrengthPoints = strengthPoints * (1 - selectedHat.skillImprovedAmount / 100);
		float newStrengthPoints = strengthPoints * (1 + glovesSkillImprovedAmount / 100);

		strengthPoints = strengthPoints - oldStrengthPoints + newStrengthPoints;

		life = life - strengthPoints;
		// Life never goes below 0. Reaching 0 disables control and sets the state to DEAD.
		life = Mathf.Max(life, 0);

		if(life <= 0)
		{
			controlEnabled = false;
			lifeState = LifeState.DEAD;
		}
	}

	public int PlayerId
	{
		get
		{
			return playerId;
		}
	}

	public float Life
	{
		get
		{
			return life;
		}
		set
		{
			life = value;
		}
	}

	public float LifeFull
	{
		get
		{
			return lifeFull;
		}
		set
		{
			lifeFull = value;
		}
	}

	public float LifeLast
	{
		get
		{
			return lifeLast;
		}
		set
		{
			lifeLast = value;
		}
	}

	public int HitLvl
	{
		get
		{
			return hitLvl;
		}
		set
		{
			hitLvl = value;
		}
	}

	public int SpeedLvl
	{
		get
		{
			return speedLvl;
		}
		set
		{
			speedLvl = value;
		}
	}

	public int DefenseLvl
	{
		get
		{
			return defenseLvl;
		}
		set
		{
			defenseLvl = value;
		}
	}

	public Color ColorFill
	{
		get
		{
			return colorFill;
		}
		set
		{
			colorFill = value;
		}
	}

	public Color ColorOutline
	{
		get
		{
			return colorOutline;
		}
		set
		{
			colorOutline = value;
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public int StartingPosition
	{
		get
		{
			return startingPosition;
		}
		set
		{
			startingPosition = value;
		}
	}

	public int Combo
	{
		get {
			return combo;
		}
		// maxCombo only rises: a larger combo raises it, and lowering combo leaves it unchanged.
		set {
			combo = value;
			if(combo > maxCombo)
			{
				maxCombo = combo;
			}
		}
	}

	public bool ControlEnabled
	{
		get {
			return controlEnabled;
		}
		set {
			controlEnabled = value;
		}
	}

	public float LastComboTime
	{
		get {
			return lastComboTime;
		}
		set {
			lastComboTime = value;
		}
	}

	public int LastCombo
	{
		get {
			return lastCombo;
		}
		set {
			lastCombo = value;
		}
	}
	
	public SpecialSkillType SpecialSkill
	{
		get {
			return specialSkill;
		}
		set {
			specialSkill = value;
		}
	}

	public int SpecialLvl
	{
		get {
			return specialLvl;
		}
		set {
			specialLvl = value;
		}
	}

	public float SpeedScale
	{
		get {
			return speedScale;
		}
		set {
			speedScale = value;
		}
	}
	
	public Vector3 Position
	{
		get {
			return position;
		}
		set {
			position = value;
		}
	}

	public int SpecialSkillId
	{
		get {
			return specialSkillId;
		}
		set {
			specialSkillId = value;
		}
	}

	/// <summary>
	/// Wraps the public field untouchable, so both routes change the same value.
	/// </summary>
	public bool Untouchable
	{
		get {
			return untouchable;
		}
		set {
			untouchable = value;
		}
	}

	public int Wons
	{
		get {
			return wons;
		}
		set {
			wons = value;
		}
	}

	public int Looses
	{
		get {
			return looses;
		}
		set {
			looses = value;
		}
	}

	public int Level
	{
		get {
			return level;
		}
		set {
			level = value;
		}
	}

	public float kickChargeTime()
	{
		// Charge time falls 0.45 per speed level, power-up included, capped at 10 levels, then
		// shrinks by the shorts' percentage. Speed 4 with shorts at 10 gives (5 - 1.8) * 0.9 =
		// 2.88, and at the cap the base part is 0.5.
		return (DEFAULT_KICK - 0.45f * Mathf.Min(speedLvl + speedLvlPowerUp, 10)) * (1 - selectedShorts.skillImprovedAmount / 100);
	}

	/// <summary>
	/// 85 of 170 gives 0.5.
	/// </summary>
	public float LifeRatioRemaining
	{
		get {
			return life / lifeFull;
		}
	}

	public float LastKickTime
	{
		get
		{
			return lastKickTime;
		}
		set
		{
			lastKickTime = value;
		}
	}

	/// <summary>
	/// Read-only; only the Combo setter changes it.
	/// </summary>
	public int MaxCombo
	{
		get
		{
			return maxCombo;
		}
	}

	public int Kicks
	{
		get
		{
			return kicks;
		}
		set
		{
			kicks = value;
		}
	}

	public int IncommingHits
	{
		get
		{
			return incommingHits;
		}
		set
		{
			incommingHits = value;
		}
	}

	public float kickChargeRatio()
	{
		// With a charge time of 2.88, a kickDeltaTime of 1.44 gives 0.5, and any value from 2.88
		// up gives 1.
		return Mathf.Min(kickDeltaTime / kickChargeTime(), 1);
	}

	public GLEquipment SelectedHat
	{
		get
		{
			return selectedHat;
		}
	}

	public bool isKickCharged()
	{
		// Uses the same threshold as kickChargeRatio, so it turns true when that ratio reaches 1.
		return kickDeltaTime >= kickChargeTime();
	}

	public bool IsKicking
	{
		get
		{
			return isKicking;
		}
		set
		{
			isKicking = value;
		}
	}

	public GLEquipment SelectedGloves
	{
		get
		{
			return selectedGloves;
		}
	}

	public GLEquipment SelectedShorts
	{
		get
		{
			return selectedShorts;
		}
	}

	public float LastAliveInfoReceivedTime
	{
		get
		{
			return lastAliveInfoReceivedTime;
		}
		set
		{
			lastAliveInfoReceivedTime = value;
		}
	}

	public int DifficultyLvl
	{
		get
		{
			return difficultyLvl;
		}
		set
		{
			difficultyLvl = value;
		}
	}

	public bool Invisible
	{
		get
		{
			return invisible;
		}
		set
		{
			invisible = value;
		}
	}

	public float TeleportDelta
	{
		get
		{
			return teleportDelta;
		}
		set
		{
			teleportDelta = value;
		}
	}

	public bool Teleporting
	{
		get
		{
			return teleporting;
		}
		set
		{
			teleporting = value;
		}
	}

	public int TeleportId
	{
		get
		{
			return teleportId;
		}
		set
		{
			teleportId = value;
		}
	}

	public int Clan
	{
		get
		{
			return clan;
		}
		set
		{
			clan = value;
		}
	}

	public bool FireArms
	{
		get
		{
			return fireArms;
		}
		set
		{
			fireArms = value;
		}
	}

	public int HitLvlPowerUp
	{
		get
		{
			return hitLvlPowerUp;
		}
		set
		{
			hitLvlPowerUp = value;
		}
	}

	public int DefenseLvlPowerUp
	{
		get
		{
			return defenseLvlPowerUp;
		}
		set
		{
			defenseLvlPowerUp = value;
		}
	}

	public int SpeedLvlPowerUp
	{
		get
		{
			return speedLvlPowerUp;
		}
		set
		{
			speedLvlPowerUp = value;
		}
	}
}
