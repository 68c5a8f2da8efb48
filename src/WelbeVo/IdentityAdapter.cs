using System;
using UnityEngine;

namespace WelbeVo
{
    /// <summary>
    /// Base identity adapter that must be derived to implement the <see cref="IIdentityAdapter"/> interface. When deriving
    /// this class, the abstract members must be overriden, and the login result can be reported through the
    /// notification methods.
    /// </summary>
    public abstract class IdentityAdapter : MonoBehaviour, IIdentityAdapter
    {
        //-----------------------------------------------------------------------------------------------------------------
        // Events
        //-----------------------------------------------------------------------------------------------------------------

        public event Action<string> OnLogInSuccess;
        /// <summary>
        /// Both events carry a string: the user identifier on success and the error message on
        /// failure.
        /// </summary>
        public event Action<string> OnLogInFail;


        //-----------------------------------------------------------------------------------------------------------------
        // Properties
        //-----------------------------------------------------------------------------------------------------------------

        public abstract bool IsLoggedIn
        {
            get;
        }

        public abstract bool IsUserIdentifierAvailable
        {
            get;
        }

        public abstract string UserIdentifier
        {
            get;
        }


        //-----------------------------------------------------------------------------------------------------------------
        // Unity Events
        //-----------------------------------------------------------------------------------------------------------------

        public abstract void Initialize();
        public abstract void LogIn();


        //-----------------------------------------------------------------------------------------------------------------
        // Methods
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Notifies login success as an event and a console trace.
        /// </summary>
        protected void NotifyLogInSuccess(string identifier)
        {
            // Logged on every call, whether or not debug mode is enabled.
            Debug.LogFormat("{0}: Login success (id: {1})", GetType(), identifier);

            // Raised synchronously from inside the adapter's login handling. With no subscribers,
            // the result appears only in the log.
            if (OnLogInSuccess != null)
            {
                OnLogInSuccess(identifier);
            }
        }

        /// <summary>
        /// Notifies login fail as an event and a console trace.
        /// </summary>
        protected void NotifyLogInFail(string errorMessage)
        {
            // The format adds its own period after the message.
            Debug.LogFormat("{0}: Login fail. {1}.", GetType(), errorMessage);

            if (OnLogInFail != null)
            {
                OnLogInFail(errorMessage);
            }
        }
    }
}
