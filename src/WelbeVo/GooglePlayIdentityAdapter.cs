/*
 * Tracks a Google Play Games sign-in for the identity system. Initialize sets up the platform if
 * none exists, LogIn starts authentication, and HandleAuthenticationResult records the outcome and
 * raises the base class success or fail notification. The user identifier is exposed only after
 * both Initialize and a successful login have set their flags.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace WelbeVo
{
    /// <summary>
    /// Identity adapter that logs the player in through Google Play Games services.
    /// </summary>
    public class GooglePlayIdentityAdapter : IdentityAdapter
    {
        private bool isLoggedIn;
        private bool isInitialized;


        public override bool IsLoggedIn
        {
            get { return isLoggedIn; }
        }

        public override bool IsUserIdentifierAvailable
        {
            get { return isInitialized && IsLoggedIn; }
        }

        public override string UserIdentifier
        {
            // Returns String.Empty without querying the platform until both flags are true, so
            // callers should check IsUserIdentifierAvailable first.
            get { return isInitialized && isLoggedIn ? PlayGamesPlatform.Instance.GetUserId() : String.Empty; }
        }

#pragma warning disable 0169 // Disable warnings due to Unity Editor Events
        public override void Initialize()
        {
            if (PlayGamesPlatform.Instance == null)
            {
                PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
                PlayGamesPlatform.InitializeInstance(config);
            }

            isInitialized = true;
        }
#pragma warning restore 0169

        public override void LogIn()
        {
            PlayGamesPlatform.Instance.localUser.Authenticate(HandleAuthenticationResult);
        }



        #region Private Methods

        private void HandleAuthenticationResult(bool loginSuccess)
        {
            if (loginSuccess)
            {
                // Nothing in this class clears the flag, so a later failed attempt leaves an
                // earlier success in place.
                isLoggedIn = true;
                NotifyLogInSuccess(PlayGamesPlatform.Instance.localUser.id);
            }
            else
            {
                NotifyLogInFail("Unable to login, please check you're using the proper keystore and/or the configuration of the services in the Google Play Console is correct.");
            }
        }

        #endregion
    }
}
