using UnityEngine;

/// <summary>
/// Base class for timed specials. It handles the reload countdown, a 3 s refire lockout and the
/// fired flag. Subclasses end their effect from Update.
/// </summary>
public class GLSpecialSkill
{
	protected bool enabled;
	protected int level;
	
	protected float firedTime;
	protected float timeToReload = 20f;

	protected GLPlayer player;
	protected bool fired;

	/// <summary>
	/// Seconds the effect lasts; also added to the reload by RecalculateReloadTimeWithLvl.
	/// </summary>
	protected float effectDuration = 7;

	public GLSpecialSkill(int level, GLPlayer player)
	{
		this.level = level;
		this.player = player;
		firedTime = Time.time;
	}

	/// <summary>
	/// Subclasses must set timeToReload and effectDuration before calling this. Base 18, level 2 and effectDuration 7 give
	/// 18 - 2.7 + 7 = 22.3 s.
	/// </summary>
	protected void RecalculateReloadTimeWithLvl()
	{
		timeToReload = timeToReload - 0.075f * (timeToReload * player.SpecialLvl) + effectDuration;
	}
	
	public void Fire()
	{
		// Presses within 3 s of the last fire are ignored.
		if (Time.time - firedTime < 3f)
		{
			return;
		}

		firedTime = Time.time;
		enabled = false;

		FireImpactStarted();
	}

	public virtual void Update()
	{
		if (enabled == false)
		{
			if(Time.time - firedTime >= timeToReload)
			{
				enabled = true;
			}
		}
	}

	protected virtual void FireImpactStarted()
	{
		fired = true;
	}

	protected virtual void FireImpactEnded()
	{
		fired = false;
	}

	public float ReloadRatio()
	{
		return Mathf.Min((Time.time - firedTime) / timeToReload, 1);
	}

	public bool Enabled
	{
		get { return enabled; }
		// Zeroing firedTime makes ReloadRatio report fully reloaded at once.
		set { enabled = value; firedTime = 0; }
	}

	public bool Fired
	{
		get { return fired; }
		set { fired = value; }
	}
}
