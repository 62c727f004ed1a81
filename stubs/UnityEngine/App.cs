// Stand-in for Unity's Application, PlayerPrefs, Resources, Input and Screen (not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string c, string s, LogType t) => logMessageReceived?.Invoke(c, s, t);
        public static string persistentDataPath { get { Directory.CreateDirectory(UnityHost.PersistentDataPath); return UnityHost.PersistentDataPath; } }
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string temporaryCachePath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-stand-in", "cache")).FullName;
        public static string version { get; set; } = "1.0";
        public static string unityVersion => "2019.4.0f1";
        public static string identifier { get; set; } = "com.example.game";
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "Company";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
        // Offline unless a test connects it; a reset goes offline again.
        public static NetworkReachability internetReachability { get; set; }
        static Application() => UnityHost.OnReset += () => internetReachability = NetworkReachability.NotReachable;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() => UnityHost.QuitRequested = true;
        public static void Quit(int exitCode) => Quit();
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
        public static void DeleteAll() { D.Clear(); Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(D));
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        static readonly string[] textExt = { "", ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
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
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(UnityHost.ResourcesPath, path);
            if (!Directory.Exists(dir)) return Array.Empty<T>();
            return Directory.GetFiles(dir).Select(f => Path.Combine(path, Path.GetFileNameWithoutExtension(f))).Distinct().Select(Load<T>).Where(x => x is not null).ToArray();
        }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
        public static void UnloadAsset(Object assetToUnload) { }
        internal static void Clear() => loaded.Clear();
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, End, F1 = 282, Menu = 319, Mouse0 = 323, Mouse1, Mouse2 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => UnityHost.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetKey(KeyCode key) => UnityHost.down.Contains(key);
        public static bool GetMouseButtonDown(int button) => UnityHost.down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButton(int button) => UnityHost.down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => false;
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => 0;
        public static bool anyKeyDown => UnityHost.down.Count > 0;
        public static bool multiTouchEnabled { get; set; } = true;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi => 326;
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }
    }
    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
}
