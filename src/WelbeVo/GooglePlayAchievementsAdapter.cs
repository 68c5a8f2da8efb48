/*
 * Implements the achievement adapter on Google Play Games. Every operation first runs
 * TryAuthenticate, which signs in the local user when needed and then passes the success flag to a
 * callback that does the work. Queries write their result into a local from inside that callback,
 * so the returned value reflects it only if the callback ran before the method returned; otherwise
 * the default 0 or false comes back. Successful unlocks and step updates raise the base class
 * events.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace WelbeVo
{
	public class GooglePlayAchievementsAdapter : AchievementsAdapter
	{
		public override bool HasOwnGUI { get { return true; } }
		public override bool IsInitialized { get { return isInitialized; } }

		private bool isLoggedIn = false;
		private bool isInitialized = false;

		public override void Initialize()
		{
			if (PlayGamesPlatform.Instance == null)
			{
				PlayGamesPlatform.InitializeInstance(PlayGamesClientConfiguration.DefaultConfiguration);
			}

			isInitialized = true;
		}

		public override float GetAchievementProgress(string identifier)
		{
			float progress = 0.0f;

			TryAuthenticate((bool isSuccess) =>
			{
				if (isSuccess)
				{
					Achievement achievement = PlayGamesPlatform.Instance.GetAchievement(identifier);

					if (achievement != null)
					{
						// Incremental achievements give a fraction: 3 of 10 steps yields 0.3.
						// Others give 1 when unlocked and 0 otherwise. The float cast keeps
						// integer division from truncating 3/10 to 0.
						progress = achievement.IsIncremental
							? (float) achievement.CurrentSteps / achievement.TotalSteps
							: (achievement.IsUnlocked ? 1.0f : 0.0f);
					}
					else
					{
						progress = 0.0f;
					}
				}
				else
				{
					progress = 0.0f;
				}
			});

			return progress;
		}

		public override bool IsAchievementUnlocked(string identifier)
		{
			bool isUnlocked = false;

			TryAuthenticate((bool isSuccess) =>
			{
				if (isSuccess)
				{
					Achievement achievement = PlayGamesPlatform.Instance.GetAchievement(identifier);

					if (achievement != null)
					{
					    isUnlocked = achievement.IsUnlocked;
					}
				}
				else
				{
					isUnlocked = false;
				}
			});

			return isUnlocked;
		}

		public override void ShowOwnGUI()
		{
			TryAuthenticate((bool isSuccess) =>
			{
				if (isSuccess)
				{
					PlayGamesPlatform.Instance.ShowAchievementsUI();
				}
			});
		}
 
		public override void UnlockAchievement(string identifier)
		{
			TryAuthenticate((bool isSuccess) =>
			{
				// Skips the unlock request when the achievement already reads as unlocked, so no
				// second unlock notification follows.
				if (isSuccess && !IsAchievementUnlocked(identifier))
				{
					// Each unlock callback reports its own identifier.
					PlayGamesPlatform.Instance.UnlockAchievement(identifier, success => AchievementUnlockCallback(identifier, success));
				}
			});
		}

		public override void UpdateAchievementProgress(string identifier, int currentSteps, int totalSteps)
		{
			TryAuthenticate((bool isSuccess) =>
			{
				if (isSuccess)
				{
					// Only currentSteps is sent; totalSteps is not passed on.
					PlayGamesPlatform.Instance.SetStepsAtLeast(identifier, currentSteps, AchievementUpdateCallback);
				}
			});
		}

		private void AchievementUnlockCallback(string identifier, bool success)
		{
			if (success)
			{
				NotifyAchievementUnlock(identifier);
			}
		}

		private void AchievementUpdateCallback(bool success)
		{
			if (success)
			{
				NotifyUpdate();
			}
		}

		private void TryAuthenticate(Action<bool> callback)
		{
			// When already authenticated, the callback runs at once with true; otherwise its value
			// comes from the sign-in result.
			if (!PlayGamesPlatform.Instance.IsAuthenticated())
			{
				PlayGamesPlatform.Instance.localUser.Authenticate(callback);
			}
			else
			{
				if (callback != null)
				{
					callback(true);
				}
			}
		}
	}
}
