using UnityEngine;

namespace WelbeVo
{
    /// <summary>
    /// The singleton class for all PriledexUnit components. This is the main access point from all scripts to the rest
    /// of the components.
    /// </summary>
    public class PriledexUnit : MonoBehaviour
    {
        //-----------------------------------------------------------------------------------------------------------------
        // Serialized Fields
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Determines if debug traces are reported to console.
        /// </summary>
        [SerializeField]
        private bool enableDebugMode;


        //-----------------------------------------------------------------------------------------------------------------
        // Class Fields & Properties
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Flag set to true if the application is quitting.
        /// </summary>
        private static bool applicationIsQuitting;

        /// <summary>
        /// Singleton instance global access point.
        /// </summary>
        private static PriledexUnit instance;

        /// <summary>
        /// Singleton instance global access point.
        /// </summary>
        public static PriledexUnit Instance
        {
            get
            {
                // Once the live instance has been destroyed, this always returns null. The manager
                // accessors below call members on Instance directly, so they must not be used
                // after that point.
                if (applicationIsQuitting)
                {
                    Debug.LogWarning("El cierre de la aplicación ha eliminado PriledexSingleton. No se creará de nuevo, devolviendo null.");
                    return null;
                }

                if (instance == null)
                {
                    // Reached only when Instance is read before any Awake has set the field.
                    // FindObjectsOfType only sees active objects.
                    PriledexUnit[] instances = FindObjectsOfType<PriledexUnit>();
                    if (instances.Length > 0)
                    {
                        // There is already an instance of the singleton. Get it.
                        instance = instances[0];

                        // Make it persistent between scenes.
                        DontDestroyOnLoad(instances[0].gameObject);

                        // If there are any remaining instances, destroy them.
                        for (int i = instances.Length - 1; i > 0; i--)
                        {
                            // DestroyImmediate removes the duplicates within this call, not at the
                            // end of the frame. Index 0 is kept because the loop stops above it.
                            DestroyImmediate(instances[i].gameObject);
                        }
                    }
                }
                return instance;
            }
        }

        private static AchievementsManager achievements;

        /// <summary>
        /// High level representation of achievements system.
        /// </summary>
        public static AchievementsManager Achievements
        {
            get
            {
                if (achievements == null)
                {
                    // Cached after the first successful lookup. GetComponentInChildren also
                    // searches the root object, and a null result makes the lookup repeat on every
                    // access.
                    achievements = Instance.GetComponentInChildren<AchievementsManager>();
                }
                return achievements;
            }
        }

        private static AdsManager ads;

        /// <summary>
        /// High level representation of ads systems.
        /// </summary>
        public static AdsManager Ads
        {
            get
            {
                if (ads == null)
                {
                    // Same caching rule as Achievements: a null result is looked up again on the
                    // next access.
                    ads = Instance.GetComponentInChildren<AdsManager>();
                }
                return ads;
            }
        }

        private static IdentityManager identity;

        /// <summary>
        /// High level representation of identity systems.
        /// </summary>
        public static IdentityManager Identity
        {
            get
            {
                if (identity == null)
                {
                    identity = Instance.GetComponentInChildren<IdentityManager>();
                }
                return identity;
            }
        }

        private static LeaderboardsManager leaderboards;

        /// <summary>
        /// High level representation of leaderboard systems.
        /// </summary>
        public static LeaderboardsManager Leaderboards
        {
            get
            {
                if (leaderboards == null)
                {
                    leaderboards = Instance.GetComponentInChildren<LeaderboardsManager>();
                }
                return leaderboards;
            }
        }

        private static StorageManager storage;

        /// <summary>
        /// High level representation of storage system.
        /// </summary>
        public static StorageManager Storage
        {
            get
            {
                if (storage == null)
                {
                    storage = Instance.GetComponentInChildren<StorageManager>();
                }
                return storage;
            }
        }


        //-----------------------------------------------------------------------------------------------------------------
        // Unity Events
        //-----------------------------------------------------------------------------------------------------------------

        private void Awake()
        {
            // Whichever object wakes first becomes the singleton and survives scene loads.
            if (instance == null)
            {
                // If the singleton instance is null, this object must be set as the singleton instance.
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (instance != this)
            {
                // Something went wrong and there is an instance of PriledexSingleton.
                // Destroy is deferred to the end of the frame, so a duplicate returns at once to
                // skip the initializers and debug setup below.
                Destroy(gameObject);
                return;
            }

            // Only Initializer components on this GameObject run here, in component order.
            // Children are not searched.
            Initializer[] initializers = GetComponents<Initializer>();
            foreach (Initializer initializer in initializers)
            {
                initializer.Initialize();
            }

            // Debug mode is only ever switched on here, never off. The search includes this object
            // and all of its children.
            if (enableDebugMode)
            {
                MonoBehaviour[] behaviorsInChildren = GetComponentsInChildren<MonoBehaviour>();
                foreach (MonoBehaviour behavior in behaviorsInChildren)
                {
                    if (behavior is IDebuggable)
                    {
                        ((IDebuggable)behavior).SetDebugModeEnabled(true);
                    }
                }
            }
        }

        private void OnDestroy()
        {
            if (instance == this)
            {
                // Set on any destruction of the live instance, not only on quit. The static field
                // is never reset, so Instance returns null for the rest of the run.
                applicationIsQuitting = true;
            }
        }
    }
}
