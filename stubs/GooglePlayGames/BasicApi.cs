// Stand-in for Google Play Games: the GooglePlayGames.BasicApi types that the game's adapters use.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	/// <summary>No options are read here: the stand-in has nothing to configure.</summary>
	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration();

		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}

	public class Achievement
	{
		public bool IsIncremental { get; set; }
		public bool IsUnlocked { get; set; }
		public int CurrentSteps { get; set; }
		public int TotalSteps { get; set; }
	}

	public class LeaderboardScoreData
	{
		public bool Valid { get; set; }
		public IScore PlayerScore { get; set; }
	}

	public enum LeaderboardStart { PlayerCentered }

	public enum LeaderboardCollection { Public }

	public enum LeaderboardTimeSpan { AllTime }
}
