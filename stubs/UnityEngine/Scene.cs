// Stand-in for Unity's scene management: scenes kept by name; a loaded scene holds only what code puts in it (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        public readonly string name;
        public SceneData(string name) => this.name = name;
    }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly SceneData d;
        internal Scene(SceneData d) => this.d = d;
        public string name => d?.name;
        public bool IsValid() => d is not null;
        public GameObject[] GetRootGameObjects() { var sd = d; return UnityHost.objects.Where(g => g.sceneData == sd && g.transform.parent is null && Object.Alive(g)).ToArray(); }
        public bool Equals(Scene o) => d == o.d;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => d?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        static SceneData active, ddol;
        internal static SceneData ActiveData { get { if (active is null) ResetScenes(); return active; } }
        internal static SceneData DontDestroyScene => ddol ??= new SceneData("DontDestroyOnLoad");

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void ResetScenes()
        {
            scenes.Clear(); pending.Clear(); ddol = null;
            active = new SceneData("Main"); scenes.Add(active);
        }
        internal static void Move(GameObject root, SceneData s) => Life.Register(root, s);
        internal static void RunPending()
        {
            foreach (var op in pending.ToArray()) if (op.allowSceneActivation) { pending.Remove(op); op.Complete(); }
        }

        public static Scene GetActiveScene() => new Scene(ActiveData);
        public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.name == name || s.name == System.IO.Path.GetFileNameWithoutExtension(name)));
        public static void MoveGameObjectToScene(GameObject go, Scene scene) { if (go.transform.parent is null) Move(go, scene.d); }

        static void Load(string name, LoadSceneMode mode)
        {
            var d = new SceneData(name);
            var olds = scenes.ToArray(); scenes.Add(d);
            if (mode == LoadSceneMode.Single)
            {
                active = d;
                foreach (var s in olds) Unload(s);
            }
            sceneLoaded?.Invoke(new Scene(d), mode);
        }
        static void Unload(SceneData s)
        {
            if (!scenes.Remove(s)) return;
            foreach (var g in new Scene(s).GetRootGameObjects()) Life.DestroyNow(g);
            if (active == s) { active = scenes.FirstOrDefault(); if (active is null) scenes.Add(active = new SceneData("Untitled")); }
        }
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Load(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation { run = () => Load(sceneName, mode) };
            pending.Add(op); return op;
        }
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var op = new AsyncOperation { run = () => { if (scene.d is not null) Unload(scene.d); } };
            pending.Add(op); return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) => GetSceneByName(sceneName).IsValid() ? UnloadSceneAsync(GetSceneByName(sceneName)) : null;
    }
}
