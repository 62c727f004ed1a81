/*
 * Runs a loading screen between scenes by reacting to kernel scene events. When the scene named
 * "LoadingScene" finishes loading, a coroutine reads that scene's settings, takes a level id from
 * the target name if it contains "Level_", announces the start, lets subclasses set up the UI,
 * waits one frame and then asks for the target scene to load. When scene setup ends, a hint screen
 * is held until 2.5 seconds have passed since that request, then the loading scene is unloaded and
 * the end is announced. Subclasses hook into the UI, scene instantiation and scene unloading
 * through virtual methods.
 */
using System.Collections;
using UniRx;
using UnityEngine;
using uFrame.Kernel;

namespace Welravia
{
    public class BaseLoadingSceneRootView : BaseLoadingSceneRootViewBase
    {
        private LoadingScene _loadingScene;
        protected LevelInfo _nextLevelInfo;
        private float _timeSinceLoadingStart;
        
        private const float _timeLoadingMessageDuration = 2.5f;
        
        protected virtual void Awake()
        {
            // The "as" cast leaves this null when the parent is not a LoadingScene, and later
            // methods use it unchecked, so this view must sit under a LoadingScene.
            _loadingScene = ParentScene as LoadingScene;
        }

        public override void Bind()
        {
            base.Bind();

            // The name filter means Loaded events from other scenes, including the target scene,
            // do not start the process again.
            this.OnEvent<SceneLoaderEvent>()
                .Where(a => a.State == SceneState.Loaded && string.Equals(a.SceneRoot.Name, "LoadingScene"))
                .Subscribe(_ => { StartCoroutine(StartLoadingProcess()); })
                .DisposeWith(this);

            // This reacts to any scene whose setup reaches End; no scene-name filter is applied
            // here.
            this.OnEvent<SceneSetupEvent>()
                .Where(a => a.State == SceneSetupEventState.End)
                .Subscribe(_ => { StartCoroutine(OnNextSceneLoaded()); })
                .DisposeWith(this);

            this.OnEvent<SceneLoaderEvent>()
                .Where(a => a.State == SceneState.Instantiating)
                .Subscribe(a=>
                {
                    OnSceneInstantiating(a);
                })
                .DisposeWith(this);

            this.OnEvent<SceneLoaderEvent>()
                .Where(a => a.State == SceneState.Unloaded)
                .Subscribe(a =>
                {
                    OnSceneUnloaded(a);
                })
                .DisposeWith(this);
        }

        private IEnumerator StartLoadingProcess()
        {
            Debug.Log("StartLoading", gameObject);

            if(_loadingScene.Settings.nextSceneName.Contains("Level_"))
            {
                // For example, "Level_3" splits into "Level" and "3", so LevelInfo is built from
                // "3"; only the second segment is used.
                _nextLevelInfo = new LevelInfo(_loadingScene.Settings.nextSceneName.Split('_')[1]);
            }

            Publish(new LoadingStartEvent());
            SetLoadingUI(_loadingScene.Settings.loadingType);
            // The one-frame wait lets changes made in SetLoadingUI take effect before the next
            // load is requested.
            yield return null;

            LoadNextScene();
        }

        protected virtual void SetLoadingUI(LoadingType loadingType)
        {
        }

        private void LoadNextScene()
        {
            Debug.Log("LoadNextScene", gameObject);
            // Real time is used so the hint timer is not affected by Time.timeScale.
            _timeSinceLoadingStart = Time.realtimeSinceStartup;

            Publish(new LoadSceneCommand()
            {
                SceneName = _loadingScene.Settings.nextSceneName,
                Settings = _loadingScene.Settings.sceneSettings
            });
        }

        protected IEnumerator OnNextSceneLoaded()
        {
            Debug.Log("OnNextSceneLoaded", gameObject);
            if(_loadingScene.Settings.loadingType == LoadingType.Hint)
            {
                Debug.Log("loding elapsed time : " + (Time.realtimeSinceStartup - _timeSinceLoadingStart));

                // For example, if setup ends 1.0 s after the request, this waits about 1.5 s more;
                // if it took 3 s, there is no wait.
                while(Time.realtimeSinceStartup - _timeSinceLoadingStart < _timeLoadingMessageDuration)
                {
                    yield return null;
                }
            }

            // The unload is requested before LoadingEndEvent is published, so listeners to that
            // event run after the loading scene's removal has been requested.
            Publish(new UnloadSceneCommand()
            {
                SceneName = "LoadingScene"
            });

            Publish(new LoadingEndEvent()
            {
                NextLevel = _loadingScene.Settings.nextSceneName
            });
        }

        protected virtual void OnSceneInstantiating(SceneLoaderEvent sceneLoaderEvent)
        {
        }

        protected virtual void OnSceneUnloaded(SceneLoaderEvent sceneLoaderEvent)
        {
        }
    }
}
