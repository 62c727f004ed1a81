// Stand-in for the Unity player loop: object lifecycle, messages, frame loop, Time and Debug (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Drives the engine stand-in (not Unity API): the start and the tests run frames through it.
    public static class UnityHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Life.Invocation> invokes = new List<Life.Invocation>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static bool quitSent;

        public static float DeltaTime { get; set; } = 1f / 30f;
        public static event Action OnUpdate;
        public static event Action OnReset;
        public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-stand-in", "persistent");
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static bool IsDebugBuild { get; set; }
        public static bool QuitRequested { get; internal set; }

        public static void PressKey(KeyCode key) => pressed.Add(key);
        // Makes an inactive-in-scene template (a prefab asset) that Instantiate copies.
        public static GameObject NewPrefab(string name, params Type[] components)
        {
            var g = new GameObject(name, true, components.Contains(typeof(RectTransform)));
            foreach (var t in components) g.AddComponent(t);
            return g;
        }
        // Makes an asset that Resources.Load(path) returns.
        public static void AddResource(string path, Object asset) => resources[path] = asset;
        public static void SetPaused(bool paused) { foreach (var b in behaviours.ToArray()) if (Object.Alive(b)) Life.Send(b, "OnApplicationPause", paused, true); }

        public static void Frame()
        {
            Time.Advance();
            down.Clear(); down.UnionWith(pressed); pressed.Clear();
            SceneManager.RunPending();
            Life.RunStarts();
            foreach (var b in behaviours.ToArray()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Life.Send(b, "Update");
            if (OnUpdate != null) foreach (Action h in OnUpdate.GetInvocationList()) try { h(); } catch (Exception e) { Debug.LogException(e); }
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.at) continue;
                invokes.Remove(i);
                if (Object.Alive(i.owner)) Life.Send(i.owner, i.method);
            }
            Life.StepCoroutines(false);
            Life.RunStarts();
            foreach (var b in behaviours.ToArray()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Life.Send(b, "LateUpdate");
            Collider2D.StepTriggers();
            Life.StepCoroutines(true);
            foreach (var d in destroys.ToArray()) if (d.at <= Time.time) { destroys.Remove(d); if (Object.Alive(d.obj)) Life.DestroyNow(d.obj); }
            if (QuitRequested && !quitSent) { quitSent = true; foreach (var b in behaviours.ToArray()) if (Object.Alive(b)) Life.Send(b, "OnApplicationQuit"); }
        }
        public static void RunFrames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }
        public static void RunSeconds(float s) { var end = Time.unscaledTime + s - DeltaTime * 0.001f; while (Time.unscaledTime < end && !QuitRequested) Frame(); }
        public static bool RunUntil(Func<bool> cond, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames && !QuitRequested; i++) { if (cond()) return true; Frame(); }
            return cond();
        }

        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (Object.Alive(g) && g.transform.parent is null) Life.DestroyNow(g);
            foreach (var so in ScriptableObject.live.ToArray()) Life.DestroyNow(so);
            objects.Clear(); behaviours.Clear(); pendingStart.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
            pressed.Clear(); down.Clear(); resources.Clear(); ScriptableObject.live.Clear(); Resources.Clear(); Collider2D.touching.Clear();
            QuitRequested = quitSent = false; Time.ResetClock();
            SceneManager.ResetScenes(); PlayerPrefs.Reload(); Debug.ResetLogger();
            OnReset?.Invoke();
        }
    }

    static class Life
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at; }
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m is null; t = t.BaseType)
                m = t.GetMethods(All).Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return cache[(type, name)] = m;
        }

        internal static bool Send(Object target, string name, object arg = null, bool withArg = false)
        {
            var m = Find(target.GetType(), name);
            if (m is null) return false;
            var ps = m.GetParameters();
            if (ps.Length == 1 && !withArg) return false;
            try
            {
                var r = m.Invoke(target, ps.Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
            catch (ArgumentException e) { Debug.LogException(e, target); }
            return true;
        }

        internal static Component Create(Type type, GameObject go)
        {
            var c = (Component)Cloner.New(type);
            c.go = go; go.comps.Add(c);
            if (c is MonoBehaviour mb && !go.isAsset) UnityHost.behaviours.Add(mb);
            return c;
        }
        internal static void Attached(Component c) { if (c.go.activeInHierarchy) Activate(c); }

        internal static RectTransform MakeRect(GameObject go)
        {
            if (go.transform is RectTransform r) return r;
            var old = go.transform; var n = new RectTransform { go = go };
            n.CopyLocal(old);
            var p = old.parentT; int i = p?.kids.IndexOf(old) ?? -1;
            if (p is not null) { p.kids[i] = n; n.parentT = p; }
            foreach (var k in old.kids) { k.parentT = n; n.kids.Add(k); }
            old.kids.Clear(); old.destroyed = true; go.comps[0] = n;
            return n;
        }

        static void Activate(Component c)
        {
            if (c.destroyed || !c.go.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !b.destroyed && b.go.activeInHierarchy) { Send(b, "OnEnable"); QueueStart(b); }
        }
        internal static void QueueStart(Behaviour b) { if (b is MonoBehaviour m && !m.started && !UnityHost.pendingStart.Contains(m)) UnityHost.pendingStart.Add(m); }

        internal static void RunStarts()
        {
            for (int guard = 0; UnityHost.pendingStart.Count > 0 && guard < 100; guard++)
                foreach (var m in UnityHost.pendingStart.ToArray())
                {
                    UnityHost.pendingStart.Remove(m);
                    if (m.started || m.destroyed || !m.isActiveAndEnabled) continue;
                    m.started = true; Send(m, "Start");
                }
        }

        static IEnumerable<GameObject> ActiveWalk(GameObject g)
        {
            yield return g;
            foreach (var k in g.transform.kids.ToArray()) if (k.go.selfActive) foreach (var x in ActiveWalk(k.go)) yield return x;
        }
        internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
        {
            foreach (var g in ActiveWalk(go).ToArray())
                foreach (var c in g.comps.ToArray())
                {
                    if (nowActive) { Activate(c); continue; }
                    if (c is Behaviour b && b.enabled && b.awoken && !b.destroyed) Send(b, "OnDisable");
                    if (c is MonoBehaviour mb) StopAll(mb);
                }
        }
        static void StopAll(MonoBehaviour mb) { foreach (var co in UnityHost.coroutines.ToArray()) if (co.owner == mb) co.Stop(); }

        internal static void Register(GameObject root, SceneData scene)
        {
            foreach (var t in root.GetComponentsInChildren<Transform>(true).Concat(root.isAsset ? new[] { root.transform } : Array.Empty<Transform>()).Distinct())
            {
                var g = t.go; g.sceneData = scene;
                if (!g.isAsset) continue;
                g.isAsset = false; UnityHost.objects.Add(g);
                foreach (var c in g.comps) if (c is MonoBehaviour mb) UnityHost.behaviours.Add(mb);
            }
        }

        internal static void StepCoroutines(bool endOfFrame)
        {
            foreach (var c in UnityHost.coroutines.ToArray())
            {
                if (c.done) continue;
                if (!Object.Alive(c.owner)) { c.Stop(); continue; }
                if (c.Ready(endOfFrame)) c.Step();
            }
        }

        internal static void ScheduleDestroy(Object o, float t) => UnityHost.destroys.Add((o, Time.time + t));

        internal static void DestroyNow(Object o)
        {
            switch (o)
            {
                case GameObject g:
                    if (g.activeInHierarchy) HierarchyActiveChanged(g, false);
                    foreach (var x in g.GetComponentsInChildren<Transform>(true).Select(t => t.go).Reverse().ToArray()) Kill(x);
                    break;
                case Transform _: Debug.LogError("Destroying the transform component is not allowed."); break;
                case Component c:
                    if (c is Behaviour b && b.enabled && b.awoken && c.go.activeInHierarchy) Send(b, "OnDisable");
                    KillComponent(c); c.go.comps.Remove(c);
                    break;
                default:
                    if (o is ScriptableObject so) { Send(so, "OnDisable"); Send(so, "OnDestroy"); ScriptableObject.live.Remove(so); }
                    o.destroyed = true; break;
            }
        }
        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var c in g.comps.ToArray()) KillComponent(c);
            g.destroyed = true;
            g.transform.SetParentRaw(null);
            UnityHost.objects.Remove(g);
        }
        static void KillComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            if (c is MonoBehaviour mb) { StopAll(mb); UnityHost.behaviours.Remove(mb); UnityHost.invokes.RemoveAll(i => i.owner == mb); }
        }
    }

    public static class Time
    {
        static float t, ut, dt = 1f / 30f, scale = 1f;
        static int frame;
        internal static void Advance() { frame++; dt = UnityHost.DeltaTime * scale; ut += UnityHost.DeltaTime; t += dt; }
        internal static void ResetClock() { t = ut = 0; frame = 0; scale = 1; dt = UnityHost.DeltaTime; }
        public static float deltaTime => dt;
        public static float time => t;
        public static float unscaledTime => ut;
        public static float realtimeSinceStartup => ut;
        public static int frameCount => frame;
        public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public interface ILogger
    {
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        void Log(object message);
    }
    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;
        public void Log(object message) => Debug.Write(LogType.Log, message);
    }

    public static class Debug
    {
        static readonly Logger log = new Logger();
        internal static void ResetLogger() { log.logEnabled = true; log.filterLogType = LogType.Log; }
        public static ILogger logger => log;
        public static bool isDebugBuild => UnityHost.IsDebugBuild;
        internal static void Write(LogType type, object message, string trace = "")
        {
            var text = message is null ? "Null" : message.ToString();
            if (!log.logEnabled || type > log.filterLogType && !(type == LogType.Exception && log.filterLogType >= LogType.Error)) return;
            Application.RaiseLog(text, trace, type);
            Console.WriteLine(type switch { LogType.Log => text, LogType.Warning => "Warning: " + text, LogType.Exception => "Exception: " + text + "\n" + trace, _ => type + ": " + text });
        }
        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        public static void LogException(Exception exception, Object context) => LogException(exception);
    }
}
