/*
 * Wraps Unity Ads as an ads adapter offering interstitial, rewarded and skippable video. Each show
 * call checks that its configured placement is ready, then shows it with a result callback.
 * Interstitials reuse the skippable placement. A rewarded video that finishes raises
 * OnRewardObtain with the identifier from the latest ShowRewardedVideo call; skipped or failed
 * results raise nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

namespace WelbeVo
{
	public class UnityAdsAdapter : AdsAdapter, IInterstitialProvider, IRewardedVideoProvider, ISkippableVideoProvider
	{
		/// <summary>
		/// Starts with an empty delegate, so it can be invoked without a null check.
		/// </summary>
		public event Action<string> OnRewardObtain = delegate { };

		[SerializeField]
		private string androidGameId;
		[SerializeField]
		private string iosGameId;
		[SerializeField]
		private string rewardedVideoPlacementName;
		[SerializeField]
		private string skippableVideoPlacementName;

		public override bool IsInitialized { get { return isInitialized; } }
		public bool IsRewardedVideoReady { get { return Advertisement.IsReady(rewardedVideoPlacementName); } }
		public bool IsSkippableVideoReady { get { return Advertisement.IsReady(skippableVideoPlacementName); } }
		/// <summary>
		/// Interstitials are shown as the skippable video.
		/// </summary>
		public bool IsInterstitialReady { get { return IsSkippableVideoReady; } }

		private bool isInitialized = false;
		private string rewardIdentifier;

		public override void Initialize()
		{
            // Picks the iOS game id on iPhone players and the Android id on every other platform,
            // the editor included.
            Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? iosGameId : androidGameId);
			isInitialized = true;
		}

		public void ShowInterstitial()
		{
			ShowSkippableVideo();
		}

		public void ShowRewardedVideo(string rewardIdentifier)
		{
			if (Advertisement.IsReady(rewardedVideoPlacementName))
			{
				// Stored only when the video is actually shown, so OnRewardedVideoResult reports
				// the identifier of the video just started.
				this.rewardIdentifier = rewardIdentifier;

				Debug.Log("[AdsManager] Showing video.");

				var opts = new ShowOptions { resultCallback = OnRewardedVideoResult };

				Advertisement.Show(rewardedVideoPlacementName, opts);
			}
			else
			{
				Debug.Log("[AdsManager] Tried to show video, but it was not loaded.");
			}
		}

		public void ShowSkippableVideo()
		{
			if (Advertisement.IsReady(skippableVideoPlacementName))
			{
				Debug.Log("[AdsManager] Showing video.");

				var opts = new ShowOptions { resultCallback = OnSkippableVideoResult };

				Advertisement.Show(skippableVideoPlacementName, opts);
			}
			else
			{
				Debug.Log("[AdsManager] Tried to show video, but it was not loaded.");
			}
		}

		private void OnRewardedVideoResult(ShowResult showResult)
		{
			if (showResult == ShowResult.Finished)
			{
				OnRewardObtain(rewardIdentifier);
			}
		}

		private void OnSkippableVideoResult(ShowResult showResult)
		{
			// Nothing
		}
	}
}
