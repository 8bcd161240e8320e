// Stand-in for Google Play Games: no server; a local player signs in, and the scores and
// achievements that the game reports are kept here for the platform's lifetime and shown from there.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build () => new PlayGamesClientConfiguration ();
		}
	}
}

namespace GooglePlayGames {
	/// <summary>Also the local user: its sign-in state is the platform's.</summary>
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static bool DebugLogEnabled;
		static PlayGamesPlatform instance;
		readonly Dictionary<string, long> boards = new Dictionary<string, long> ();
		readonly SortedSet<string> unlocked = new SortedSet<string> ();

		public static void InitializeInstance (PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform ();
		public static void Activate () => Social.Active = instance;

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }

		public void Authenticate (Action<bool> callback) {
			authenticated = true;
			Console.WriteLine ("Play Games: the local player signed in");
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			boards [board] = Math.Max (score, boards.GetValueOrDefault (board));
			callback (true);
		}

		public void ReportProgress (string achievement, double progress, Action<bool> callback) {
			if (progress >= 100)
				unlocked.Add (achievement);
			callback (true);
		}

		public void ShowLeaderboardUI (string board) =>
			Console.WriteLine ($"Leaderboard {board}: " + (boards.TryGetValue (board, out var best) ? "best " + best : "no scores"));

		public void ShowAchievementsUI () =>
			Console.WriteLine ("Achievements unlocked: " + (unlocked.Count > 0 ? string.Join (", ", unlocked) : "none"));
	}
}
