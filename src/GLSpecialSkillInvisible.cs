using UnityEngine;

/// <summary>
/// Hides the player for effectDuration seconds. It sets the player flag and the scene state together.
/// </summary>
public class GLSpecialSkillInvisible : GLSpecialSkill
{
	public GLSpecialSkillInvisible(int level, GLPlayer player) : base(level, player)
	{
		this.level = level;
		
		timeToReload = 20f;
		effectDuration = 7;
		
		RecalculateReloadTimeWithLvl();
	}
	
	protected override void FireImpactStarted()
	{
		base.FireImpactStarted();
		player.Invisible = true;
		GameController.Instance.SetInvisible(player);
	}

	protected override void FireImpactEnded()
	{
		base.FireImpactEnded();
		// Both are cleared together so the flag and the scene stay in step.
		player.Invisible = false;
		GameController.Instance.UnsetInvisible(player);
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
