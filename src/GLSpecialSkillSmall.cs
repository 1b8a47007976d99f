/*
 * Shrinks the player through GameController when fired, and Update restores the size after
 * effectDuration seconds. The reload is 12 s scaled by level plus 5, so level 2 gives 12 - 1.8 + 5
 * = 15.2 s.
 */
using UnityEngine;

public class GLSpecialSkillSmall : GLSpecialSkill
{
	public GLSpecialSkillSmall(int level, GLPlayer player) : base(level, player)
	{
		this.level = level;

		timeToReload = 12f;
		effectDuration = 5;

		RecalculateReloadTimeWithLvl();
	}


	protected override void FireImpactStarted()
	{
		base.FireImpactStarted();
		GameController.Instance.SetSmall(player, false);
	}

	protected override void FireImpactEnded()
	{
		base.FireImpactEnded();
		GameController.Instance.UnsetSmall(player);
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
