/*
 * Turns a player's tournament progress and level into Google Play Games achievements and
 * leaderboard scores, and grants medals, belts and level-ups locally. CheckAccomplishement and
 * CheckLevelUp update saved progress, XP and level, and set popup windows to show.
 * SubmitLeaderboardProgress and SubmitAchievementsProgress report those numbers to the service.
 * Achievement reporting compares against a last-reported state loaded from PreferencesManager and
 * sends only what changed. It writes that state back from the success callbacks, so progress that
 * failed to send is tried again on the next call.
 */
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// All members are static, so the class holds no state of its own; saved state lives in
/// PreferencesManager.
/// </summary>
public class AchievementsManager
{

    // Achivements  Constants
    public const string AchWinMatch = "YOUR_ACHIEVEMENT_ID_WIN_MATCH";
    public const string AchWin10Games = "YOUR_ACHIEVEMENT_ID_WIN_10_GAMES";
    public const string AchWin100Games = "YOUR_ACHIEVEMENT_ID_WIN_100_GAMES";
    public const string Ach3WinsInRow = "YOUR_ACHIEVEMENT_ID_3_WINS_IN_ROW";
    public const string Ach10WinsInRow = "YOUR_ACHIEVEMENT_ID_10_WINS_IN_ROW";
    public const string AchLevel5 = "YOUR_ACHIEVEMENT_ID_LEVEL_5";
    public const string AchLevel10 = "YOUR_ACHIEVEMENT_ID_LEVEL_10";
    public const string AchComplete = "YOUR_ACHIEVEMENT_ID_TOURNAMENT_COMPLETE";
    public const string AchMedal = "YOUR_ACHIEVEMENT_ID_MEDAL";
    public const string AchBelt = "YOUR_ACHIEVEMENT_ID_BELT";
    public const string Ach10Medals = "YOUR_ACHIEVEMENT_ID_10_MEDALS";
    public const string Ach10Belts = "YOUR_ACHIEVEMENT_ID_10_BELTS";
    public const string Ach100Games = "YOUR_ACHIEVEMENT_ID_100_GAMES";

    /// <summary>
    /// Sends the overall win count, the win streak from the overall record and the player level as
    /// scores, then the medal and belt counts of the current tournament. Every result callback is
    /// empty, so a failed score report is neither logged nor retried here.
    /// </summary>
    public static void SubmitLeaderboardProgress(MultiplayerTournamentProgress overallProgress, MultiplayerTournamentProgress currentProgress, PlayerDefinition playerDef)
    {
        // REPORT TO LEADER BOARD
        Social.ReportScore(overallProgress.gamesWon, "YOUR_LEADERBOARD_ID_GAMES_WON", success => { });
        Social.ReportScore(overallProgress.gamesWonInRow, "YOUR_LEADERBOARD_ID_GAMES_WON_IN_ROW", success => { });
        Social.ReportScore(playerDef.lvl, "YOUR_LEADERBOARD_ID_LEVEL", success => { });
        // GET TOURNAMENT CURRENT MEDAL AND BELTS
        SubmitTournamentMedalsToLeaderBoard(currentProgress.tournamentId, currentProgress.tournamentMedalTimes);
        SubmitTournamentBeltsToLeaderBoard(currentProgress.tournamentId, currentProgress.tournamentWonTimes);
    }

    public static void SubmitAchievementsProgress(MultiplayerTournamentProgress progress, PlayerDefinition playerDef)
    {

        // GET LAST
        AchievementState oldState = PreferencesManager.LoadLastAchievementState();
        // Each callback below sets its own field on newState and saves the whole of it. The
        // lambdas capture this one variable, so a save from a later callback also carries fields
        // set by earlier successful ones.
        AchievementState newState = oldState;

        Debug.Log("SUBMITTING ACHIEVEMNT");

        // WIN MATCH
        if (!oldState.gameWon && progress.gamesWon >= 1)
        {
            Social.ReportProgress(AchWinMatch, 100, success =>
            {
                if (success)
                {
                    newState.gameWon = true;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
        // WIN 10 GAMES
        if (oldState.gamesWon10 < 10 && progress.gamesWon - oldState.gamesWon10 > 0)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(AchWin10Games, progress.gamesWon - oldState.gamesWon10, success =>
            {
                if (success)
                {
                    newState.gamesWon10 = progress.gamesWon;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
        // WIN 100 GAMES
        if (oldState.gamesWon < 100 && progress.gamesWon - oldState.gamesWon > 0)
        {
            // Each win achievement keeps its own saved count, so a failed report of one is
            // retried with its own delta whatever the other's result.
            PlayGamesPlatform.Instance.IncrementAchievement(AchWin100Games, progress.gamesWon - oldState.gamesWon, success =>
            {
                if (success)
                {
                    newState.gamesWon = progress.gamesWon;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
        // 3 WINS IN ROW
        if (!oldState.gamesWonInRow3 && progress.gamesWonInRow >= 3)
        {
            Social.ReportProgress(Ach3WinsInRow, 100, success =>
            {
                if (success)
                {
                    newState.gamesWonInRow3 = true;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });

        }
        // 10 wins in row
        if (!oldState.gamesWonInRow10 && progress.gamesWonInRow >= 10)
        {
            Social.ReportProgress(Ach10WinsInRow, 100, success =>
            {
                if (success)
                {
                    newState.gamesWonInRow10 = true;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
        // LEVEL 5
        if (oldState.level5 < 5 && playerDef.lvl - oldState.level5 > 0)
        {
            // The increment is the level gain since the last saved state. For example, saved level
            // 3 and current level 5 gives 2. Level 5 and level 10 keep their own saved levels, just
            // as the win achievements keep their own counts.
            PlayGamesPlatform.Instance.IncrementAchievement(AchLevel5, playerDef.lvl - oldState.level5, success =>
            {
                if (success)
                {
                    newState.level5 = playerDef.lvl;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
        // LEVEL 10
        if (oldState.level < 10 && playerDef.lvl - oldState.level > 0)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(AchLevel10, playerDef.lvl - oldState.level, success =>
            {
                if (success)
                {
                    newState.level = playerDef.lvl;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
        // TOURNAMENT COMPLETE
        if (!oldState.tournamentCompleted && progress.tournamentCompletedTimes >= 1)
        {
            Social.ReportProgress(AchComplete, 100, success =>
            {
                if (success)
                {
                    newState.tournamentCompleted = true;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
        // MEDAL WON
        if (!oldState.medalWon && progress.tournamentMedalTimes >= 1)
        {
            Social.ReportProgress(AchMedal, 100, success =>
            {
                if (success)
                {
                    newState.medalWon = true;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
        // BELT SOWN
        if (!oldState.beltWon && progress.tournamentWonTimes >= 1)
        {
            Social.ReportProgress(AchBelt, 100, success =>
            {
                if (success)
                {
                    newState.beltWon = true;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
        // 10 MEDALS 
        if (oldState.medalsWon < 10 && progress.tournamentMedalTimes - oldState.medalsWon > 0)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(Ach10Medals, progress.tournamentMedalTimes - oldState.medalsWon, success =>
            {
                if (success)
                {
                    newState.medalsWon = progress.tournamentMedalTimes;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
        // 10 BELTS 
        if (oldState.beltsWon < 10 && progress.tournamentWonTimes - oldState.beltsWon > 0)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(Ach10Belts, progress.tournamentWonTimes - oldState.beltsWon, success =>
            {
                if (success)
                {
                    newState.beltsWon = progress.tournamentWonTimes;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
        // 100 GAMES PLAYED
        if (oldState.gamesPlayed < 100 && progress.gamesPlayed - oldState.gamesPlayed > 0)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(Ach100Games, progress.gamesPlayed - oldState.gamesPlayed, success =>
            {
                if (success)
                {
                    newState.gamesPlayed = progress.gamesPlayed;
                    PreferencesManager.SaveLastAchievementState(newState);
                }
            });
        }
    }

    /// <summary>
    /// Maps tournament ids 1, 2 and 3 to their medal leaderboards and posts the count as the score.
    /// </summary>
    public static void SubmitTournamentMedalsToLeaderBoard(int tournamentId, int medalsWon)
    {
        if (medalsWon == 0)
            return ;

        string leaderboardId = string.Empty;
        switch (tournamentId)
        {
            case 1:
                leaderboardId = "YOUR_LEADERBOARD_ID_MEDALS_TOURNAMENT_1";
                break;
            case 2:
                leaderboardId = "YOUR_LEADERBOARD_ID_MEDALS_TOURNAMENT_2";
                break;
            case 3:
                leaderboardId = "YOUR_LEADERBOARD_ID_MEDALS_TOURNAMENT_3";
                break;
        }

        Social.ReportScore(medalsWon, leaderboardId, success => { });

    }

    /// <summary>
    /// Opens the platform leaderboard screen for the medal board of the given tournament, using the
    /// same id mapping as SubmitTournamentMedalsToLeaderBoard; the belt boards are not opened from
    /// here.
    /// </summary>
    public static void ShowLeaderBoardByTournament(int tournamentId)
    {
        string leaderboardId = string.Empty;
        switch (tournamentId)
        {
            case 1:
                leaderboardId = "YOUR_LEADERBOARD_ID_MEDALS_TOURNAMENT_1";
                break;
            case 2:
                leaderboardId = "YOUR_LEADERBOARD_ID_MEDALS_TOURNAMENT_2";
                break;
            case 3:
                leaderboardId = "YOUR_LEADERBOARD_ID_MEDALS_TOURNAMENT_3";
                break;
        }

        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
    }

    /// <summary>
    /// Same pattern as the medal method, with the belt leaderboards; a zero count posts nothing.
    /// </summary>
    public static void SubmitTournamentBeltsToLeaderBoard(int tournamentId, int beltsWon)
    {
        if (beltsWon == 0)
            return;
        string leaderboardId = string.Empty;
        switch (tournamentId)
        {
            case 1:
                leaderboardId = "YOUR_LEADERBOARD_ID_BELTS_TOURNAMENT_1";
                break;
            case 2:
                leaderboardId = "YOUR_LEADERBOARD_ID_BELTS_TOURNAMENT_2";
                break;
            case 3:
                leaderboardId = "YOUR_LEADERBOARD_ID_BELTS_TOURNAMENT_3";
                break;
        }

        Social.ReportScore(beltsWon, leaderboardId, success => { });
    }

    /// <summary>
    /// Grants the medal and the belt of p's tournament once each, when p's wins reach the
    /// tournament's thresholds. Each award is counted in both p and the overall record, and the
    /// accomplishment window is filled for display.
    /// </summary>
    public static void CheckAccomplishement(MultiplayerTournamentProgress overallProgress, MultiplayerTournamentProgress p, AccomplishmentWindow accomplishementWindow)
    {
        // Tournament ids are one-based, so id 1 reads index 0 of the available list.
        GLTournament t = TournamentsManager.AvailableTournaments()[p.tournamentId - 1];

        // IS MEDAL
        if (p.gamesWon >= t.WinsToGetMedal && !p.medal)
        {
            p.medal = true;
            accomplishementWindow.accIcon = Images.Instance.i_prog_medal_t;
            accomplishementWindow.accText = Menu.Instance.Lang.GetString("medal_tournament_msg");
            var reward = GLRewardCalculator.calculateRewardMedal(t.TournamentId);
            // XP is three times the reward, so a reward of 50 adds 150 XP, and the window shows
            // the same figures.
            PreferencesManager.PlayerDefinition.ptsXP += reward*3;
            accomplishementWindow.reward = reward;
            accomplishementWindow.xpPoints = reward*3;
            accomplishementWindow.Showing = true;

            p.tournamentMedalTimes += 1;
            overallProgress.tournamentMedalTimes += 1;

            InfinarioController.Instance.ReportMedalTournament(p.tournamentId, p.tournamentPlayedTimes);
        }
        // IS TITLE
        if (p.gamesWon >= t.WinsToGetTitle && !p.belt)
        {
            p.belt = true;
            accomplishementWindow.accIcon = Images.Instance.i_prog_belt_t;
            accomplishementWindow.accText = Menu.Instance.Lang.GetString("belt_tournament_msg");

            var reward = GLRewardCalculator.calculateRewardBelt(t.TournamentId);
            PreferencesManager.PlayerDefinition.ptsXP += reward * 3;
            accomplishementWindow.reward = reward;
            accomplishementWindow.xpPoints = reward * 3;
            accomplishementWindow.Showing = true;

            p.tournamentWonTimes += 1;
            overallProgress.tournamentWonTimes += 1;

            InfinarioController.Instance.ReportBeltTournament(p.tournamentId, p.tournamentPlayedTimes);
        }

        // SAVE CHANGES
        PreferencesManager.SavePlayerDefinition();
        PreferencesManager.SaveMultiplayerTournamentProgress(p);
        PreferencesManager.SaveMultiplayerTournamentProgress(overallProgress);

    }

    /// <summary>
    /// Raises the level by at most one per call when XP reaches the threshold computed for the
    /// current level. XP is not reduced, so a large gain takes several calls to catch up.
    /// </summary>
    public static void CheckLevelUp(LevelUpWindow levelupWindow, UnlockedTournamentWindow unlockedTournamentWindow)
    {
        // NEXT LEVEL UP
        if (PreferencesManager.PlayerDefinition.ptsXP >= GLCostCalculator.calculateNextLevelXp(PreferencesManager.PlayerDefinition.lvl))
        {
            PreferencesManager.PlayerDefinition.lvl++;
            levelupWindow.level = PreferencesManager.PlayerDefinition.lvl;
            levelupWindow.Showing = true;
            PreferencesManager.SavePlayerDefinition();
            // NEXT X TOURNAMENTS
            foreach (GLTournament t in TournamentsManager.AvailableTournaments())
            {
                // UNLOCKED NEW TOURNAMENT
                if (PreferencesManager.PlayerDefinition.lvl == t.MinLvl)
                {
                    // Loads the icon by tournament id; for example, id 2 reads Icons/i_level2 from
                    // Resources.
                    Texture2D tex = (Texture2D)Resources.Load("Icons/i_level" + t.TournamentId, typeof(Texture2D));
                    unlockedTournamentWindow.SetLevelThumbnail(tex);
                    unlockedTournamentWindow.Showing = true;
                }
            }
        }
    }
}
