// Stand-in for the Play Games SDK's basic API types: leaderboard queries and the types the game's plug-in files name.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardStart { PlayerCentered }

	public enum LeaderboardCollection { Public }

	public enum LeaderboardTimeSpan { AllTime }

	public class LeaderboardScoreData
	{
		public bool Valid { get; set; }
		public string Id { get; set; }
		public IScore PlayerScore { get; set; }
	}

	public enum CommonStatusCodes { }

	public class PlayerStats { }
}
