/*
 * Builds a new list of the six tournaments on each call. When a Menu instance exists it uses
 * localized names and the first four descriptions; otherwise it uses single-letter names. The
 * numeric arguments and rules of tournaments 1 to 4 differ between the two branches, so what a
 * caller gets depends on whether Menu.Instance is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class TournamentsManager
{
	public static List<GLTournament> AvailableTournaments()
	{
		List<GLTournament> tournaments = new List<GLTournament>();

		if (Menu.Instance != null) {
			tournaments.Add(new GLTournament (1, Menu.Instance.Lang.GetString("tournament1"), 
				2, 7, 2, 3, 5, 0, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_PUWER_UPS_SPECIAL}));

			tournaments.Add(new GLTournament (2, Menu.Instance.Lang.GetString("tournament2"), 
				2, 7, 3, 3, 5, 1));

			tournaments.Add(new GLTournament (3, Menu.Instance.Lang.GetString("tournament3"), 
				2, 7, 4, 4, 6, 2));

			tournaments.Add(new GLTournament (4,  Menu.Instance.Lang.GetString("tournament4"), 
				2, 7, 5, 4, 6, 3));
			
			// Tournaments 5 and 6 use literal names instead of Lang lookups.
			tournaments.Add(new GLTournament (5, "E Tournament", 
				2, 10, 6, 7, 9, 75, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_PUWER_UPS, GLTournament.TournamentRule.NO_SKILLS, GLTournament.TournamentRule.NO_KICKS}));
			
			tournaments.Add(new GLTournament (6, "F Tournament", 
				2, 10, 7, 8, 10, 2000));
			
			// These indexes follow the Add order above, so reordering the Add calls would attach
			// descriptions to the wrong tournaments; tournaments 5 and 6 get none.
			tournaments [0].Description = Menu.Instance.Lang.GetString("tournament1_msg");
			tournaments [1].Description = Menu.Instance.Lang.GetString("tournament2_msg");
			tournaments [2].Description = Menu.Instance.Lang.GetString("tournament3_msg");
			tournaments [3].Description = Menu.Instance.Lang.GetString("tournament4_msg");
			
		} else {

			tournaments.Add(new GLTournament (1, "A", 2, 6, 2, 3, 5, 0, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_PUWER_UPS}));
			tournaments.Add(new GLTournament (2, "B", 2, 7, 3, 4, 6, 10, GLTournament.TournamentRule.NO_PUWER_UPS));
			tournaments.Add(new GLTournament (3, "C", 2, 8, 4, 5, 7, 30));
			tournaments.Add(new GLTournament (4, "D", 2, 9, 5, 6, 8, 60));
			tournaments.Add(new GLTournament (5, "E", 2, 10, 6, 7, 9, 75, new GLTournament.TournamentRule[]{GLTournament.TournamentRule.NO_PUWER_UPS, GLTournament.TournamentRule.NO_SKILLS, GLTournament.TournamentRule.NO_KICKS}));
			tournaments.Add(new GLTournament (6, "F", 2, 10, 7, 8, 10, 2000));
		}
		
		
		return tournaments;
	}
}
