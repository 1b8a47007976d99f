/*
 * Static formulas turn a match result, or a tournament id, into integer reward and XP amounts,
 * each adding 5 to five times a level or id. calculateXpPoints builds on calculateReward when the
 * player has life left.
 */
using UnityEngine;

public class GLRewardCalculator {

	public GLRewardCalculator ()
	{
	}

	public static int calculateReward(int level, float time, float lifeRemaining, int maxCombo, int kicks)
	{
		int rewardMultiplier = 0;
		if (lifeRemaining >= 0.66f)
		{
			rewardMultiplier = 3;
		}
		else if (lifeRemaining >= 0.33f)
		{
			rewardMultiplier = 2;
		}
		else
		{
			rewardMultiplier = 1;
		}

		rewardMultiplier = 1;

		// With the multiplier at 1, level 4 returns 20 + 5 = 25.
		return (rewardMultiplier * Mathf.RoundToInt((5 * level))) + 5;
	}

	public static int calculateXpPoints(int level, float time, float lifeRemaining, float lifeDemage, int maxCombo, int kicks)
	{
		int xpPoints = 0;
		if (lifeRemaining > 0)
		{
			// At level 4 with life left, this gives 25 * 3 = 75.
			xpPoints = calculateReward(level, time, lifeRemaining, maxCombo, kicks) * 3;
		}
		else
		{
			// With no life left, the player gets 2 times when lifeDemage is at least 0.5 and 1
			// time otherwise. Level 4 with 0.6 gives 2 * 20 + 5 = 45.
			if (lifeDemage >= 0.5f)
			{
				xpPoints = 2;
			}
			else
			{
				xpPoints = 1;
			}

			xpPoints = (xpPoints * Mathf.RoundToInt((5 * level))) + 5;
		}

		return xpPoints;
	}

	public static int calculateRewardCompleted(int tournamentId)
	{
		return Mathf.RoundToInt((5 * tournamentId)) + 5;
	}

	public static int calculateRewardMedal(int tournamentId)
	{
		return Mathf.RoundToInt((5 * tournamentId)) + 5;
	}

	public static int calculateRewardBelt(int tournamentId)
	{
		return Mathf.RoundToInt((5 * tournamentId)) + 5;
	}
}
