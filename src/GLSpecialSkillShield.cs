/*
 * Firing sets the state through GameController, and Update unsets it once more than effectDuration
 * seconds have passed. At SpecialLvl 0 the reload is 22 + 7 = 29 s, and at level 2 it is 22 - 3.3
 * + 7 = 25.7 s.
 */
using UnityEngine;

/// <summary>
/// Makes the player untouchable for effectDuration seconds. The reload scales with level.
/// </summary>
public class GLSpecialSkillShield : GLSpecialSkill
{
	public GLSpecialSkillShield(int level, GLPlayer player) : base(level, player)
	{
		this.level = level;
		
		timeToReload = 22f;
		effectDuration = 7;
		
		RecalculateReloadTimeWithLvl();
	}
	
	protected override void FireImpactStarted()
	{
		base.FireImpactStarted();
		GameController.Instance.SetUntouchable(player);
	}
	
	protected override void FireImpactEnded()
	{
		base.FireImpactEnded();
		GameController.Instance.UnsetUntouchable(player);
	}
	
	public override void Update()
	{
		base.Update();
		if (fired && Time.time > firedTime + effectDuration)
		{
			FireImpactEnded();
		}
	}
}
