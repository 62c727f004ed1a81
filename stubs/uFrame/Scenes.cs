// Stand-in for uFrame scene management: scene roots, settings, loaders, load/unload commands over the engine's SceneManager (not uFrame's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityScene = UnityEngine.SceneManagement.Scene;

namespace uFrame.Kernel
{
    public interface ISceneSettings { }

    public interface IScene
    {
        string Name { get; set; }
        ISceneSettings _SettingsObject { get; set; }
    }

    // The root object of a scene; once the kernel is loaded it reports itself and the scene service publishes Loading, then Loaded.
    public class Scene : uFrameComponent, IScene
    {
        public virtual string Name { get; set; }
        public ISceneSettings _SettingsObject { get; set; }
        internal override void OnKernelReady()
        {
            base.OnKernelReady();
            Publish(new SceneAwakeEvent { Scene = this });
        }
    }

    public class SceneAwakeEvent { public Scene Scene { get; set; } }

    public interface ISceneLoader
    {
        Type SceneType { get; }
        IEnumerator Load(object scene, Action<float, string> progress);
        IEnumerator Unload(object scene, Action<float, string> progress);
    }

    // Put on the kernel object (or a child) to run code while a scene of type T loads or unloads.
    public abstract class SceneLoader<T> : MonoBehaviour, ISceneLoader where T : class, IScene
    {
        public virtual Type SceneType => typeof(T);
        protected virtual IEnumerator LoadScene(T scene, Action<float, string> progressDelegate) { yield break; }
        protected virtual IEnumerator UnloadScene(T scene, Action<float, string> progressDelegate) { yield break; }
        IEnumerator ISceneLoader.Load(object scene, Action<float, string> progress) => LoadScene((T)scene, progress);
        IEnumerator ISceneLoader.Unload(object scene, Action<float, string> progress) => UnloadScene((T)scene, progress);
    }

    public enum SceneState { Loading, Update, Loaded, Unloading, Unloaded, Instantiating, Instantiated, Destructing, Destructed }

    public class SceneLoaderEvent
    {
        public SceneState State { get; set; }
        public IScene SceneRoot { get; set; }
        public string Name { get; set; }
        public float Progress { get; set; }
    }

    public class LoadSceneCommand
    {
        public string SceneName { get; set; }
        public ISceneSettings Settings { get; set; }
    }

    public class UnloadSceneCommand { public string SceneName { get; set; } }

    // Added to the kernel object at boot. LoadSceneCommand loads the engine scene additively (Instantiating with progress,
    // Instantiated); UnloadSceneCommand runs Unloading, Unloaded, Destructing, unloads the engine scene, Destructed.
    public class SceneManagementService : SystemServiceMonoBehavior
    {
        // Scene assets are not part of the program: this says what a loaded scene holds (its root object, or null).
        // A scene left without a Scene component gets a root of the Scene type named like it (or <prefix before '_'>Scene).
        public static Func<string, GameObject> SceneContent { get; set; }

        readonly Dictionary<string, ISceneSettings> settings = new Dictionary<string, ISceneSettings>();
        readonly List<Scene> loaded = new List<Scene>();

        public override void Setup()
        {
            base.Setup();
            OnEvent<LoadSceneCommand>().Subscribe(c => StartCoroutine(Load(c))).DisposeWith(this);
            OnEvent<UnloadSceneCommand>().Subscribe(c => StartCoroutine(Unload(c.SceneName))).DisposeWith(this);
            OnEvent<SceneAwakeEvent>().Subscribe(e => StartCoroutine(Awoken(e.Scene))).DisposeWith(this);
            SceneManager.sceneLoaded += Populate;
        }

        protected override void OnDestroy()
        {
            SceneManager.sceneLoaded -= Populate;
            base.OnDestroy();
        }

        void Populate(UnityScene scene, LoadSceneMode mode)
        {
            var root = SceneContent?.Invoke(scene.name);
            if (root != null && root.transform.parent == null) SceneManager.MoveGameObjectToScene(root, scene);
            if (scene.GetRootGameObjects().Any(g => g.GetComponentInChildren<Scene>(true) != null)) return;
            var go = new GameObject(scene.name);
            SceneManager.MoveGameObjectToScene(go, scene);
            var type = uFrame.MVVM.Views.TypeFinder.Find(scene.name, typeof(Scene)) ?? uFrame.MVVM.Views.TypeFinder.Find(scene.name.Split('_')[0] + "Scene", typeof(Scene)) ?? typeof(Scene);
            go.AddComponent(type);
        }

        IEnumerator Load(LoadSceneCommand command)
        {
            var name = command.SceneName;
            settings[name] = command.Settings;
            var op = SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);
            op.completed += _ => Publish(new SceneLoaderEvent { State = SceneState.Instantiated, Name = name, Progress = 1f });
            while (!op.isDone)
            {
                Publish(new SceneLoaderEvent { State = SceneState.Instantiating, Name = name, Progress = op.progress });
                yield return null;
            }
        }

        ISceneLoader LoaderFor(Scene scene) => GetComponentsInChildren<ISceneLoader>().Concat(uFrameKernel.Instance != null ? uFrameKernel.Instance.GetComponentsInChildren<ISceneLoader>() : Array.Empty<ISceneLoader>())
            .FirstOrDefault(l => l.SceneType.IsInstanceOfType(scene));

        IEnumerator Awoken(Scene scene)
        {
            if (string.IsNullOrEmpty(scene.Name)) scene.Name = scene.gameObject.scene.name;
            if (settings.TryGetValue(scene.Name, out var s)) { settings.Remove(scene.Name); if (s != null) scene._SettingsObject = s; }
            loaded.Add(scene);
            yield return null; // the scene's views bind on their first frame, before the scene reports loading
            Publish(new SceneLoaderEvent { State = SceneState.Loading, SceneRoot = scene, Name = scene.Name });
            var loader = LoaderFor(scene);
            if (loader != null) yield return StartCoroutine(loader.Load(scene, (p, m) => Publish(new SceneLoaderEvent { State = SceneState.Update, SceneRoot = scene, Name = scene.Name, Progress = p })));
            Publish(new SceneLoaderEvent { State = SceneState.Loaded, SceneRoot = scene, Name = scene.Name, Progress = 1f });
        }

        IEnumerator Unload(string name)
        {
            var scene = loaded.FirstOrDefault(x => x.Name == name);
            loaded.Remove(scene);
            Publish(new SceneLoaderEvent { State = SceneState.Unloading, SceneRoot = scene, Name = name });
            var loader = scene != null ? LoaderFor(scene) : null;
            if (loader != null) yield return StartCoroutine(loader.Unload(scene, (p, m) => Publish(new SceneLoaderEvent { State = SceneState.Unloading, SceneRoot = scene, Name = name, Progress = p })));
            Publish(new SceneLoaderEvent { State = SceneState.Unloaded, SceneRoot = scene, Name = name, Progress = 1f });
            Publish(new SceneLoaderEvent { State = SceneState.Destructing, SceneRoot = scene, Name = name });
            var op = SceneManager.GetSceneByName(name).IsValid() ? SceneManager.UnloadSceneAsync(name) : null;
            if (op == null && scene != null) Destroy(scene.gameObject);
            while (op != null && !op.isDone) yield return null;
            Publish(new SceneLoaderEvent { State = SceneState.Destructed, SceneRoot = scene, Name = name });
        }
    }
}
