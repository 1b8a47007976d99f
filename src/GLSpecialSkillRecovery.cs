/*
 * Restores life through GameController when fired and ends at once; the reload is a flat 20 s, not
 * scaled by level.
 */
using UnityEngine;

public class GLSpecialSkillRecovery : GLSpecialSkill
{
	public GLSpecialSkillRecovery(int level, GLPlayer player) : base(level, player)
	{
		this.level = level;
		
		timeToReload = 20f;
	}

	protected override void FireImpactStarted()
	{
		GameController.Instance.RecoverLife(player);
		FireImpactEnded();
	}

	protected override void FireImpactEnded()
	{
	}
}
