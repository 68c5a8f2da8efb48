/*
 * Serves as the base component that each achievement back end extends. Subclasses implement the
 * abstract queries and actions, and raise the unlock and update events for listeners through the
 * protected helpers.
 */
using System;
using UnityEngine;

namespace WelbeVo
{
	public abstract class AchievementsAdapter : MonoBehaviour, IAchievementsAdapter
	{
		public event Action<string> OnAchievementUnlock;
		public event Action OnUpdate;

		public abstract bool HasOwnGUI { get; }
		public abstract bool IsInitialized { get; }

		public abstract void Initialize();

		public abstract float GetAchievementProgress(string identifier);
		public abstract bool IsAchievementUnlocked(string identifier);
		public abstract void ShowOwnGUI();
		public abstract void UnlockAchievement(string identifier);
		public abstract void UpdateAchievementProgress(string identifier, int currentSteps, int totalSteps);

		/// <summary>
		/// Only the declaring class can raise C# events, so subclasses have to go through these
		/// helpers.
		/// </summary>
		protected void NotifyAchievementUnlock(string identifier)
		{
			if (OnAchievementUnlock != null)
			{
				OnAchievementUnlock(identifier);
			}
		}

		protected void NotifyUpdate()
		{
			if (OnUpdate != null)
			{
				OnUpdate();
			}
		}
	}
}
