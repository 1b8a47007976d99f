// Stand-in for Google Play Games (Unity plugin): the sign-in service. Signing in always succeeds for a local
// player; scores, achievement progress and increments are kept in memory, logged and answered true.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform {
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled;

		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		readonly Dictionary<string, int> steps = new Dictionary<string, int>();
		bool authenticated;
		PlayGamesLocalUser user;

		public readonly RealTimeMultiplayerClient RealTime = new RealTimeMultiplayerClient();

		public static PlayGamesPlatform Instance {
			get {
				if (instance == null) {
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		// No invitation ever arrives here: the configuration is not kept.
		public static void InitializeInstance(PlayGamesClientConfiguration config) {
		}

		// Makes this platform the one that Social talks to.
		public static PlayGamesPlatform Activate() {
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser {
			get {
				if (user == null) {
					user = new PlayGamesLocalUser(this);
				}
				return user;
			}
		}

		internal void Authenticate(Action<bool> callback) {
			if (!authenticated) {
				authenticated = true;
				Debug.Log("PlayGames: local player signed in");
			}
			// The callback runs before Authenticate returns and always gets true. The plugin signs
			// in asynchronously and can report false.
			callback(true);
		}

		public bool IsAuthenticated() {
			return authenticated;
		}

		public void SignOut() {
			authenticated = false;
			Debug.Log("PlayGames: signed out");
		}

		// A leaderboard keeps each player's best score.
		public void ReportScore(long score, string board, Action<bool> callback) {
			long best;
			if (!scores.TryGetValue(board, out best) || score > best) {
				scores[board] = score;
			}
			Debug.Log("PlayGames: score " + score + " reported to " + board);
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			double kept;
			if (!this.progress.TryGetValue(achievementID, out kept) || progress > kept) {
				this.progress[achievementID] = progress;
			}
			Debug.Log("PlayGames: achievement " + achievementID + " progress " + progress);
			callback(true);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) {
			int kept;
			this.steps.TryGetValue(achievementID, out kept);
			// Steps add up with no cap here. Play Games stops an incremental achievement at its
			// total step count.
			this.steps[achievementID] = kept + steps;
			Debug.Log("PlayGames: achievement " + achievementID + " incremented by " + steps + " to " + (kept + steps));
			callback(true);
		}

		public void ShowLeaderboardUI() {
			// Writes the kept scores to the console instead of opening the Play Games leaderboard
			// screen.
			Console.WriteLine("Leaderboards:" + (scores.Count == 0 ? " none" : ""));
			foreach (KeyValuePair<string, long> board in scores) {
				Console.WriteLine("  " + board.Key + ": " + board.Value);
			}
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			long best;
			Console.WriteLine("Leaderboard " + leaderboardId + ": " + (scores.TryGetValue(leaderboardId, out best) ? best.ToString() : "no score"));
		}

		public void ShowAchievementsUI() {
			Console.WriteLine("Achievements:" + (progress.Count == 0 && steps.Count == 0 ? " none" : ""));
			foreach (KeyValuePair<string, double> achievement in progress) {
				Console.WriteLine("  " + achievement.Key + ": " + achievement.Value + "%");
			}
			foreach (KeyValuePair<string, int> achievement in steps) {
				Console.WriteLine("  " + achievement.Key + ": " + achievement.Value + " steps");
			}
		}
	}

	public class PlayGamesLocalUser : ILocalUser {
		readonly PlayGamesPlatform platform;

		internal PlayGamesLocalUser(PlayGamesPlatform platform) {
			this.platform = platform;
		}

		public void Authenticate(Action<bool> callback) {
			platform.Authenticate(callback);
		}
	}
}
