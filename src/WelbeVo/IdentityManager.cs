using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WelbeVo
{
    /// <summary>
    /// Identity class that handles identity-related data.
    /// </summary>
    public class IdentityManager : MonoBehaviour
    {
        //-----------------------------------------------------------------------------------------------------------------
        // Events
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Event triggered when identity system has been successfully initialized.
        /// </summary>
        public event Action OnInitialize;


        //-----------------------------------------------------------------------------------------------------------------
        // Properties
        //-----------------------------------------------------------------------------------------------------------------

        private IdentityAdapter currentIdentityAdapter;
        /// <summary>
        /// Gets the current identity adapter.
        /// </summary>
        public IdentityAdapter Current
        {
            // Null until SetCurrentAdapter is called; Initialize never picks one.
            get { return currentIdentityAdapter; }
        }

        private bool isInitialized;
        /// <summary>
        /// Flag that indicates if identity system has been initialized or not.
        /// </summary>
        public bool IsInitialized
        {
            get { return isInitialized; }
        }

        /// <summary>
        /// Holds the IdentityAdapter components on this GameObject, in component order, once
        /// Initialize has run.
        /// </summary>
        private readonly List<IdentityAdapter> identityAdapters = new List<IdentityAdapter>();

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentityManager"/> class.
        /// </summary>
        public IdentityManager()
        {
        }

        /// <summary>
        /// Initializes the system.
        /// </summary>
        public void Initialize()
        {
            FindAllAdapters();
            // Returns before the adapters are initialized. Wait for OnInitialize before logging in
            // through an adapter.
            StartCoroutine(StartInitialization());
        }

        /// <summary>
        /// Gets an adapter by its type.
        /// </summary>
        public T GetAdapter<T>() where T : IdentityAdapter
        {
            T identityAdapter = FindIdentityAdapterOfType<T>();
            if (identityAdapter != null)
            {
                return identityAdapter;
            }

            // Throws instead of returning null when no adapter of type T is attached.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Sets the current identity adapter to the one whose type is specified.
        /// </summary>
        public void SetCurrentAdapter<T>() where T : IdentityAdapter
        {
            // Before Initialize the adapter list is still empty, so this throws even when the
            // component is attached.
            T identityAdapter = FindIdentityAdapterOfType<T>();

            if (identityAdapter != null)
            {
                currentIdentityAdapter = identityAdapter;
            }
            else
            {
                throw new InvalidOperationException(string.Format("Adapter of type {0} was not found.", typeof(T)));
            }
        }

        /// <summary>
        /// Finds all adapters attached to the component.
        /// </summary>
        private void FindAllAdapters()
        {
            GetComponents(identityAdapters);
        }

        /// <summary>
        /// Finds a specific adapter using the type as a search parameter.
        /// </summary>
        private T FindIdentityAdapterOfType<T>() where T : IdentityAdapter
        {
            // Returns the first match in component order. A subclass of T also matches.
            for (int i = 0; i < identityAdapters.Count; i++)
            {
                if (identityAdapters[i] is T)
                {
                    return (T)identityAdapters[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Starts initialization frame by frame to avoid frame rate drops.
        /// </summary>
        private IEnumerator StartInitialization()
        {
            // Spreads one adapter per frame. With no adapters, OnInitialize fires synchronously
            // inside Initialize.
            for (int i = 0; i < identityAdapters.Count; i++)
            {
                // Initialization is spread between frames to prevent frame rate drops
                yield return null;

                // Initialize the components
                identityAdapters[i].Initialize();
            }

            isInitialized = true;
            if (OnInitialize != null)
            {
                OnInitialize();
            }
        }
    }
}
