/*
 * Logs the player in locally without any external service: LogIn only sets a flag and reports
 * success with the current identifier. The identifier is read from PlayerPrefs under two keys
 * built from one base key, and falls back to the device's unique identifier when neither key holds
 * a value. Until both Initialize and LogIn have run, the identifier is an empty string.
 */
using System;

using UnityEngine;

namespace WelbeVo
{
    /// <summary>
    /// Identity adapter that identifies the player with an identifier stored in Unity PlayerPrefs or, if there is
    /// none, with the device identifier.
    /// </summary>
    public class StandaloneIdentityAdapter : IdentityAdapter
    {
        /// <summary>
        /// Base key only; GetStoredIdentifier appends a bool, which converts to "True" or "False",
        /// so two separate keys are read.
        /// </summary>
        private const string UserIdPrefsKey = "STANDALONE_LOGIN_USER_ID";


        //-----------------------------------------------------------------------------------------------------------------
        // Fields
        //-----------------------------------------------------------------------------------------------------------------

        private bool isLoggedIn;
        private bool isInitialized;

        //-----------------------------------------------------------------------------------------------------------------
        // Properties
        //-----------------------------------------------------------------------------------------------------------------

        public override bool IsLoggedIn
        {
            get { return isLoggedIn; }
        }

        public override bool IsUserIdentifierAvailable
        {
            get { return isInitialized && isLoggedIn; }
        }

        public override string UserIdentifier
        {
            get
            {
                // Read on every access, so a value written to PlayerPrefs after login is picked up
                // the next time.
                string storedIdentifier = GetStoredIdentifier();

                // The identifier is empty when the app is quit, has no login, is re-opened and the player
                // wants to cancel the login.

                return string.IsNullOrEmpty(storedIdentifier)
                    ? (IsUserIdentifierAvailable ? SystemInfo.deviceUniqueIdentifier : String.Empty)
                    : (IsUserIdentifierAvailable ? storedIdentifier : String.Empty);
            }
        }


        //-----------------------------------------------------------------------------------------------------------------
        // Unity Events
        //-----------------------------------------------------------------------------------------------------------------
        
        public override void Initialize()
        {
            isInitialized = true;
        }



        //-----------------------------------------------------------------------------------------------------------------
        // Methods
        //-----------------------------------------------------------------------------------------------------------------

        public override void LogIn()
        {
            isLoggedIn = true;
            // The flag is set first so that UserIdentifier is non-empty here; if Initialize has
            // not run, the success event still fires but carries String.Empty.
            NotifyLogInSuccess(UserIdentifier);
        }



        #region Private Methods

        private string GetStoredIdentifier()
        {
            // The key ending in True is preferred, and the False key is read only when the first
            // gives null or empty. For example, if True holds nothing and False holds an
            // identifier, that identifier is returned.
            string storedIdentifier = PlayerPrefs.GetString(UserIdPrefsKey + true, String.Empty);

            if (string.IsNullOrEmpty(storedIdentifier))
            {
                storedIdentifier = PlayerPrefs.GetString(UserIdPrefsKey + false, String.Empty);
            }

            return storedIdentifier;
        }

        #endregion
    }
}
