/*
 * Runs start-up work when the kernel calls Setup. After the base setup it logs an error if the
 * active scene is not IntroScene, but carries on either way. Initialize then records the build's
 * version in the saved user data, starts the resource manager and DOTween, sets the frame rate and
 * logging, builds the character object pools and, in debug builds, spawns a persistent debug
 * canvas. The resource manager has to be set up before the pools are built, because the pooling
 * step loads its prefabs through it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using uFrame.Kernel;
using UniRx;
using System;
using DG.Tweening;
using GameDataEditor;

namespace Welravia {
    public class InitializationService : InitializationServiceBase {
        public override void Setup () {
            base.Setup ();

            Debug.Log ("[Setup]");

            // This check only logs; it does not stop the steps that follow.
            if (!string.Equals (SceneManager.GetActiveScene ().name, "IntroScene")) {
                Debug.LogError ("Current mode is play mode. Play mode must start at intro scene");
            }

            Initialize ();
        }

        void Initialize () {
            Debug.Log ("[Initialize]");

            // This order matters: InitializeEssential must run before CreateObjectPool, which
            // loads its prefabs through the ResourceManager singleton.
            CheckAndUpdateVersion ();
            InitializeEssential ();
            InitializeOptional ();
            SetupSystemVariable ();

            CreateObjectPool ();

            InstantiateDebugUI ();
        }

        void CheckAndUpdateVersion () {
            Debug.Log ("CheckAndUpdateVersion");
            GameDataEditor.GDEUser_InfoData gdeUserInfoData =
                AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEUser_InfoData> (GameDataEditor.GDEItemKeys.User_Info_User);

            string gdeCurVersion = gdeUserInfoData.version;
            string sourceVersion = MMTools.GetGameVersion ();
            Debug.LogFormat ("gdeLastVersion : {0}, gdeCurVersion : {1}, sourceVersion : {2}",
                gdeUserInfoData.prevVersion, gdeCurVersion, sourceVersion);

            // On a first run the stored version is empty, so the comparison is skipped and only
            // the current version is written below.
            if (!string.IsNullOrEmpty (gdeCurVersion)) {
                // Only an upgrade (source newer than stored) moves the stored version into
                // prevVersion and clears didRateApp; an equal or older source version just
                // overwrites version.
                if (CompareVersion (sourceVersion, gdeCurVersion) > 0) {
                    Debug.LogFormat ("version changed {0} -> {1}", gdeCurVersion, sourceVersion);

                    // update last version
                    gdeUserInfoData.prevVersion = gdeCurVersion;
                    gdeUserInfoData.didRateApp = false;
                }
            }

            // update cur version
            gdeUserInfoData.version = sourceVersion;

            // Persists the version fields changed above, including on a first run.
            GDEDataManager.Save ();
        }

        /// <summary>
        /// Compares the first three dot-separated parts as integers, major before minor before
        /// patch. For example, "1.2.10" against "1.2.9" has equal major and minor parts and 10 &gt;
        /// 9, so it returns 1. "1.3.0" against "1.2.9" returns 1 on the minor part, and equal
        /// triples return 0. Fewer than three parts throws IndexOutOfRangeException, and a
        /// non-numeric part throws FormatException.
        /// </summary>
        int CompareVersion (string version1, string version2) {
            Debug.Log ("[CompareVersion]");
            Debug.LogFormat ("v1 :{0}, v2 : {1}", version1, version2);

            string[] version1Array = version1.Split ('.');
            string[] version2Array = version2.Split ('.');

            if ((int.Parse (version1Array[0]) > int.Parse (version2Array[0])) ||
                (int.Parse (version1Array[0]) == int.Parse (version2Array[0]) &&
                 int.Parse (version1Array[1]) > int.Parse (version2Array[1])) ||
                (int.Parse (version1Array[0]) == int.Parse (version2Array[0]) &&
                 int.Parse (version1Array[1]) == int.Parse (version2Array[1]) &&
                 int.Parse (version1Array[2]) > int.Parse (version2Array[2]))) {
                return 1;
            } else if (int.Parse (version1Array[0]) == int.Parse (version2Array[0]) &&
                int.Parse (version1Array[1]) == int.Parse (version2Array[1]) &&
                int.Parse (version1Array[2]) == int.Parse (version2Array[2])) {
                return 0;
            }

            return -1;
        }

        void InitializeEssential () {
            Debug.Log ("[InitializeEssential]");

            // The guard makes this step idempotent: an existing ResourceManager instance is left
            // as it is.
            if (!(AutoSingletonManager<ResourceManager>.IsInit ())) {
                AutoSingletonManager<ResourceManager>.InitInstance (true);
            }

            // Starts DOTween with tween recycling and safe mode turned off, logging errors only.
            DOTween.Init (false, false, LogBehaviour.ErrorsOnly);
        }

        void InitializeOptional () {
            Debug.Log ("[InitializeOptional]");
        }

        void InitializeGoogleAnalytics () {
        }

        void CreateObjectPool () {
            Debug.Log ("[CreateObjectPool]");

            GameObject playerPrefab =
                AutoSingletonManager<ResourceManager>.Instance.Load<GameObject> ("Prefabs/Characters/Parents/",
                    "Player", ResourceManager.CacheLifeTime.None);
            ObjectPoolingManager.Instance.CreatePool ("Player", playerPrefab, 1, 1);

            GameObject npcPrefab =
                AutoSingletonManager<ResourceManager>.Instance.Load<GameObject> ("Prefabs/Characters/Parents/",
                    "NPC",
                    ResourceManager.CacheLifeTime.All);
            // The two prefabs are cached with different lifetimes, None for Player and All for
            // NPC, before their pools are created.
            ObjectPoolingManager.Instance.CreatePool ("NPC", npcPrefab, 15, 30);
        }

        void SetupSystemVariable () {
            Application.targetFrameRate = 30;

            // disable debug log on release build
            Debug.logger.logEnabled = Debug.isDebugBuild;

            // Logging was switched off just above in non-debug builds, so this diagnostic output
            // appears only in debug builds.
            Debug.LogFormat ("unity ver : {0}, application ver : {1}", Application.unityVersion,
                Application.version);
            Debug.Log ("SystemLanguage : " + Application.systemLanguage);
            Debug.Log ("DialogueLanguage : " + PixelCrushers.DialogueSystem.Localization.Language);
            Debug.Log ("DebugBuild : " + Debug.isDebugBuild);
            Debug.Log ("TargetFrameRate : " + Application.targetFrameRate);
            Debug.Log ("Application.identifier : " + Application.identifier);
            Debug.Log ("Application.backgroundLoadingPriority : " + Application.backgroundLoadingPriority);
        }

        void InstantiateDebugUI () {
            Debug.Log ("InstantiateDebugUI");

            // The leading slash matches only a root-level object, so if a DebugUICanvas already
            // sits at the root no second one is created; DontDestroyOnLoad keeps the new one
            // across scene loads.
            if (Debug.isDebugBuild && null == GameObject.Find ("/DebugUICanvas")) {
                GameObject debugUICanvasPrefab = Resources.Load<GameObject> ("Debug/DebugUICanvas");
                GameObject debugUICanvasInstance = GameObject.Instantiate (debugUICanvasPrefab);
                DontDestroyOnLoad (debugUICanvasInstance);
            }
        }
    }
}
