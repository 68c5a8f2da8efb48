/*
 * Posts and reads scores on Google Play Games leaderboards and opens the platform's own
 * leaderboard screen. Each public call goes through TryAuthenticate, which either signs the player
 * in first or continues at once when already signed in, and the follow-up work runs only on
 * success. The overloads without an identifier forward to their identifier overloads with the
 * serialized mainLeaderboardId. Scores can be posted only for the signed-in player, and the
 * overloads that take another user's identifier throw.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace WelbeVo
{
    /// <summary>
    /// Leaderboard adapter for Google Play storage backend.
    /// </summary>
    public class GooglePlayLeaderboardsAdapter : LeaderboardsAdapter
    {
        /// <summary>
        /// Leaderboard identifier set in the Inspector and used by every overload that does not
        /// take one.
        /// </summary>
        [SerializeField]
        private string mainLeaderboardId;

        private bool isInitialized;

        public override bool AllowsGlobalReporting
        {
            get { return false; }
        }

        public override bool HasOwnGUI
        {
            get { return true; }
        }

        public override bool IsInitialized
        {
            get { return isInitialized; }
        }

#pragma warning disable 0169 // Disable warnings due to Unity Editor Events
        public override void Initialize()
        {
            if (PlayGamesPlatform.Instance == null)
            {
                // A default configuration is installed only when no platform instance exists;
                // otherwise the existing one is reused as it is.
                PlayGamesPlatform.InitializeInstance(PlayGamesClientConfiguration.DefaultConfiguration);
            }

            isInitialized = true;
        }
#pragma warning restore 0169

        public override void ReportOwnScore(int score)
        {
            ReportOwnScore(mainLeaderboardId, score);
        }

        public override void ReportOwnScore(string leaderboardIdentifier, int score)
        {
            // If sign-in fails the score is dropped and the caller gets no callback; on success
            // the result only reaches the log in ReportScoreCallback.
            TryAuthenticate(isSuccess =>
            {
                if (isSuccess)
                {
                    PlayGamesPlatform.Instance.ReportScore(score, leaderboardIdentifier, ReportScoreCallback);
                }
            });
        }

        public override void ReportScore(string userIdentifier, int score)
        {
            ReportScore(mainLeaderboardId, userIdentifier, score);
        }

        public override void ReportScore(string leaderboardIdentifier, string userIdentifier, int score)
        {
            // Matches AllowsGlobalReporting being false: posting for another user always throws,
            // and the two-argument overload forwards here, so it throws as well.
            throw new NotSupportedException();
        }

        public override void RetrieveOwnScore(Action<bool, LeaderboardsScore> callback)
        {
            RetrieveOwnScore(mainLeaderboardId, callback);
        }

        public override void RetrieveOwnScore(string leaderboardIdentifier, Action<bool, LeaderboardsScore> callback)
        {
            TryAuthenticate(isSuccess =>
            {
                if (isSuccess)
                {
                    // Loads a single player-centred row from the public all-time board;
                    // data.PlayerScore is the local player's entry, null while the player has no
                    // score. A failed load, or no score, gives false and a null score.
                    PlayGamesPlatform.Instance.LoadScores(leaderboardIdentifier, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime,
                        data =>
                        {
                            bool hasScore = data.Valid && data.PlayerScore != null;
                            callback(hasScore, hasScore ? CreateLeaderboardsScore(data.PlayerScore) : null);
                        });
                }
                else
                {
                    callback(false, null);
                }
            });
        }

        public override void ShowOwnGUI()
        {
            TryAuthenticate(isSuccess =>
            {
                if (isSuccess)
                {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI();
                }
            });
        }



        #region Private Methods

        private LeaderboardsScore CreateLeaderboardsScore(IScore score)
        {
            // The user identifier fills the player-name slot, and the long score value is cast to
            // int, so values beyond int range wrap in an unchecked context.
            return new LeaderboardsScore(score.leaderboardID, score.rank, score.userID, (int)score.value);
        }

        private void ReportScoreCallback(bool isSuccess)
        {
            if (isSuccess)
            {
                Debug.Log("Score posted in leaderboards successfully!");
            }
            else
            {
                Debug.Log("Cannot access leaderboards.");
            }
        }

        private void TryAuthenticate(Action<bool> callback)
        {
            if (!PlayGamesPlatform.Instance.IsAuthenticated())
            {
                // When the player is not signed in, the callback runs whenever the platform
                // finishes authenticating; when already signed in, it runs synchronously with true
                // before this method returns.
                PlayGamesPlatform.Instance.localUser.Authenticate(callback);
            }
            else if (callback != null)
            {
                callback(true);
            }
        }

        #endregion
    }
}
