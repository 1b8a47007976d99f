/// <summary>
/// Plain data record of one game: hit, combo and obstacle counts, duration, result, points, reward,
/// remaining health on both sides, opponent name, tournament id, season, and date and time strings.
/// </summary>
public class GameReport {

    public int outgoingHits;
    public int incommingHits;
    public float duration;
    public bool won;
    public int points;
    public int reward;
    public int combos;
    public int maxCombo;
    public int defenseHits;
    public float healthRemaining;
    public float opponentsHealthRemaining;
    public int obstaclesHit;
    public string opponentsName;
    public int tournamentId;
    public int season;
    public string date;
    public string time;

    public GameReport() {}
}
