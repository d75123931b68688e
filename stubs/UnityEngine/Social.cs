// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms). The active
// platform defaults to a local sign-in stand-in: it signs in one local user, keeps reported
// achievement progress and best scores in memory, and its UIs log what it holds.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { Active.LoadAchievementDescriptions(callback); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		bool underage { get; }
	}

	public interface IAchievementDescription
	{
		string id { get; }
		string title { get; }
		string unachievedDescription { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	public class AchievementDescription : IAchievementDescription
	{
		public AchievementDescription(string id, string title, string unachievedDescription)
		{
			this.id = id;
			this.title = title;
			this.unachievedDescription = unachievedDescription;
		}

		public string id { get; private set; }
		public string title { get; private set; }
		public string unachievedDescription { get; private set; }
	}

	public class Achievement : IAchievement
	{
		public string id { get; internal set; }
		public double percentCompleted { get; internal set; }
		public bool completed { get { return percentCompleted >= 100.0; } }
		public DateTime lastReportedDate { get; internal set; }
	}

	/// <summary>
	/// What a platform's server would hold is shared by every instance: the achievements set up for
	/// the game (descriptions), the progress reported and the best score on each leaderboard.
	/// </summary>
	public class Local : ISocialPlatform, ILocalUser
	{
		public static List<IAchievementDescription> descriptions = new List<IAchievementDescription>();
		public static Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		public static Dictionary<string, long> scores = new Dictionary<string, long>();

		public ILocalUser localUser { get { return this; } }
		public string userName { get { return "LOCAL ZOMBIE"; } }
		public string id { get { return "local"; } }
		public bool underage { get { return false; } }
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}

		public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
		{
			callback(descriptions.ToArray());
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(new List<IAchievement>(achievements.Values).ToArray());
		}

		/// <summary>
		/// Any id is accepted and recorded here; Unity's Local platform reports false for an id
		/// that has no achievement description.
		/// </summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Achievement achievement;
			if (!achievements.TryGetValue(achievementID, out achievement))
				achievements[achievementID] = achievement = new Achievement { id = achievementID };
			achievement.percentCompleted = Math.Max(achievement.percentCompleted, progress);
			achievement.lastReportedDate = DateTime.Now;
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			scores.TryGetValue(board, out best);
			scores[board] = Math.Max(best, score);
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("[achievements UI] " + achievements.Count + " reported");
			foreach (Achievement a in achievements.Values)
				Debug.Log("  " + a.id + " " + a.percentCompleted + "%");
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("[leaderboards UI] " + scores.Count + " boards");
			foreach (KeyValuePair<string, long> board in scores)
				Debug.Log("  " + board.Key + ": " + board.Value);
		}
	}
}
