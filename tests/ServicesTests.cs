/*
 * Tests that the ads, leaderboards, achievements and identity managers under PriledexUnit behave
 * as the game expects once the preload scene has booted. Each test starts from Preload, which
 * resets the engine, builds scene 0 and runs a tenth of a second so the managers and adapters
 * initialize. Tests then act through the static PriledexUnit accessors and check either the
 * captured engine output or values returned through callbacks and events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using WelbeVo;
using Xunit;

// PriledexUnit's services (jobs 11-14) on the Unity Ads and Google Play Games stand-ins.
public class ServicesTests
{
	// The preload scene as the start builds it (PriledexUnit with its Initializer, the managers and their adapters),
	// with debug mode and the skippable video placements set in the inspector before it wakes.
	static StringWriter Preload(bool debug = false, params string[] videoPlacements)
	{
		// Resets the engine so that no scene, component or static manager state from an earlier
		// test survives; every test calls Preload, so each one starts fresh.
		Engine.Reset();
		var output = new StringWriter();
		Engine.Out = output;
		// The prefs file is named per process and deleted here, so a login id stored by one test
		// is not read by the next.
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "services-tests-" + Environment.ProcessId + ".prefs");
		File.Delete(PlayerPrefs.FilePath);
		// The builder runs on every scene load, including the reload in
		// ReloadedPreloadInitializesTheServicesOnce, so its inspector settings are applied again
		// each time.
		Engine.SceneBuilder = index =>
		{
			Scenes.Build(index);
			Set(GameObject.Find("PriledexUnit").GetComponent<PriledexUnit>(), "enableDebugMode", debug);
			var ads = GameObject.Find("Ads");
			for (int i = 0; i < videoPlacements.Length; i++)
			{
				// The first placement reuses the scene's own adapter and each later one adds a
				// component, so component order follows array order, which
				// TheFirstReadyAdapterInComponentOrderShowsTheAd depends on.
				var unityAds = i == 0 ? ads.GetComponent<UnityAdsAdapter>() : ads.AddComponent<UnityAdsAdapter>();
				Set(unityAds, "androidGameId", "1234567");
				Set(unityAds, "rewardedVideoPlacementName", "rewardedVideo");
				Set(unityAds, "skippableVideoPlacementName", videoPlacements[i]);
			}
		};
		Engine.Boot(0);
		// A tenth of a second of frames lets the managers initialize before any test calls them.
		Engine.Run(0.1f);
		return output;
	}

	static void Set(object target, string field, object value)
	{
		// Only instance fields declared on the runtime type are found, since private fields of a
		// base class are not returned; a misspelled name makes GetField return null, and SetValue
		// then throws.
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	static int Shows(StringWriter output)
	{
		// Counts every show, whatever its placement, so a test can assert exactly how many ads
		// appeared.
		return Regex.Matches(output.ToString(), "Unity Ads: showing placement").Count;
	}

	[Fact]
	public void InterstitialAndSkippableVideoShowThroughUnityAds()
	{
		var output = Preload();
		PriledexUnit.Ads.ShowInterstitial();
		Assert.Equal(1, Shows(output));
		PriledexUnit.Ads.ShowSkippableVideo();
		// With no placements passed, both the interstitial and the skippable video show placement
		// "video", so this phrase appears twice.
		Assert.Equal(2, Regex.Matches(output.ToString(), "showing placement video, result Finished").Count);
	}

	[Fact]
	public void RewardedVideoRaisesTheRewardWithItsIdentifier()
	{
		var output = Preload();
		string reward = null;
		PriledexUnit.Ads.OnRewardObtain += identifier => reward = identifier;
		PriledexUnit.Ads.ShowRewardedVideo("extra-life");
		Assert.Equal("extra-life", reward);
		Assert.Contains("showing placement rewardedVideo", output.ToString());
	}

	[Fact]
	public void TimeBasedInterstitialWaitsItsPeriod()
	{
		var output = Preload();
		// A period of 2 s: the first call shows, the second at once is refused, at 1.5 s it is
		// still refused, and after a further 1 s it shows, giving counts of 1 and then 2.
		Set(PriledexUnit.Ads, "timeBasedAdPeriod", 2f);
		PriledexUnit.Ads.ShowTimeBasedInterstitial();
		PriledexUnit.Ads.ShowTimeBasedInterstitial();
		Engine.Run(1.5f);
		PriledexUnit.Ads.ShowTimeBasedInterstitial();
		Assert.Equal(1, Shows(output));
		Engine.Run(1f);
		PriledexUnit.Ads.ShowTimeBasedInterstitial();
		Assert.Equal(2, Shows(output));
	}

	[Fact]
	public void UnityAdsInitializesWithTheIosGameIdOnIos()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		var output = Preload();
		// The platform is static, so it is set back to Android at once to keep later tests off
		// iOS.
		Application.platform = RuntimePlatform.Android;
		Assert.Contains("initialized with game id 1234568", output.ToString());
		Assert.True(GameObject.Find("Ads").GetComponent<UnityAdsAdapter>().IsInitialized);
	}

	[Fact]
	public void ReloadedPreloadInitializesTheServicesOnce()
	{
		var output = Preload();
		// Reloading scene 0 builds a second preload; a single "initialized" line shows the
		// services are not set up again.
		Application.LoadLevel(0);
		Engine.Run(0.1f);
		Assert.Single(Regex.Matches(output.ToString(), "Unity Ads: initialized"));
	}

	[Fact]
	public void DisabledAdsShowNothingUntilEnabled()
	{
		var output = Preload();
		// Every kind of show is tried, the rewarded video included, so none of them slips past the
		// disabled flag.
		PriledexUnit.Ads.DisableAds();
		PriledexUnit.Ads.ShowInterstitial();
		PriledexUnit.Ads.ShowSkippableVideo();
		PriledexUnit.Ads.ShowRewardedVideo("coins");
		PriledexUnit.Ads.ShowTimeBasedInterstitial();
		Assert.Equal(0, Shows(output));
		PriledexUnit.Ads.EnableAds();
		PriledexUnit.Ads.ShowInterstitial();
		Assert.Equal(1, Shows(output));
	}

	[Fact]
	public void DebugModeTracesTheAdsOnlyWhenOn()
	{
		var output = Preload(debug: true);
		PriledexUnit.Ads.ShowInterstitial();
		Assert.Contains("[PriledexUnit.Ads] The adapter of type UnityAdsAdapter is showing an interstitial.", output.ToString());
		// Preload resets the engine and returns a new writer, so this check sees only output from
		// the run without debug mode.
		output = Preload();
		PriledexUnit.Ads.ShowInterstitial();
		Assert.DoesNotContain("[PriledexUnit.Ads]", output.ToString());
	}

	[Fact]
	public void ScoreReadsBackOnceReported()
	{
		Preload();
		LeaderboardsScore read = null;
		bool? found = null;
		PriledexUnit.Leaderboards.Current.RetrieveOwnScore("LB_READ", (ok, score) => { found = ok; read = score; });
		// The callback runs before RetrieveOwnScore returns, so found and read can be checked
		// right away; an unreported board yields false and null.
		Assert.False(found);
		Assert.Null(read);
		PriledexUnit.Leaderboards.Current.ReportOwnScore("LB_READ", 480);
		PriledexUnit.Leaderboards.Current.RetrieveOwnScore("LB_READ", (ok, score) => read = score);
		Assert.Equal(480, read.Score);
		Assert.Equal(PlayGamesPlatform.Instance.GetUserId(), read.PlayerName);
	}

	[Fact]
	public void ScoreWithoutBoardGoesToTheMainBoard()
	{
		Preload();
		LeaderboardsScore main = null;
		// The overloads without a board identifier use LEADERBOARD_ID_W1_L1 for both reporting and
		// reading.
		PriledexUnit.Leaderboards.Current.ReportOwnScore(650);
		PriledexUnit.Leaderboards.Current.RetrieveOwnScore((ok, score) => main = score);
		Assert.Equal("LEADERBOARD_ID_W1_L1", main.LeaderboardIdentifier);
		Assert.Equal(650, main.Score);
	}

	[Fact]
	public void ReportScoreForAnotherUserThrows()
	{
		Preload();
		Assert.False(PriledexUnit.Leaderboards.Current.AllowsGlobalReporting);
		Assert.Throws<NotSupportedException>(() => PriledexUnit.Leaderboards.Current.ReportScore("friend", 10));
	}

	[Fact]
	public void UnlocksRaiseTheirEventsOnceAndReadBack()
	{
		var output = Preload();
		var unlocked = new List<string>();
		PriledexUnit.Achievements.OnAchievementUnlock += unlocked.Add;
		var adapter = PriledexUnit.Achievements.Current;
		Assert.False(adapter.IsAchievementUnlocked("ACH_UNLOCK"));
		adapter.UnlockAchievement("ACH_UNLOCK");
		adapter.UnlockAchievement("ACH_OTHER");
		// Unlocking ACH_UNLOCK a second time neither raises the event nor logs again, so the list
		// holds two entries and the log one.
		adapter.UnlockAchievement("ACH_UNLOCK");
		// The unlock events are checked only after one frame has run.
		Engine.Frame();
		Assert.Equal(new[] { "ACH_UNLOCK", "ACH_OTHER" }, unlocked);
		Assert.Single(Regex.Matches(output.ToString(), "ACH_UNLOCK unlocked"));
		Assert.True(adapter.IsAchievementUnlocked("ACH_UNLOCK"));
		// An unlocked achievement reads back as full progress, 1.
		Assert.Equal(1f, adapter.GetAchievementProgress("ACH_UNLOCK"));
	}

	[Fact]
	public void ProgressIsReportedAndReadBack()
	{
		Preload();
		PlayGamesPlatform.SetUpIncrementalAchievement("ACH_STEPS", 10);
		var adapter = PriledexUnit.Achievements.Current;
		int updates = 0;
		adapter.OnUpdate += () => updates++;
		adapter.UpdateAchievementProgress("ACH_STEPS", 3, 10);
		Assert.Equal(1, updates);
		// 3 of the 10 steps set up above gives 0.3, compared to three decimal places.
		Assert.Equal(0.3f, adapter.GetAchievementProgress("ACH_STEPS"), 3);
	}

	[Fact]
	public void StandaloneLogsInWithTheStoredIdElseTheDeviceId()
	{
		Preload();
		PriledexUnit.Identity.SetCurrentAdapter<StandaloneIdentityAdapter>();
		var ids = new List<string>();
		PriledexUnit.Identity.Current.OnLogInSuccess += ids.Add;
		// No id is stored yet, so the first login reports the device identifier; the second reads
		// the value stored just before it.
		PriledexUnit.Identity.Current.LogIn();
		PlayerPrefs.SetString("STANDALONE_LOGIN_USER_IDTrue", "player-42");
		PriledexUnit.Identity.Current.LogIn();
		Assert.Equal(new[] { SystemInfo.deviceUniqueIdentifier, "player-42" }, ids);
	}

	[Fact]
	public void GooglePlayIsTheIdentityAndLogsIn()
	{
		Preload();
		var identity = Assert.IsType<GooglePlayIdentityAdapter>(PriledexUnit.Identity.Current);
		string id = null;
		identity.OnLogInSuccess += identifier => id = identifier;
		identity.LogIn();
		Assert.True(identity.IsLoggedIn);
		Assert.Equal(PlayGamesPlatform.Instance.localUser.id, id);
		Assert.Equal(id, identity.UserIdentifier);
	}

	[Fact]
	public void TheFirstReadyAdapterInComponentOrderShowsTheAd()
	{
		var output = Preload(false, "first", "second");
		PriledexUnit.Ads.ShowInterstitial();
		Assert.Contains("placement first", output.ToString());
		Assert.DoesNotContain("placement second", output.ToString());
		// An empty placement name leaves the first adapter not ready, so the second adapter in
		// order shows the ad.
		output = Preload(false, "", "second");
		PriledexUnit.Ads.ShowInterstitial();
		Assert.Contains("placement second", output.ToString());
	}

	[Fact]
	public void SetCurrentAdapterBeforeInitializeThrows()
	{
		// Built by hand without the preload scene, so the manager stays uninitialized until
		// Initialize is called explicitly.
		Engine.Reset();
		Engine.Out = new StringWriter();
		var leaderboards = new GameObject("Leaderboards");
		var manager = leaderboards.AddComponent<LeaderboardsManager>();
		leaderboards.AddComponent<GooglePlayLeaderboardsAdapter>();
		Assert.Throws<InvalidOperationException>(() => manager.SetCurrentAdapter<GooglePlayLeaderboardsAdapter>());
		manager.Initialize();
		manager.SetCurrentAdapter<GooglePlayLeaderboardsAdapter>();
		Assert.NotNull(manager.Current);
	}
}
