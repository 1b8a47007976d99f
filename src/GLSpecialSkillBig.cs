using UnityEngine;

/// <summary>
/// Enlarges the player for effectDuration seconds.
/// </summary>
public class GLSpecialSkillBig : GLSpecialSkill
{
	public GLSpecialSkillBig(int level, GLPlayer player) : base(level, player)
	{
		this.level = level;

		timeToReload = 18f;
		effectDuration = 7;

		RecalculateReloadTimeWithLvl();
	}

	protected override void FireImpactStarted()
	{
		base.FireImpactStarted();
		GameController.Instance.SetBig(player, false);
	}

	protected override void FireImpactEnded()
	{
		base.FireImpactEnded();
		GameController.Instance.UnsetBig(player);
	}
	
	public override void Update()
	{
		base.Update();
		// The effect ends effectDuration seconds after firing, while the reload keeps running.
		if (fired && Time.time > firedTime + effectDuration)
		{
			FireImpactEnded();
		}
	}
}
