using UnityEngine;

namespace WelbeVo
{
    /// <summary>
    /// Starts the PriledexUnit systems. PriledexUnit runs it from its Awake; the managers are found on its object or
    /// its children, each with its adapters on the same object.
    /// </summary>
    public class Initializer : MonoBehaviour
    {
        public void Initialize()
        {
            GetComponentInChildren<AdsManager>().Initialize();

            // Initialize fills the adapter lists, so the current adapters can only be set after it.
            AchievementsManager achievements = GetComponentInChildren<AchievementsManager>();
            achievements.Initialize();
            achievements.SetCurrentAdapter<GooglePlayAchievementsAdapter>();

            LeaderboardsManager leaderboards = GetComponentInChildren<LeaderboardsManager>();
            leaderboards.Initialize();
            leaderboards.SetCurrentAdapter<GooglePlayLeaderboardsAdapter>();

            IdentityManager identity = GetComponentInChildren<IdentityManager>();
            identity.Initialize();
            identity.SetCurrentAdapter<GooglePlayIdentityAdapter>();
        }
    }
}
