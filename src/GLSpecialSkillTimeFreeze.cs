/*
 * Slows the firer's opponents through GameController, and Update restores normal speed once the
 * local 7 s duration has passed. No level recalculation runs, so the reload stays a flat 22 s.
 */
using UnityEngine;

public class GLSpecialSkillTimeFreeze : GLSpecialSkill
{
	private float duration = 7f;

	public GLSpecialSkillTimeFreeze(int level, GLPlayer player) : base(level, player)
	{
		this.level = level;
		timeToReload = 22f;
	}

	protected override void FireImpactStarted()
	{
		base.FireImpactStarted();
		GameController.Instance.SlowSpeedOpponents(player);
	}

	protected override void FireImpactEnded()
	{
		base.FireImpactEnded();
		GameController.Instance.NormalSpeedOpponents();
	}
	
	public override void Update()
	{
		base.Update();
		if (fired && Time.time > firedTime + duration)
		{
			FireImpactEnded();
		}
	}
}
