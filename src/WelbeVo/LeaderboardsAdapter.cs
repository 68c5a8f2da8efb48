using System;
using UnityEngine;

namespace WelbeVo
{
    /// <summary>
    /// Base leaderboard storage adapter that must be derived to implement the <see cref="ILeaderboardsAdapter"/>
    /// interface. When deriving this class, there are some methods that must be overriden and some
    /// others that can be optionally overrided (some of them can call the base implementation allowing
    /// a more seamless debugging or even call a method right after the this one is called). 
    /// </summary>
    public abstract class LeaderboardsAdapter : MonoBehaviour, ILeaderboardsAdapter
    {
        //-----------------------------------------------------------------------------------------------------------------
        // Properties
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Gets a flag indicating if this platform allows posting the score from any device logged in (Xbox One) 
        /// or only from the current logged in device (Google Play Services).
        /// </summary>
        public abstract bool AllowsGlobalReporting
        {
            // Adapters that return false may throw from ReportScore for another user, as the
            // Google Play adapter does. Callers should branch on this flag before reporting scores
            // for others.
            get;
        }

        /// <summary>
        /// Gets a flag indicating whether this platform has its own leaderboard user interface or not.
        /// </summary>
        public abstract bool HasOwnGUI
        {
            // Check this before calling ShowOwnGUI. When it is false, the scores should be shown
            // through custom UI built on RetrieveOwnScore.
            get;
        }

        /// <summary>
        /// Gets flag to denote if this adapter has been initialized already.
        /// </summary>
        public abstract bool IsInitialized
        {
            // Set by the adapter's own Initialize. The managers initialize one adapter per frame,
            // so this can still be false for a few frames after the manager's Initialize returns.
            get;
        }


        //-----------------------------------------------------------------------------------------------------------------
        // Methods
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Initializes the storage adapter.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// Reports to the storage platform a new score (higher than the current top score) which will be posted
        /// to the current leaderboard.
        /// </summary>
        public abstract void ReportOwnScore(int score);

        /// <summary>
        /// Report a new score (higher than the current top score) for a specific leaderboard.
        /// </summary>
        public abstract void ReportOwnScore(string leaderboardIdentifier, int score);

        /// <summary>
        /// Reports a score to a player top score list (for example, a friend).
        /// </summary>
        public abstract void ReportScore(string user, int score);

        /// <summary>
        /// Reports a score to a player top score list (for example, a friend).
        /// </summary>
        public abstract void ReportScore(string leaderboardIdentifier, string userIdentifier, int score);

        /// <summary>
        /// Retrieves the current top score from the leaderboards.
        /// </summary>
        public abstract void RetrieveOwnScore(Action<bool, LeaderboardsScore> callback);

        /// <summary>
        /// Retrieves the current top score for a specific leaderboard.
        /// </summary>
        public abstract void RetrieveOwnScore(string leaderboardIdentifier, Action<bool, LeaderboardsScore> callback);

        /// <summary>
        /// Shows the native user interface of the leaderboards. Check the <see cref="HasOwnGUI"/> property before showing
        /// native UI to know if the platform really provides it. Otherwise, you can implement your own UI through 
        /// the <see cref="ILeaderboardsAdapter"/> interface.
        /// </summary>
        public abstract void ShowOwnGUI();
    }
}
