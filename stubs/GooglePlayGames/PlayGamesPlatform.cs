// Stand-in for Google Play Games: no Google services here. Sign-in always succeeds, as the player of this device; the
// scores and achievements reported in this run (until Engine.Reset) are kept, so they read back, and the achievements
// and leaderboards screens print them on Engine.Out. An unlock is answered on the next frame, as a server would.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;

		static PlayGamesPlatform()
		{
			Engine.Resetting += () => instance = null;
		}

		/// <summary>
		/// Initialized with the default configuration on first use.
		/// </summary>
		public static PlayGamesPlatform Instance
		{
			get { if (instance == null) InitializeInstance(PlayGamesClientConfiguration.DefaultConfiguration); return instance; }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
			Engine.Out.WriteLine("Google Play Games: initialized");
		}

		/// <summary>
		/// Stands in for an incremental achievement set up in the Play Console: only those take steps.
		/// </summary>
		public static void SetUpIncrementalAchievement(string achievementId, int totalSteps)
		{
			Instance.achievements[achievementId] = new Achievement { IsIncremental = true, TotalSteps = totalSteps };
		}

		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

		public ILocalUser localUser { get { return user; } }

		public bool IsAuthenticated()
		{
			return user.id != "";
		}

		public string GetUserId()
		{
			return user.id;
		}

		/// <summary>
		/// Null for an achievement that was never reported.
		/// </summary>
		public Achievement GetAchievement(string achievementId)
		{
			Achievement achievement;
			achievements.TryGetValue(achievementId, out achievement);
			return achievement;
		}

		public void UnlockAchievement(string achievementId, Action<bool> callback)
		{
			Achievement achievement = GetAchievement(achievementId) ?? (achievements[achievementId] = new Achievement());
			achievement.IsUnlocked = true;
			achievement.CurrentSteps = achievement.TotalSteps;
			Engine.Out.WriteLine("Google Play Games: achievement " + achievementId + " unlocked");
			Engine.answers.Add(() => callback(true));
		}

		/// <summary>
		/// Fails unless the achievement is incremental; steps never go down, and reaching the total unlocks it.
		/// </summary>
		public void SetStepsAtLeast(string achievementId, int steps, Action<bool> callback)
		{
			Achievement achievement = GetAchievement(achievementId);
			bool isIncremental = achievement != null && achievement.IsIncremental;
			if (isIncremental)
			{
				achievement.CurrentSteps = Math.Min(Math.Max(achievement.CurrentSteps, steps), achievement.TotalSteps);
				achievement.IsUnlocked = achievement.CurrentSteps == achievement.TotalSteps;
				Engine.Out.WriteLine("Google Play Games: achievement " + achievementId + " at " + achievement.CurrentSteps + "/" + achievement.TotalSteps + " steps");
			}
			callback(isIncremental);
		}

		public void ShowAchievementsUI()
		{
			Engine.Out.WriteLine("Google Play Games achievements screen:" + (achievements.Count == 0 ? " none" : ""));
			foreach (KeyValuePair<string, Achievement> entry in achievements)
			{
				Achievement achievement = entry.Value;
				Engine.Out.WriteLine("  " + entry.Key + ": " + (achievement.IsUnlocked ? "unlocked" : "locked")
					+ (achievement.IsIncremental ? " (" + achievement.CurrentSteps + "/" + achievement.TotalSteps + " steps)" : ""));
			}
		}

		/// <summary>
		/// A leaderboard keeps the player's best score.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			scores[board] = scores.TryGetValue(board, out best) ? Math.Max(best, score) : score;
			Engine.Out.WriteLine("Google Play Games: score " + score + " reported to " + board);
			callback(true);
		}

		/// <summary>
		/// The player is the only one on the boards here, so a scored player ranks 1; without a score, PlayerScore is
		/// null.
		/// </summary>
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			long best;
			bool hasScore = scores.TryGetValue(leaderboardId, out best);
			callback(new LeaderboardScoreData { Valid = true, PlayerScore = hasScore ? new Score(leaderboardId, best, user.id, 1) : null });
		}

		public void ShowLeaderboardUI()
		{
			Engine.Out.WriteLine("Google Play Games leaderboards screen:" + (scores.Count == 0 ? " none" : ""));
			foreach (KeyValuePair<string, long> entry in scores)
			{
				Engine.Out.WriteLine("  " + entry.Key + ": " + entry.Value + " by " + user.id);
			}
		}

		class LocalUser : ILocalUser
		{
			public string id { get; private set; } = "";

			public void Authenticate(Action<bool> callback)
			{
				id = "g" + SystemInfo.deviceUniqueIdentifier;
				Engine.Out.WriteLine("Google Play Games: signed in as " + id);
				callback(true);
			}
		}

		class Score : IScore
		{
			public Score(string leaderboardID, long value, string userID, int rank)
			{
				this.leaderboardID = leaderboardID;
				this.value = value;
				this.userID = userID;
				this.rank = rank;
			}

			public string leaderboardID { get; private set; }
			public long value { get; private set; }
			public string userID { get; private set; }
			public int rank { get; private set; }
		}
	}
}
