using UnityEngine;

/// <summary>
/// effectDuration 0 means the reload is only the base time scaled by level, so level 2 gives 16 - 2.4 = 13.6 s.
/// There is no timed end here.
/// </summary>
public class GLSpecialSkillPowerBall : GLSpecialSkill
{
	private GameObject powerBallGameObject;
	private float scale;

	public GLSpecialSkillPowerBall(int level, GLPlayer player) : base(level, player)
	{
		this.level = level;

		timeToReload = 16f;
		effectDuration = 0f;

		RecalculateReloadTimeWithLvl();
	}
	
	public GameObject PowerBallGameObject
	{
		get { return powerBallGameObject; }
		set { powerBallGameObject = value; }
	}

	protected override void FireImpactStarted()
	{
		base.FireImpactStarted();
		powerBallGameObject = GameController.Instance.FirePowerBall(player);
		if (powerBallGameObject != null)
		{
			// The ball is tagged with the owner's id so that hits can be attributed.
			powerBallGameObject.tag = player.PlayerId.ToString();
		}
	}

	protected override void FireImpactEnded()
	{
		base.FireImpactEnded();
		if (powerBallGameObject != null)
		{
			GameController.Instance.DestroyPowerBall(powerBallGameObject);
		}

		// Clearing the reference allows the next fire to create a new ball.
		powerBallGameObject = null;
		scale = 0;
	}

	public override void Update()
	{
		base.Update();
	}
}
