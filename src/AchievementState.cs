/// <summary>
/// Plain data holder for achievement progress: integer counters for levels, games, medals and
/// belts, plus boolean flags. The constructor sets every one of them to zero or false, so a new
/// instance starts with no progress recorded.
/// </summary>
public class AchievementState {

    public int level;
    public int level5;

    public int gamesPlayed;
    public int gamesWon;
    public int gamesWon10;

    public int medalsWon;
    public int beltsWon;

    public bool medalWon;
    public bool beltWon;
    public bool gameWon;
    public bool gamesWonInRow3;
    public bool gamesWonInRow10;
    public bool tournamentCompleted;

	public AchievementState () {
        level = 0;
        level5 = 0;

        gamesPlayed = 0;
        gamesWon = 0;
        gamesWon10 = 0;

        medalsWon = 0;
        beltsWon = 0;

        tournamentCompleted = false;
        
        medalWon = false;
		beltWon = false;
		gameWon = false;
		gamesWonInRow3 = false;
		gamesWonInRow10 = false;
	}
}
