/// <summary>
/// Plain data record of one tournament's progress: play, completion, medal and win tallies, win and
/// loss counts and streaks, status flags, and two arrays of game reports.
/// </summary>
public class MultiplayerTournamentProgress {

    public int tournamentId;

    public int tournamentPlayedTimes;
    public int tournamentCompletedTimes;
    public int tournamentMedalTimes;
    public int tournamentWonTimes;

    public int gamesWon;
    public int gamesLost;

    public bool lastGameWon;
    public int gamesWonInRow;
    public int gamesLostInRow;

    public int gamesPlayed;
    public int gamesPlayedFinished;
    public GameReport[] gamesReports;
    public GameReport[] totalGamesReports;

    public bool completed;
    public bool medal;
    public bool belt;

    public bool entered;

    /// <summary>
    /// Both constructors start the report arrays empty rather than null, so their Length can be
    /// read before any report is added.
    /// </summary>
    public MultiplayerTournamentProgress () {
        gamesReports = new GameReport[]{};
        totalGamesReports = new GameReport[] { };
    }

    public MultiplayerTournamentProgress (int tournamentId) {
        gamesReports = new GameReport[] { };
        totalGamesReports = new GameReport[] { };
        this.tournamentId = tournamentId;
    }
}
