using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

namespace WelbeVo
{
    /// <summary>
    /// This class handles PriledexUnit advertising system and the underlying Unity Ads functionality.
    /// </summary>
    public class AdsManager : MonoBehaviour, IDebuggable
    {
        //-----------------------------------------------------------------------------------------------------------------
        // Events
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Posted when advertising system has been initialized.
        /// </summary>
        public event Action OnInitialize;

        /// <summary>
        /// Posted when player obtains a reward after watching a video.
        /// </summary>
        public event Action<string> OnRewardObtain;


        //-----------------------------------------------------------------------------------------------------------------
        // Serialized Fields
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// The amount of seconds to wait between two consecutive time-based interstitials.
        /// </summary>
        [SerializeField]
        private float timeBasedAdPeriod = 120.0f;

        /// <summary>
        /// Determines if the timer associated with time-based ads is set to zero when the scene starts.
        /// </summary>
        [SerializeField]
        private bool enableTimeBasedAdOnStart = true;

        /// <summary>
        /// Determines if advertisement is available or not.
        /// </summary>
        [SerializeField]
        private bool isAdvertisementEnabled = true;


        //-----------------------------------------------------------------------------------------------------------------
        // Class Fields
        //-----------------------------------------------------------------------------------------------------------------

        private bool isDebugModeEnabled;
        /// <summary>
        /// Set only at the end of StartInitialization, after every adapter's Initialize has run.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// Measured on the Time.realtimeSinceStartup clock. It starts at 0, so without
        /// enableTimeBasedAdOnStart the first time-based interstitial waits a full period.
        /// </summary>
        private float lastMainMenuAdTimestamp;
        /// <summary>
        /// Filled from the components on this same GameObject. Their order decides which adapter
        /// gets the first chance to show each ad type.
        /// </summary>
        private readonly List<AdsAdapter> adsAdapters = new List<AdsAdapter>();


        //-----------------------------------------------------------------------------------------------------------------
        // Class Methods
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Flag used to check if the ads have been disabled through the <see cref="DisableAds()"/> method.
        /// </summary>
        public bool IsAdvertisingDisabled
        {
            // Also reads the serialized flag, so an inspector value of false counts as disabled
            // even if DisableAds was never called.
            get { return !isAdvertisementEnabled; }
        }

        /// <summary>
        /// Flag used to check if the ads have been initialized or not.
        /// </summary>
		public bool IsInitialized
        {
            get { return isInitialized; }
        }

        /// <summary>
        /// Disable the advertisement so the player doesn't see any ad on the next scene. However, this change is temporal,
        /// so the next scene loading, the advertisement will be enabled again. If you really want to remove the ads, don't
        /// show them at all.
        /// </summary>
        public void DisableAds()
        {
            // Only the Show methods check this flag. A banner that is already on screen stays
            // there until HideAllBanners is called.
            isAdvertisementEnabled = false;
        }

        /// <summary>
        /// Enable the advertisement. Note that it is enabled by default.
        /// </summary>
        public void EnableAds()
        {
            isAdvertisementEnabled = true;
        }

#pragma warning disable 0169 // Disable warnings due to Unity Editor Events
        /// <summary>
        /// Initialize the advertising system.
        /// </summary>
        public void Initialize()
        {
            // Pushes the timestamp back past one full period so the first
            // ShowTimeBasedInterstitial passes its check. With a period of 120 the timestamp
            // becomes -121, and the check becomes realtime > -1, which is true right away.
            if (enableTimeBasedAdOnStart)
            {
                lastMainMenuAdTimestamp -= (timeBasedAdPeriod + 1);
            }

            // The list must be filled before the coroutine starts, because the coroutine iterates
            // it.
            FindAllAdsAdapters();
            // This returns before the adapters are initialized. Wait for OnInitialize or check
            // IsInitialized.
            StartCoroutine(StartInitialization());
        }
#pragma warning restore 0169

        /// <summary>
        /// Enables debug mode to print data to console.
        /// </summary>
        public void SetDebugModeEnabled(bool isDebugModeEnabled)
        {
            this.isDebugModeEnabled = isDebugModeEnabled;
        }

        /// <summary>
        /// Shows a banner.
        /// </summary>
        public void ShowBanner()
        {
            if (!isAdvertisementEnabled)
            {
                if (isDebugModeEnabled)
                {
                    Debug.Log("[PriledexUnit.Ads] Requested a banner, but ads are disabled.");
                }

                return;
            }

            if (isDebugModeEnabled)
            {
                Debug.Log("[PriledexUnit.Ads] Requested a banner...");
            }

            // The first adapter in component order that is a banner provider and is ready shows
            // the banner. If none is ready, nothing is shown and nothing is logged.
            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is IBannerProvider)
                {
                    IBannerProvider bannerProvider = (IBannerProvider) adsAdapters[i];
                    if (bannerProvider.IsBannerReady)
                    {
                        if (isDebugModeEnabled)
                        {
                            Debug.LogFormat("[PriledexUnit.Ads] The adapter of type {0} is showing a banner.", bannerProvider.GetType().Name);
                        }
                        bannerProvider.ShowBanner();
                        // Stops after one adapter, so each request shows at most one banner.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows a banner using a specific type of ad.
        /// </summary>
        public void ShowBannerFrom<T>() where T : AdsAdapter
        {
            if (!isAdvertisementEnabled)
            {
                return;
            }

            // Find returns null when no adapter of type T is attached. Null fails the is test
            // below, so the call then does nothing.
            AdsAdapter adapter = adsAdapters.Find(item => item is T);
            if (adapter is IBannerProvider)
            {
                IBannerProvider bannerProvider = (IBannerProvider)adapter;
                if (bannerProvider.IsBannerReady)
                {
                    bannerProvider.ShowBanner();
                }
            }
        }

        /// <summary>
        /// Hides all banners in screen, if any.
        /// </summary>
        public void HideAllBanners()
        {
            // Runs even while ads are disabled, and calls HideBanner on every banner provider
            // whether or not it showed one.
            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is IBannerProvider)
                {
                    IBannerProvider bannerProvider = (IBannerProvider)adsAdapters[i];
                    bannerProvider.HideBanner();
                }
            }
        }

        /// <summary>
        /// Shows an interstitial.
        /// </summary>
        public void ShowInterstitial()
        {
            if (!isAdvertisementEnabled)
            {
                if (isDebugModeEnabled)
                {
                    Debug.Log("[PriledexUnit.Ads] Requested an interstitial, but ads are disabled.");
                }

                return;
            }

            if (isDebugModeEnabled)
            {
                Debug.Log("[PriledexUnit.Ads] Requested an interstitial...");
            }

            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is IInterstitialProvider)
                {
                    IInterstitialProvider interstitialProvider = (IInterstitialProvider) adsAdapters[i];
                    if (interstitialProvider.IsInterstitialReady)
                    {
                        if (isDebugModeEnabled)
                        {
                            Debug.LogFormat("[PriledexUnit.Ads] The adapter of type {0} is showing an interstitial.", interstitialProvider.GetType().Name);
                        }
                        interstitialProvider.ShowInterstitial();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows an interstitial using a specific ad type.
        /// </summary>
        public void ShowInterstitialFrom<T>() where T : AdsAdapter
        {
            if (!isAdvertisementEnabled)
            {
                return;
            }

            AdsAdapter adapter = adsAdapters.Find(item => item is T);
            if (adapter is IInterstitialProvider)
            {
                IInterstitialProvider interstitialProvider = (IInterstitialProvider)adapter;
                if (interstitialProvider.IsInterstitialReady)
                {
                    interstitialProvider.ShowInterstitial();
                }
            }
        }

        /// <summary>
        /// Shows a rewarded video. They are also known as reward videos.
        /// </summary>
        /// <param name="rewardIdentifier">The identifier of the related reward.</param>
        public void ShowRewardedVideo(string rewardIdentifier)
        {
            if (!isAdvertisementEnabled)
            {
                return;
            }

            // The identifier comes back through OnRewardObtain once the adapter reports the
            // reward.
            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is IRewardedVideoProvider)
                {
                    IRewardedVideoProvider rewardedVideoProvider = (IRewardedVideoProvider)adsAdapters[i];
                    if (rewardedVideoProvider.IsRewardedVideoReady)
                    {
                        rewardedVideoProvider.ShowRewardedVideo(rewardIdentifier);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows a rewarded video using a specific ad type.
        /// </summary>
        public void ShowRewardedVideoFrom<T>(string rewardIdentifier) where T : AdsAdapter
        {
            if (!isAdvertisementEnabled)
            {
                return;
            }

            AdsAdapter adapter = adsAdapters.Find(item => item is T);
            if (adapter is IRewardedVideoProvider)
            {
                IRewardedVideoProvider rewardedVideoProvider = (IRewardedVideoProvider)adapter;
                if (rewardedVideoProvider.IsRewardedVideoReady)
                {
                    rewardedVideoProvider.ShowRewardedVideo(rewardIdentifier);
                }
            }
        }

        /// <summary>
        /// Shows a skippable video.
        /// </summary>
        public void ShowSkippableVideo()
        {
            if (!isAdvertisementEnabled)
            {
                if (isDebugModeEnabled)
                {
                    Debug.Log("[PriledexUnit.Ads] Requested a skippable video, but ads are disabled.");
                }

                return;
            }

            if (isDebugModeEnabled)
            {
                Debug.Log("[PriledexUnit.Ads] Requested a skippable video...");
            }

            for (int i = 0; i < adsAdapters.Count; i++)
            {
                if (adsAdapters[i] is ISkippableVideoProvider)
                {
                    ISkippableVideoProvider skippableVideoProvider = (ISkippableVideoProvider) adsAdapters[i];
                    if (skippableVideoProvider.IsSkippableVideoReady)
                    {
                        if (isDebugModeEnabled)
                        {
                            Debug.LogFormat("[PriledexUnit.Ads] The adapter of type {0} is showing a skippable video.", skippableVideoProvider.GetType().Name);
                        }
                        skippableVideoProvider.ShowSkippableVideo();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows a skippable video using a specific ad type.
        /// </summary>
        public void ShowSkippableVideoFrom<T>() where T : AdsAdapter
        {
            if (!isAdvertisementEnabled)
            {
                return;
            }

            AdsAdapter adapter = adsAdapters.Find(item => item is T);
            if (adapter is ISkippableVideoProvider)
            {
                ISkippableVideoProvider skippableVideoProvider = (ISkippableVideoProvider)adapter;
                if (skippableVideoProvider.IsSkippableVideoReady)
                {
                    skippableVideoProvider.ShowSkippableVideo();
                }
            }
        }

        /// <summary>
        /// Shows an interstitial checking if time is enough since last shown interstitial ad.
        /// </summary>
        public void ShowTimeBasedInterstitial()
        {
            if (!isAdvertisementEnabled)
            {
                return;
            }

            // Uses a strict comparison: with a period of 120 and the last ad at 30 s, the next one
            // is allowed only after 150 s. Time.realtimeSinceStartup ignores Time.timeScale, so
            // pausing through the time scale does not stop the wait.
            if (Time.realtimeSinceStartup > lastMainMenuAdTimestamp + timeBasedAdPeriod)
            {
                // The timestamp is stamped even when no adapter is ready, so a request that shows
                // nothing still starts a new wait.
                lastMainMenuAdTimestamp = Time.realtimeSinceStartup;
                ShowInterstitial();
            }
        }

        /// <summary>
        /// Shows an interstitial using a specific ad type checking if time is enough since last shown interstitial ad.
        /// </summary>
        public void ShowTimeBasedInterstitialFrom<T>() where T : AdsAdapter
        {
            if (!isAdvertisementEnabled)
            {
                return;
            }

            // Shares the timestamp with ShowTimeBasedInterstitial, so both methods count against
            // the same period.
            if (Time.realtimeSinceStartup > lastMainMenuAdTimestamp + timeBasedAdPeriod)
            {
                lastMainMenuAdTimestamp = Time.realtimeSinceStartup;
                ShowInterstitialFrom<T>();
            }
        }

        /// <summary>
        /// Finds all ads adapters attached to the component.
        /// </summary>
        private void FindAllAdsAdapters()
        {
            // Replaces the list contents with the matching components on this GameObject only, not
            // its children.
            GetComponents(adsAdapters);
        }

        /// <summary>
        /// Called by any ad adapter when a reward has been obtained.
        /// </summary>
        /// <param name="rewardIdentifier"></param>
        private void OnRewardObtained(string rewardIdentifier)
        {
            // With no subscribers, the reward is dropped without any trace.
            if (OnRewardObtain != null)
            {
                OnRewardObtain(rewardIdentifier);
            }
        }

        /// <summary>
        /// Starts initialization frame by frame to avoid frame rate drops.
        /// </summary>
        private IEnumerator StartInitialization()
        {
            // Each adapter is initialized one frame after the previous one. With three adapters,
            // the last runs three frames after Initialize, and OnInitialize fires in that same
            // frame. With no adapters there is no yield, so OnInitialize fires inside Initialize,
            // before later subscribers can attach.
            for (int i = 0; i < adsAdapters.Count; i++)
            {
                // Initialization is spread between frames to prevent frame rate drops
                yield return null;

                // Initialize the components
                adsAdapters[i].Initialize();

                if (adsAdapters[i] is IRewardedVideoProvider)
                {
                    // Register to the reward obtaining event to repost it from AdsManager.
                    IRewardedVideoProvider rewardedVideoProvider = (IRewardedVideoProvider) adsAdapters[i];
                    // Each run of this coroutine subscribes again. Calling Initialize twice makes
                    // every reward get reposted twice.
                    rewardedVideoProvider.OnRewardObtain += OnRewardObtained;
                }
            }

            isInitialized = true;
            if (OnInitialize != null)
            {
                OnInitialize();
            }
        }
    }
}
