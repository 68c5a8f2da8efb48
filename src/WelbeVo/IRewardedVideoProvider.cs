using System;

namespace WelbeVo
{
	public interface IRewardedVideoProvider
	{
		/// <summary>
		/// Raised with the reward identifier once the player has watched the whole video.
		/// </summary>
		event Action<string> OnRewardObtain;

		bool IsRewardedVideoReady { get; }

		void ShowRewardedVideo(string rewardIdentifier);
	}
}
