using UnityEngine;

/// <summary>
/// Gives the player firearms for effectDuration seconds.
/// </summary>
public class GLSpecialSkillFireArms : GLSpecialSkill
{
	public GLSpecialSkillFireArms(int level, GLPlayer player) : base(level, player)
	{
		this.level = level;

		timeToReload = 22f;
		effectDuration = 7;

		RecalculateReloadTimeWithLvl();
	}

	protected override void FireImpactStarted()
	{
		base.FireImpactStarted();
		GameController.Instance.SetFireArms(player);
	}

	protected override void FireImpactEnded()
	{
		base.FireImpactEnded();
		GameController.Instance.UnsetFireArms(player);
	}
	
	public override void Update()
	{
		base.Update();
		// Effect window is effectDuration seconds from firing.
		if (fired && Time.time > firedTime + effectDuration)
		{
			FireImpactEnded();
		}
	}
}
