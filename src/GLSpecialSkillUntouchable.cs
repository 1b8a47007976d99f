using UnityEngine;

/// <summary>
/// Untouchable for a fixed 7 s duration. Here effectDuration stays 7 from the base class, so level 0 gives 29
/// s.
/// </summary>
public class GLSpecialSkillUntouchable : GLSpecialSkill {

	private float duration = 7f;
	public GLSpecialSkillUntouchable (int level, GLPlayer player) : base(level, player)
	{
		this.level = level;
		timeToReload = 22f;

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
		if (fired && Time.time > firedTime + duration)
		{
			FireImpactEnded();
		}
	}

}
