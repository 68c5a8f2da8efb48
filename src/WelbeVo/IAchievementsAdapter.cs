/*
 * Contract for an achievements service: Initialize, unlock or step achievements by identifier,
 * read their state, and show its own screen.
 */
using System;

namespace WelbeVo
{
	public interface IAchievementsAdapter
	{
		event Action<string> OnAchievementUnlock;
		event Action OnUpdate;

		bool HasOwnGUI { get; }
		bool IsInitialized { get; }

		void Initialize();

		float GetAchievementProgress(string identifier);
		bool IsAchievementUnlocked(string identifier);
		void ShowOwnGUI();
		void UnlockAchievement(string identifier);
		/// <summary>
		/// Progress is given as steps done out of a total.
		/// </summary>
		void UpdateAchievementProgress(string identifier, int currentSteps, int totalSteps);
	}
}
