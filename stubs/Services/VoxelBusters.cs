// Stand-in for VoxelBusters Native Plugins' cloud key-value store and game-service sign-in: a local store kept in a file and a local player; not the vendor's code.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eCloudDataStoreValueChangeReason { SERVER, INITIAL_SYNC, QUOTA_VIOLATION, STORE_ACCOUNT_CHANGED }

    public class NPBinding : MonoBehaviour
    {
        static CloudServices cloud;
        static GameServices game;
        public static CloudServices CloudServices => cloud ??= new CloudServices();
        public static GameServices GameServices => game ??= new GameServices();
        static NPBinding() => UnityHost.OnReset += () => { cloud = null; game = null; };
    }

    // Values live in memory and are written to <persistentDataPath>/cloud_store.json on Synchronise (the stand-in's "cloud").
    public class CloudServices
    {
        public delegate void KeyValueStoreDidInitialise(bool success);
        public delegate void KeyValueStoreDidSynchronise(bool success);
        public delegate void KeyValueStoreDidChangeExternally(eCloudDataStoreValueChangeReason reason, string[] changedKeys);
        public static event KeyValueStoreDidInitialise KeyValueStoreDidInitialiseEvent;
        public static event KeyValueStoreDidSynchronise KeyValueStoreDidSynchroniseEvent;
        public static event KeyValueStoreDidChangeExternally KeyValueStoreDidChangeExternallyEvent;

        Dictionary<string, string> store;
        bool initialised;
        Dictionary<string, string> values => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "cloud_store.json");

        public bool IsInitialised() => initialised;

        public void Initialise()
        {
            initialised = values != null;
            KeyValueStoreDidInitialiseEvent?.Invoke(true);
        }

        public bool Synchronise()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            KeyValueStoreDidSynchroniseEvent?.Invoke(true);
            return true;
        }

        public string GetString(string key) => values.TryGetValue(key, out var v) ? v : null;
        public void SetString(string key, string value) => values[key] = value;
        public long GetLong(string key) => long.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : 0;
        public void SetLong(string key, long value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
        public double GetDouble(string key) => double.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;
        public void SetDouble(string key, double value) => values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public void RemoveKey(string key) => values.Remove(key);
    }

    public class GameServices
    {
        public LocalUser LocalUser { get; } = new LocalUser();
    }

    // The player of this machine, signed in locally at once (no platform account exists here).
    public class LocalUser
    {
        public bool IsAuthenticated { get; } = true;
    }
}
