using System;

namespace WelbeVo
{
    /// <summary>
    /// A login system that identifies the player.
    /// </summary>
    public interface IIdentityAdapter
    {
        event Action<string> OnLogInSuccess;
        event Action<string> OnLogInFail;

        bool IsLoggedIn { get; }
        bool IsUserIdentifierAvailable { get; }
        string UserIdentifier { get; }

        void Initialize();
        void LogIn();
    }
}
