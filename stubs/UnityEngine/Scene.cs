// Stand-in for Unity's scene management: scenes kept by name; a loaded scene holds only what code puts in it (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public enum UnloadSceneOptions { None, UnloadAllEmbeddedSceneObjects }

    internal sealed class SceneData
    {
        static int nextHandle;
        public readonly string name; public readonly int handle = ++nextHandle, buildIndex; public bool loaded = true;
        public SceneData(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly SceneData d;
        internal Scene(SceneData d) => this.d = d;
        public string name => d?.name;
        public string path => d is null ? null : "Assets/Scenes/" + d.name + ".unity";
        public int buildIndex => d?.buildIndex ?? -1;
        public int handle => d?.handle ?? 0;
        public bool isLoaded => d is not null && d.loaded;
        public bool IsValid() => d is not null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects() { var sd = d; return UnityHost.objects.Where(g => g.sceneData == sd && g.transform.parent is null && Object.Alive(g)).ToArray(); }
        public void GetRootGameObjects(List<GameObject> roots) { roots.Clear(); roots.AddRange(GetRootGameObjects()); }
        public static bool operator ==(Scene a, Scene b) => a.d == b.d;
        public static bool operator !=(Scene a, Scene b) => a.d != b.d;
        public bool Equals(Scene o) => d == o.d;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        static readonly List<string> buildList = new List<string>();
        static SceneData active, ddol;
        internal static SceneData ActiveData { get { if (active is null) ResetScenes(); return active; } }
        internal static SceneData DontDestroyScene => ddol ??= new SceneData("DontDestroyOnLoad", -1);

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static void ResetScenes()
        {
            scenes.Clear(); pending.Clear(); ddol = null;
            active = new SceneData("Main", 0); scenes.Add(active);
        }
        internal static void Move(GameObject root, SceneData s) => Life.Register(root, s);
        internal static void RunPending()
        {
            foreach (var op in pending.ToArray()) if (op.allowSceneActivation) { pending.Remove(op); op.Complete(); }
        }

        public static int sceneCount => scenes.Count;
        public static int sceneCountInBuildSettings => buildList.Count;
        public static Scene GetActiveScene() => new Scene(ActiveData);
        public static bool SetActiveScene(Scene scene)
        {
            if (scene.d is null || !scenes.Contains(scene.d)) return false;
            var old = new Scene(ActiveData); active = scene.d; activeSceneChanged?.Invoke(old, scene); return true;
        }
        public static Scene GetSceneAt(int index) => new Scene(scenes[index]);
        public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.name == name || s.name == System.IO.Path.GetFileNameWithoutExtension(name)));
        public static Scene GetSceneByBuildIndex(int index) => new Scene(scenes.FirstOrDefault(s => s.buildIndex == index));
        public static void MoveGameObjectToScene(GameObject go, Scene scene) { if (go.transform.parent is null) Move(go, scene.d); }

        static int IndexOf(string name) { var i = buildList.IndexOf(name); if (i < 0) { buildList.Add(name); i = buildList.Count - 1; } return i + 1; }
        static string NameOf(int index) => index >= 1 && index <= buildList.Count ? buildList[index - 1] : "Scene" + index;

        static void Load(string name, LoadSceneMode mode)
        {
            var d = new SceneData(name, IndexOf(name));
            var olds = scenes.ToArray(); scenes.Add(d);
            if (mode == LoadSceneMode.Single)
            {
                var old = new Scene(active); active = d;
                foreach (var s in olds) Unload(s);
                Time.LevelLoaded(); activeSceneChanged?.Invoke(old, new Scene(d));
            }
            sceneLoaded?.Invoke(new Scene(d), mode);
        }
        static void Unload(SceneData s)
        {
            if (!scenes.Remove(s)) return;
            foreach (var g in new Scene(s).GetRootGameObjects()) Life.DestroyNow(g);
            s.loaded = false;
            if (active == s) { active = scenes.FirstOrDefault(); if (active is null) scenes.Add(active = new SceneData("Untitled", -1)); }
            sceneUnloaded?.Invoke(new Scene(s));
        }
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Load(sceneName, mode);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Load(NameOf(sceneBuildIndex), mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation { run = () => Load(sceneName, mode) };
            pending.Add(op); return op;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(NameOf(sceneBuildIndex), mode);
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var op = new AsyncOperation { run = () => { if (scene.d is not null) Unload(scene.d); } };
            pending.Add(op); return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) => GetSceneByName(sceneName).IsValid() ? UnloadSceneAsync(GetSceneByName(sceneName)) : null;
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));
        [Obsolete] public static bool UnloadScene(string sceneName) { var s = GetSceneByName(sceneName); if (!s.IsValid()) return false; Unload(s.d); return true; }
    }
}
