/*
 * Defines the challenge tables and the opponents for each challenge. AvailableChallenges builds a
 * fresh list from AllChallenges2, picks entries by id in a fixed order and numbers them with
 * orderId. BuildOpponents returns the opponents for a challenge id, and its branches cover the
 * same ids 1 to 5 that AllChallenges2 defines.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengesManager  {

	/// <summary>
	/// Caps what AvailableChallenges returns. Values above 5 still yield five, the length of ids.
	/// Values below 1 still yield one, because the check runs after each add.
	/// </summary>
	public static int AVAILABLE_CHALLENGES = 5;
	public static bool MORE_SOON = true;

	public static List<GLChallenge> AvailableChallenges(){
		// This order sets orderId. Each id must exist in AllChallenges2, or GetChallengeById
		// returns null and setting orderId throws NullReferenceException.
		int[] ids = new int[]{1, 2, 3, 4, 5};  

		// A new list on each call, so the orderId values written below never carry over between
		// calls.
		List<GLChallenge> list = AllChallenges2 ();
		List<GLChallenge> availables = new List<GLChallenge> ();

		int orderId = 1;
		foreach (int id in ids) {
			GLChallenge ch = GetChallengeById (id, list);

			ch.orderId = orderId;
			orderId++;
			availables.Add (ch);

			// With AVAILABLE_CHALLENGES 3, ids 1, 2 and 3 get orderId 1, 2 and 3. The loop breaks
			// when orderId becomes 4.
			if (orderId > AVAILABLE_CHALLENGES)
				break;
		}
		return availables;
	}

	/// <summary>
	/// Ids are grouped in blocks of ten per ChallengeType: 1-3 DEMAGE, 11-13 TIMER, 21-24 COMBO,
	/// 31-34 HOLD_ON, 41-44 KICKS, 51-53 NO_KICKS, 61-62 POWER_BALL.
	/// </summary>
	public static List<GLChallenge> AllChallenges() {
		return new List<GLChallenge>() {
			//O1
			new GLChallenge(1,1, 50f, 0,2,0, 0, GLChallenge.ChallengeType.DEMAGE, 1, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_PUWER_UPS}),
			new GLChallenge(2,2, 50f, 0,2,0, 0, GLChallenge.ChallengeType.DEMAGE, 1, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_PUWER_UPS}),
			new GLChallenge(3,3, 50f, 0,2,0, 0, GLChallenge.ChallengeType.DEMAGE, 1, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_PUWER_UPS}),
			
			//C2
			new GLChallenge(11,1, 0f, 40,2,0, 0, GLChallenge.ChallengeType.TIMER, 2, new GLTournament.TournamentRule[]{}),
			new GLChallenge(12,2, 0f, 30,2,0, 0, GLChallenge.ChallengeType.TIMER, 2, new GLTournament.TournamentRule[]{}),
			new GLChallenge(13,3, 0f, 20,2,0, 0, GLChallenge.ChallengeType.TIMER, 2, new GLTournament.TournamentRule[]{}),
			
			//C3
			new GLChallenge(21, 1,0f, 0,3, 3,0, GLChallenge.ChallengeType.COMBO, 3, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_SPECIALS, GLTournament.TournamentRule.NO_PUWER_UPS}),
			new GLChallenge(22, 2,0f, 0,3, 3,0, GLChallenge.ChallengeType.COMBO, 3, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_SPECIALS, GLTournament.TournamentRule.NO_PUWER_UPS}),
			new GLChallenge(23, 1,0f, 0,4, 3,0, GLChallenge.ChallengeType.COMBO, 3, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_SPECIALS, GLTournament.TournamentRule.NO_PUWER_UPS}),
			new GLChallenge(24, 2,0f, 0,4, 3,0, GLChallenge.ChallengeType.COMBO, 3, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_SPECIALS, GLTournament.TournamentRule.NO_PUWER_UPS}),
			
			//C4
			new GLChallenge(31, 2,0f, 60,3, 0,0, GLChallenge.ChallengeType.HOLD_ON, 2, new GLTournament.TournamentRule[]{}),
			new GLChallenge(32,3, 0f, 60,3, 0,0, GLChallenge.ChallengeType.HOLD_ON, 4, new GLTournament.TournamentRule[]{}),
			new GLChallenge(33,2, 0f, 60,4, 0,0, GLChallenge.ChallengeType.HOLD_ON, 2, new GLTournament.TournamentRule[]{}),
			new GLChallenge(34,3, 0f, 60,4, 0,0, GLChallenge.ChallengeType.HOLD_ON, 4,new GLTournament.TournamentRule[]{}),
			
			//O5
			new GLChallenge(41, 1,0f, 0,2,0, 5, GLChallenge.ChallengeType.KICKS, 1, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_SPECIALS, GLTournament.TournamentRule.NO_PUWER_UPS}),
			new GLChallenge(42, 2,0f, 0,2,0, 5, GLChallenge.ChallengeType.KICKS, 1, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_SPECIALS, GLTournament.TournamentRule.NO_PUWER_UPS}),
			new GLChallenge(43, 1,0f, 0,3,0, 8, GLChallenge.ChallengeType.KICKS, 3, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_SPECIALS, GLTournament.TournamentRule.NO_PUWER_UPS}),
			new GLChallenge(44, 2,0f, 0,3,0, 8, GLChallenge.ChallengeType.KICKS, 3, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_SPECIALS, GLTournament.TournamentRule.NO_PUWER_UPS}),
			
			//C2
			new GLChallenge(51, 1,0f, 0,2,0, 0, GLChallenge.ChallengeType.NO_KICKS, 1, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_KICKS, GLTournament.TournamentRule.NO_SPECIALS}),
			new GLChallenge(52, 2,0f, 0,2,0, 0, GLChallenge.ChallengeType.NO_KICKS, 1, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_KICKS, GLTournament.TournamentRule.NO_SPECIALS}),
			new GLChallenge(53, 3,0f, 0,2,0, 0, GLChallenge.ChallengeType.NO_KICKS, 2, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_KICKS, GLTournament.TournamentRule.NO_SPECIALS}),

			//C3
			new GLChallenge(61, 1, 0f, 0, 3, 0, 0, GLChallenge.ChallengeType.POWER_BALL, 2,new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_KICKS}),
			new GLChallenge(62, 2, 0f, 0, 3, 0, 0, GLChallenge.ChallengeType.POWER_BALL, 2,new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_KICKS})
		};
	}
	/// <summary>
	/// The table AvailableChallenges draws from: one challenge per type, with ids 1 to 5 in the
	/// order TIMER, KICKS, HOLD_ON, COMBO, DEMAGE.
	/// </summary>
	public static List<GLChallenge> AllChallenges2() {
		return new List<GLChallenge>() {
			//C2
			new GLChallenge(1,1, 0f, 60,2,0, 0, GLChallenge.ChallengeType.TIMER, 1, new GLTournament.TournamentRule[]{}),

			//O5
			new GLChallenge(2, 1,0f, 0,2,0, 5, GLChallenge.ChallengeType.KICKS, 1, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_SPECIALS, GLTournament.TournamentRule.NO_PUWER_UPS}),

			//C4
			new GLChallenge(3, 2,0f, 60,3, 0,0, GLChallenge.ChallengeType.HOLD_ON, 1, new GLTournament.TournamentRule[]{}),

			//C3
			new GLChallenge(4, 1,0f, 0,3, 3,0, GLChallenge.ChallengeType.COMBO, 1, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_SPECIALS, GLTournament.TournamentRule.NO_PUWER_UPS}),

			//O1
			new GLChallenge(5,1, 0f, 0,1,0, 0, GLChallenge.ChallengeType.DEMAGE, 1, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_PUWER_UPS}),
		};
	}

	/// <summary>
	/// Keeps scanning after a match, so the last entry with a duplicate id wins. Returns null when
	/// nothing matches.
	/// </summary>
	private static GLChallenge GetChallengeById(int id, List<GLChallenge> list){
		GLChallenge challenge = null;
		foreach (GLChallenge ch in list) {
			if ( ch.id == id ){
				challenge = ch;
			}
		}
		return challenge;
	}


	/// <summary>
	/// Returns a new list on each call: one opponent for ids 1, 2, 4 and 5, two for id 3, and an
	/// empty list for any other id.
	/// </summary>
	public static List<GLPlayer> BuildOpponents(int challengeId){

		List<GLPlayer> players = new List<GLPlayer> ();
		GLPlayer opponent;

		if ( challengeId == 1 ){
			opponent = new GLPlayer(2, 3,  3, 3, 3, new Color32(2, 189, 186, 255), new Color32(86,55,0, 255), 0, 1015, 3014, 0, 0);

			players.Add (opponent);
		}


		if ( challengeId == 2 ){
			opponent = new GLPlayer(2, 3,  10, 3, 3, new Color32(255, 151, 40, 255), new Color32(255, 40, 40, 255), 2, 1031,0,0,0);


			players.Add (opponent);
		}


		if ( challengeId == 3 ){
			opponent = new GLPlayer(2, 5,  10, 4, 4, new Color32(128, 128, 128, 255), new Color32(0, 0, 0, 255), 1, 0,0,2000,0);
			players.Add (opponent);

			opponent = new GLPlayer(3, 5,  10, 4, 4, new Color32(128, 128, 128, 255), new Color32(0, 0, 0, 255), 0, 0,0,2001,0);
			players.Add (opponent);
		}


		if ( challengeId == 4 ){
			opponent = new GLPlayer(2, 5,  10, 5, 4, new Color32(91,255,83, 255), new Color32(5,109,0, 255), 1, 0,3011,2012, 0);
			players.Add (opponent);
		}


		if ( challengeId == 5 ){
			opponent = new GLPlayer(2, 3,  3, 3, 1, new Color32(0,0,0, 255), new Color32(200,200,200, 255), 1, 1025,0,2022,0);
			players.Add (opponent);
		}




		return players;

	}

}
