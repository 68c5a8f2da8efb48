/*
 * Each post or read comes in two overloads, one naming a leaderboard by identifier and one
 * without. Reads answer through a callback, which gets a success flag and the score, instead of
 * returning a value.
 */
using System;

namespace WelbeVo
{
    /// <summary>
    /// A leaderboards storage platform where scores are posted and read back.
    /// </summary>
    public interface ILeaderboardsAdapter
    {
        bool AllowsGlobalReporting { get; }
        bool HasOwnGUI { get; }
        bool IsInitialized { get; }

        void Initialize();
        void ReportOwnScore(int score);
        void ReportOwnScore(string leaderboardIdentifier, int score);
        void ReportScore(string user, int score);
        void ReportScore(string leaderboardIdentifier, string userIdentifier, int score);
        void RetrieveOwnScore(Action<bool, LeaderboardsScore> callback);
        void RetrieveOwnScore(string leaderboardIdentifier, Action<bool, LeaderboardsScore> callback);
        void ShowOwnGUI();
    }
}
