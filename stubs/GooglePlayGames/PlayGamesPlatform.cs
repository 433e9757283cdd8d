// Stand-in for the Play Games sign-in SDK: a social platform whose user signs in as the machine's user and whose scores and achievements stay in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }
		private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		// Last reported score by leaderboard id, and progress (percent, or steps when incremented) by achievement id.
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, double> achievements = new Dictionary<string, double>();

		/// <summary>
		/// Keeps the active platform; a scene whose Social.Active was cleared gets a fresh, signed-out one.
		/// </summary>
		public static void Activate()
		{
			if (!(Social.Active is PlayGamesPlatform))
			{
				Instance = new PlayGamesPlatform();
				Social.Active = Instance;
			}
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void SignOut()
		{
			user.authenticated = false;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				scores[board] = score;
			}
			callback(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated)
			{
				achievements[achievementID] = progress;
			}
			callback(user.authenticated);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			if (user.authenticated)
			{
				achievements.TryGetValue(achievementID, out double current);
				achievements[achievementID] = current + steps;
			}
			callback(user.authenticated);
		}

		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			scores.TryGetValue(leaderboardId, out long value);
			callback(new LeaderboardScoreData
			{
				Valid = user.authenticated,
				Id = leaderboardId,
				PlayerScore = new PlayGamesScore { userID = user.userName, formattedValue = value.ToString() }
			});
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("Play Games: leaderboards shown");
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Console.WriteLine("Play Games: leaderboard " + leaderboardId + " shown");
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("Play Games: achievements shown");
		}
	}

	/// <summary>
	/// Signed out until Authenticate, which succeeds at once as the machine's user.
	/// </summary>
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; set; }
		public string userName { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			userName = Environment.UserName;
			callback(true);
		}
	}

	public class PlayGamesScore : IScore
	{
		public string userID { get; set; }
		public string formattedValue { get; set; }
	}
}
