using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace WelbeVo
{
    /// <summary>
    /// Leaderboards class that handles leaderboards-related data and provides the main entry point to post and retrieve
    /// scores. Through this class you can get the top score list and also the score of the specific player.
    /// </summary>
    public class LeaderboardsManager : MonoBehaviour
    {
        //-----------------------------------------------------------------------------------------------------------------
        // Events
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Event triggered when leaderboards system has been successfully initialized.
        /// </summary>
        public event Action OnInitialize;


        //-----------------------------------------------------------------------------------------------------------------
        // Properties
        //-----------------------------------------------------------------------------------------------------------------

        private LeaderboardsAdapter currentAdapter;

        /// <summary>
        /// Gets the component that persists leaderboards data.
        /// </summary>
        public LeaderboardsAdapter Current
        {
            // Null until SetCurrentAdapter is called. Initialize does not choose an adapter.
            get { return currentAdapter; }
        }

        private bool isInitialized;

        /// <summary>
        /// Flag that indicates if leaderboards system has been initialized or not.
        /// </summary>
        public bool IsInitialized
        {
            get { return isInitialized; }
        }

        /// <summary>
        /// Holds the LeaderboardsAdapter components on this GameObject, in component order, once
        /// Initialize has run.
        /// </summary>
        private readonly List<LeaderboardsAdapter> leaderboardAdapters = new List<LeaderboardsAdapter>();


        //-----------------------------------------------------------------------------------------------------------------
        // Constructors & Unity Events
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="LeaderboardsManager"/> class.
        /// </summary>
        public LeaderboardsManager()
        {
        }

        /// <summary>
        /// Initializes the system.
        /// </summary>
        public void Initialize()
        {
            FindAllAdapters();
            // Returns before any adapter is initialized. Use OnInitialize or IsInitialized before
            // reporting or reading scores.
            StartCoroutine(StartInitialization());
        }


        public T GetAdapter<T>() where T : LeaderboardsAdapter
        {
            T leaderboardsAdapter = FindAdapterOfType<T>();
            if (leaderboardsAdapter != null)
            {
                return leaderboardsAdapter;
            }

            // Throws without a message instead of returning null when no adapter of type T is
            // found.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Sets the current leaderboards adapter to the one whose type is specified.
        /// </summary>
        public void SetCurrentAdapter<T>() where T : LeaderboardsAdapter
        {
            // Before Initialize the list is still empty, so this throws even when the adapter is
            // attached.
            T leaderboardsAdapter = FindAdapterOfType<T>();

            if (leaderboardsAdapter != null)
            {
                currentAdapter = leaderboardsAdapter;
            }
            else
            {
                throw new InvalidOperationException(string.Format("Adapter of type {0} was not found.", typeof(T)));
            }
        }

        /// <summary>
        /// Finds a specific adapter using the type as a search parameter.
        /// </summary>
        private T FindAdapterOfType<T>() where T : LeaderboardsAdapter
        {
            // The first match in component order wins; a subclass of T also matches.
            for (int i = 0; i < leaderboardAdapters.Count; i++)
            {
                if (leaderboardAdapters[i] is T)
                {
                    return (T)leaderboardAdapters[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Finds all adapters attached to the component.
        /// </summary>
        private void FindAllAdapters()
        {
            GetComponents(leaderboardAdapters);
        }

        /// <summary>
        /// Starts initialization frame by frame to avoid frame rate drops.
        /// </summary>
        private IEnumerator StartInitialization()
        {
            // One adapter per frame: the last one initializes N frames after Initialize, in the
            // same frame that OnInitialize fires. With no adapters, OnInitialize fires inside
            // Initialize.
            for (int i = 0; i < leaderboardAdapters.Count; i++)
            {
                // Initialization is spread between frames to prevent frame rate drops
                yield return null;

                // Initialize the components
                leaderboardAdapters[i].Initialize();
            }

            isInitialized = true;
            if (OnInitialize != null)
            {
                OnInitialize();
            }
        }
    }
}
