// Stand-in for VoxelBusters Native Plugins' cloud key-value store: not the real library.
using System;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
    public enum eCloudDataStoreValueChangeReason
    {
        SERVER,
        INITIAL_SYNC,
        QUOTA_VIOLATION,
        STORE_ACCOUNT
    }

    /// <summary>
    /// Key-values kept in memory. Initialise answers through the initialise event (failing while
    /// FailInitialise is set), Synchronise through the sync event; ChangeOnServer plays a change
    /// made on another device.
    /// </summary>
    public class CloudServices
    {
        public static event Action<bool> KeyValueStoreDidInitialiseEvent;
        public static event Action<bool> KeyValueStoreDidSynchroniseEvent;
        public static event Action<eCloudDataStoreValueChangeReason, string[]> KeyValueStoreDidChangeExternallyEvent;

        public bool FailInitialise { get; set; }
        public bool IsInitialised { get; private set; }

        Dictionary<string, string> store = new Dictionary<string, string>();

        static CloudServices()
        {
            // Cleared here too, so re-running the type initializer drops every handler.
            KeyValueStoreDidInitialiseEvent = null;
            KeyValueStoreDidSynchroniseEvent = null;
            KeyValueStoreDidChangeExternallyEvent = null;
        }

        public void Initialise()
        {
            IsInitialised = !FailInitialise;
            if (KeyValueStoreDidInitialiseEvent != null)
                KeyValueStoreDidInitialiseEvent(IsInitialised);
        }

        public void Synchronise()
        {
            if (KeyValueStoreDidSynchroniseEvent != null)
                KeyValueStoreDidSynchroniseEvent(IsInitialised);
        }

        public void SetString(string key, string value)
        {
            store[key] = value;
        }

        public string GetString(string key)
        {
            string value;
            return store.TryGetValue(key, out value) ? value : null;
        }

        public void RemoveKey(string key)
        {
            store.Remove(key);
        }

        /// <summary>Host hook: another device stored a value; the store reports the change.</summary>
        public void ChangeOnServer(string key, string value)
        {
            store[key] = value;
            if (KeyValueStoreDidChangeExternallyEvent != null)
                KeyValueStoreDidChangeExternallyEvent(eCloudDataStoreValueChangeReason.SERVER, new[] { key });
        }
    }
}
