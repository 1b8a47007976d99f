using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RandomMatch {

	protected GameReport report;
	private MultiplayerTournamentProgress progress;
	private MultiplayerTournamentProgress overallProgress;
	private GLTournament tournament;

	public RandomMatch()
	{
		
	}
	
	
	public void Play (int tournamentId, MultiplayerTournamentProgress progress, GLTournament tournament) {
		// life is drawn from -100 to 100, so a positive value is a win and lifeRatio runs from -1
		// to 1; 50 gives a ratio of 0.5.
		float life = Random.Range (-100f, 100f);
        report = new GameReport( );
		this.progress = progress;
		this.tournament = tournament;
        overallProgress = Menu.Instance.OverallProgress;
		
		// The report and overallProgress must be set before this call, since GameFinished reads
		// both.
		GameFinished( life, life / 100f );
        Debug.Log("HEALTH: " + life);
	}
	
	public void GameFinished(float life, float lifeRatio)
	{
        report.duration = 0;
        // A life of exactly 0 leaves report.won false and counts as a loss.
        if (life > 0)
        {
        	report.won = true;
        }
        
        report.healthRemaining = life;
        report.opponentsName = "Short";
        report.tournamentId = tournament.TournamentId;
        report.season = progress.tournamentPlayedTimes;
        // The opponent's health mirrors the player's, so 30 remaining for the player means -30 for
        // the opponent.
        report.opponentsHealthRemaining = life * (-1);
		report.date = System.DateTime.Today.ToShortDateString();
		report.time = System.DateTime.Now.ToShortTimeString(); 
        
        // The same report is added to the tournament progress and to the overall progress; passing
        // null as the tournament skips the tournament-only check.
        UpdateTournamentProgress( progress, report, tournament );
        UpdateTournamentProgress( overallProgress, report, null ); 
        
        // Remove match from the allowed matches per day count
        PreferencesManager.PlayerDefinition.remainingMatches--;
		// remainingMatches is decremented with no lower bound, so it can go below zero.
		PreferencesManager.PlayerDefinition.remainingMatchesOld = PreferencesManager.PlayerDefinition.remainingMatches;
		PreferencesManager.PlayerDefinition.dateOld = System.DateTime.Today.Date.ToShortDateString();
        
        
        // Adds credits to the players account
        if (report.won)
        {
            // Credits are paid only on a win, using the player's positive lifeRatio.
            float reward = GLRewardCalculator.calculateReward(tournament.TournamentId, report.duration, lifeRatio, 3, 3);
            PreferencesManager.PlayerDefinition.money += reward;
            PreferencesManager.PlayerDefinition.moneyTotal += reward;
        }
        
        // Adds XP to the players account
        float opponentLifeRatio = -lifeRatio;
        float rewardXp = GLRewardCalculator.calculateXpPoints(tournament.TournamentId, report.duration, lifeRatio, opponentLifeRatio, 3, 3);
        PreferencesManager.PlayerDefinition.ptsXP += rewardXp;
        
        // Save the player definition to phone's memory with modifications
        PreferencesManager.SavePlayerDefinition();
	}
	
	
	// DESCRIPTION: Updates the progress of the simple game mode. All it does is it adds the report of playing into the progress' array list and updates the number of games won/lost.
	// ARGUMETNS:
	// - MultiplayerTournamentProgress progress: the progress to update
	// - GameReport report: the report to add to the progress
    // - GLTournament tournament: the tournament which report belongs to
	private void UpdateTournamentProgress( MultiplayerTournamentProgress progress, GameReport report, GLTournament tournament ) {
		
		ArrayList reportsList = new ArrayList();
		
		// A null array is replaced by an empty one, so the first report saved is the first entry.
		if( progress.gamesReports == null )
			progress.gamesReports = new GameReport[ 0 ];
		
		// add the new report to the report list
		reportsList.AddRange( progress.gamesReports );
		reportsList.Add( report );
		// The array is rebuilt on every report, so its length grows by one per match.
		progress.gamesReports = (GameReport[])reportsList.ToArray( typeof( GameReport ) );
		
		if( report.won ) {
			progress.gamesWon ++;
			// Streak counters rely on lastGameWon from the previous report; a change of result
			// restarts the new streak at 1.
			if( progress.lastGameWon )
				progress.gamesWonInRow ++;
			else
				progress.gamesWonInRow = 1;
	
			progress.lastGameWon = true;
		}
		else {
			progress.gamesLost ++;
			if( ! progress.lastGameWon )
				progress.gamesLostInRow ++;
			else
				progress.gamesLostInRow = 1;
				
			progress.lastGameWon = false;
		}
		
		progress.gamesPlayed ++;
		progress.gamesPlayedFinished ++;
		
		// This block has no body, so reaching tournament.Matches games has no effect here.
		if( tournament != null && progress.gamesPlayed == tournament.Matches ) {
		}
		
		PreferencesManager.SaveMultiplayerTournamentProgress( progress );
	}
}
