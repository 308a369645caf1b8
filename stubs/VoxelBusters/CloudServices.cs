// Stand-in for VoxelBusters CloudServices (key-value cloud store): the values live in CloudStorage.json under
// Application.persistentDataPath; initialise and synchronise always succeed; nothing else writes the store, so it
// never changes externally.
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eCloudDataStoreValueChangeReason
    {
        SERVER,
        QUOTA_VIOLATION,
        SERVER_CHANGE,
        INITIAL_SYNC_CHANGE,
        ACCOUNT_CHANGE,
        QUOTA_VIOLATION_CHANGE,
    }

    public class CloudServices
    {
        public delegate void InitialiseCompletion(bool _success);
        public delegate void SynchroniseCompletion(bool _success);
        public delegate void KeyValueStoreValueChanged(eCloudDataStoreValueChangeReason _reason, string[] _changedKeys);

        public static event InitialiseCompletion KeyValueStoreDidInitialiseEvent;
        public static event SynchroniseCompletion KeyValueStoreDidSynchroniseEvent;
        public static event KeyValueStoreValueChanged KeyValueStoreDidChangeExternallyEvent;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "CloudStorage.json"); }
        }

        public void Initialise()
        {
            // The event fires before Initialise returns, unlike the plugin on a device, which
            // reports through a native callback later; a handler attached after this call never
            // hears it.
            KeyValueStoreDidInitialiseEvent?.Invoke(true);
        }

        public void Synchronise()
        {
            KeyValueStoreDidSynchroniseEvent?.Invoke(true);
        }

        public string GetString(string _key)
        {
            object value;
            return Load().TryGetValue(_key, out value) ? value as string : null;
        }

        public void SetString(string _key, string _value)
        {
            Dictionary<string, object> store = Load();
            store[_key] = _value;
            Save(store);
        }

        public void RemoveKey(string _key)
        {
            Dictionary<string, object> store = Load();
            if (store.Remove(_key))
            {
                Save(store);
            }
        }

        private static Dictionary<string, object> Load()
        {
            Dictionary<string, object> store = null;
            if (File.Exists(FilePath))
            {
                store = Json.Deserialize(File.ReadAllText(FilePath)) as Dictionary<string, object>;
            }
            return store ?? new Dictionary<string, object>();
        }

        private static void Save(Dictionary<string, object> store)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, Json.Serialize(store));
        }
    }
}
