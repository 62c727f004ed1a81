// Stand-in for Unity's Application, PlayerPrefs, Resources, Input and Screen (not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage { English = 10, French = 14, German = 15, Japanese = 22, Korean = 23 }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string c, string s, LogType t) => logMessageReceived?.Invoke(c, s, t);
        public static string persistentDataPath { get { Directory.CreateDirectory(UnityHost.PersistentDataPath); return UnityHost.PersistentDataPath; } }
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string temporaryCachePath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-stand-in", "cache")).FullName;
        public static string version { get; set; } = "1.0";
        public static string unityVersion => "2019.4.0f1";
        public static string identifier { get; set; } = "com.example.game";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
        // Offline unless a test connects it; a reset goes offline again.
        public static NetworkReachability internetReachability { get; set; }
        static Application() => UnityHost.OnReset += () => internetReachability = NetworkReachability.NotReachable;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() => UnityHost.QuitRequested = true;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> data;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string[]> D
        {
            get
            {
                if (data is null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    data = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(loadedFrom)) : new Dictionary<string, string[]>();
                }
                return data;
            }
        }
        internal static void Reload() => data = null;
        static void Set(string key, string type, string value) { D[key] = new[] { type, value }; Save(); }
        static string Get(string key, string type) => D.TryGetValue(key, out var v) && v[0] == type ? v[1] : null;
        public static void SetInt(string key, int value) => Set(key, "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s", value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i") is string s ? int.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, "f") is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "s") ?? defaultValue;
        public static bool HasKey(string key) => D.ContainsKey(key);
        public static void DeleteKey(string key) { if (D.Remove(key)) Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(D));
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        static readonly string[] textExt = { "", ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (UnityHost.resources.TryGetValue(path, out var a) && type.IsInstanceOfType(a)) return a;
            if (loaded.TryGetValue((path, type), out var o) && Object.Alive(o)) return o;
            var name = Path.GetFileName(path);
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var file = textExt.Select(e => Path.Combine(UnityHost.ResourcesPath, path + e)).FirstOrDefault(File.Exists);
                if (file != null) o = new TextAsset(File.ReadAllBytes(file)) { name = name };
                else if (type == typeof(TextAsset)) return null;
            }
            if (o is null)
            {
                if (type == typeof(GameObject)) o = new GameObject(name, true, false);
                else if (type == typeof(Object)) o = new GameObject(name, true, false);
                else if (typeof(Component).IsAssignableFrom(type)) o = new GameObject(name, true, false).AddComponent(type);
                else if (type.IsAbstract) return null;
                else { o = (Object)Cloner.New(type); o.name = name; }
            }
            return loaded[(path, type)] = o;
        }
        internal static void Clear() => loaded.Clear();
    }

    public enum KeyCode { None = 0, Escape = 27, Home = 278 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => UnityHost.down.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }
}
