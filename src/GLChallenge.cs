/*
 * Holds the settings of one challenge: its type, the player count, difficulty, the damage,
 * seconds, combo and kick values it uses, and the owning tournament id. The constructor copies the
 * params rules into the rules list and leaves orderId for callers to set.
 */
using System.Collections;

public class GLChallenge
{

	public enum ChallengeType
	{
		DEMAGE,
		TIMER,
		COMBO,
		HOLD_ON,
		KICKS,
		NO_KICKS,
		POWER_BALL
	}
	public int id;
	public int players;
	public float demage;
	public int seconds;
	public int difficulty;
	public int combo;
	public int kicks;

	public ChallengeType type;

	public ArrayList rules = new ArrayList();

	public int tournamentId;
	public int orderId;

	public GLChallenge(int id, int players, float demage, int seconds, int difficulty, int combo, int kicks, ChallengeType type, int tournamentId, params GLTournament.TournamentRule[] rules)
	{
		this.id = id;
		this.players = players;
		this.demage = demage;
		this.seconds = seconds;
		this.difficulty = difficulty;
		this.combo = combo;
		this.kicks = kicks;
		this.type = type;
		this.tournamentId = tournamentId;
		foreach(GLTournament.TournamentRule tr in rules)
		{
			this.rules.Add(tr);
		}
	}
}
