/*
 * Collects every AchievementsAdapter component on this GameObject and initializes them one per
 * frame in a coroutine. It relays their unlock events through its own OnAchievementUnlock.
 * Initialize must run first, because the adapter list is filled only there. GetAdapter and
 * SetCurrentAdapter search that list and throw when nothing matches. OnInitialize fires once every
 * adapter has been set up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WelbeVo
{
	public class AchievementsManager : MonoBehaviour
	{
		public event Action<string> OnAchievementUnlock;
		public event Action OnInitialize;

		public AchievementsAdapter Current { get { return currentAdapter; } }
		public bool IsInitialized { get { return isInitialized; } }

		private readonly List<AchievementsAdapter> achievementAdapters = new List<AchievementsAdapter>();

		/// <summary>
		/// Stays null until SetCurrentAdapter finds a match.
		/// </summary>
		private AchievementsAdapter currentAdapter;
		private bool isInitialized = false;

		public void Initialize()
		{
			FindAllAdapters();

			StartCoroutine(StartInitialization());
		}

		public T GetAdapter<T>() where T : AchievementsAdapter
		{
			T adapter = FindAdapterOfType<T>();

			if (adapter != null)
			{
				return adapter;
			}

			throw new System.InvalidOperationException();
		}

		public void SetCurrentAdapter<T>() where T : AchievementsAdapter
		{
			T adapter = FindAdapterOfType<T>();

			if (adapter != null)
			{
				currentAdapter = adapter;
			}
			else
			{
				throw new System.InvalidOperationException(string.Format("Adapter of type {0} was not found.", typeof(T)));
			}
		}

		private void FindAllAdapters()
		{
			GetComponents<AchievementsAdapter>(achievementAdapters);
		}

		private T FindAdapterOfType<T>() where T : AchievementsAdapter
		{
			for (int i = 0; i < achievementAdapters.Count; i++)
			{
				// Returns the first match in component order, so a request for a base type gets
				// the first adapter derived from it.
				if (achievementAdapters[i] is T)
				{
					return (T) achievementAdapters[i];
				}
			}

			return null;
		}

		private IEnumerator StartInitialization()
		{
			for (int i = 0; i < achievementAdapters.Count; i++)
			{
				// Waits one frame before each adapter, so three adapters spread their setup over
				// three frames.
				yield return null;

				achievementAdapters[i].Initialize();
				achievementAdapters[i].OnAchievementUnlock += OnAchievementUnlocked;
			}

			// Set only after the loop, so IsInitialized stays false while any adapter is still
			// waiting for its frame.
			isInitialized = true;

			if (OnInitialize != null)
			{
				OnInitialize();
			}
		}

		private void OnAchievementUnlocked(string identifier)
		{
			if (OnAchievementUnlock != null)
			{
				OnAchievementUnlock(identifier);
			}
		}
	}
}
