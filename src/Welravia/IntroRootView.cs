/*
 * Runs the intro scene. Awake prepares global systems, and KernelLoaded starts a coroutine that
 * shows the headphone notice, asks for all data to load, and then walks the consent popups. The
 * popup chain is event-driven: each step reads a stored flag and either publishes the command that
 * opens the matching popup and waits, or moves on to the next step. The Finish events subscribed
 * in Bind resume the chain where it stopped. The order is privacy policy, then GDPR (only for
 * language "en"), then trigger warning, then the guide popup, whose Finish event starts the scene
 * change to the main menu.
 */
using System; 
using System.Linq; 
using System.Collections;
using System.Collections.Generic;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Views;
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using uFrame.Kernel;
using UniRx;
using uFrame.MVVM.Bindings;
using uFrame.IOC;
using uFrame.ECS;
using uFrame.MVVM.Services;
using PixelCrushers.DialogueSystem;

namespace Welravia
{
    public class IntroRootView : IntroRootViewBase
    {

        /// <summary>
        /// Awake marks this object to survive scene loads.
        /// </summary>
        public GameObject dontDestroyObject;

        /// <summary>
        /// Assigned only when IAPHelper reports that it is not yet initialized; otherwise it stays
        /// null.
        /// </summary>
        IAPHelper _iapHelper;

        Transform _pnlIntro;

        GameObject _welraviaTitleLogo = null;
        GameObject _welraviaTitleLogo_CHS = null;
        GameObject _goHeadphone = null;

        /// <summary>
        /// Seconds the headphone notice stays up after LoadAllDataCommand is published.
        /// </summary>
        const float _timeHeadphoneDuration = 1.5f;

        /// <summary>
        /// ShowLogo sets this after its wait, and LoadMainMenu polls it every frame before changing
        /// scenes.
        /// </summary>
        bool _isShowingLogoFinished = false;
        bool _isInitalizeFinished = false;

        void Awake()
        {
            // These are child lookups by path; a missing child makes the following .gameObject
            // access throw NullReferenceException.
            _pnlIntro = transform.Find("Canvas/PnlIntro");
            _welraviaTitleLogo = _pnlIntro.Find("ImgWelraviaLogo").gameObject;
            _welraviaTitleLogo_CHS = _pnlIntro.Find("ImgWelraviaLogo_CHS").gameObject;
            _goHeadphone = _pnlIntro.Find("Headphone").gameObject;

            DontDestroyOnLoad(dontDestroyObject);

            // All one-time setup runs synchronously inside Awake.
            Setup();
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();

            // The intro sequence begins only after the kernel reports that it has loaded.
            this.StartCoroutine(StartIntroProcess());            
        }

        public override void Bind()
        {
            base.Bind();

            // Each Finish event resumes the popup chain at the step after the popup that raised
            // it. The subscriptions end when this view is disposed.
            this.OnEvent<FinishPolicyPopupEvent>()
            .Subscribe(_ =>
            {
                OnFinishPrivacyPolicyPopup();                
            })
            .DisposeWith(this);

            this.OnEvent<FinishGDPRPopupEvent>()
            .Subscribe(_ =>
            {
                OnFinishGDPRPopup();
            })
            .DisposeWith(this);

            this.OnEvent<FinishTriggerWarningPopupEvent>()
            .Subscribe(_ =>
            {
                OnFinishTriggerWarningPopup();
            })
            .DisposeWith(this);

            this.OnEvent<FinishWelraViaGuidePopupEvent>()
            .Subscribe(_ =>
            {
                OnFinishWelraViaGuidePopup();
            })
            .DisposeWith(this);
        }

        IEnumerator StartIntroProcess()
        {
            // Using yield return StartCoroutine makes the popup checks wait until the logo step
            // has fully finished.
            yield return StartCoroutine(ShowLogo());            
            yield return StartCoroutine(ShowIntroPopupProcess());                        
        }

        IEnumerator ShowLogo()
        {           
            // Both title logos are hidden here, overriding the choice SetWelraViaLogoByLanguage
            // made during Setup, so only the headphone notice is visible.
            _welraviaTitleLogo_CHS.SetActive(false);
            _welraviaTitleLogo.SetActive(false);            
            _goHeadphone.SetActive(true);

            // One frame passes between showing the notice and publishing the load command.
            yield return null;

            this.Publish(new LoadAllDataCommand());            

            yield return new WaitForSeconds(_timeHeadphoneDuration);

            // The flag is set before the notice is hidden; from here on, LoadMainMenu no longer
            // waits.
            _isShowingLogoFinished = true;
            _goHeadphone.SetActive(false);

            UnityEngine.Debug.Log("ShowLogo completed");
        }

        void Setup()
        {
            UnityEngine.Debug.Log("IntroScene - SetupAtAwake");

            // SetLanguage is called before the logo choice, and that choice reads
            // Localization.Language.
            SetupSystemVariable();            
            InitializeGDE();
            Welravia.ResourceManager.SetLanguage();
            SetWelraViaLogoByLanguage();            
            MMTools.CheckAndUpdateVersion();
            InitializeDoTween();
            InitializeIAPHelper();

            CreateObjectPool();

            InstantiateDebugUI();
        }

        public IEnumerator LoadMainMenu()
        {                        
            // Polls once per frame until ShowLogo has set the flag, so the scene change never
            // starts while the headphone notice is up.
            while (!_isShowingLogoFinished)
            {
                yield return null;
            }

            // Unloads this scene and loads MainMenuScene behind a black loading screen.
            this.Publish(new SceneTransitionCommand()
            {
                UnloadSceneName = "IntroScene",
                LoadSceneName = "MainMenuScene",
                LoadingType = LoadingType.BlackScreen
            });
        }

        IEnumerator ShowIntroPopupProcess()
        {
            // Each yield break leaves the process after opening one popup, and that popup's Finish
            // event, handled in Bind, continues from the next check. Example: with the policy flag
            // stored as true, the GDPR flag as false and language "en", this publishes
            // OpenGDPRPopupCommand. After the player agrees, FinishGDPRPopupEvent leads to
            // OnFinishGDPRPopup, which checks the trigger warning flag.
            bool didAgreeToPolicy = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("Key_PolicyAgreement", false);
            if (!didAgreeToPolicy)
            {
                this.Publish(new OpenPolicyPopupCommand());
                yield break;
            }

            bool didAgreeToGDPR = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("Key_GDPRAgreement", false);
            // When the language is not "en", the GDPR popup is skipped whatever flag is stored.
            if (!didAgreeToGDPR && string.Equals(Localization.Language, "en"))
            {
                this.Publish(new OpenGDPRPopupCommand());
                yield break;
            }

            bool didCheckToTriggerWarning = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("Key_TriggerWarningAgreement", false);
            if (!didCheckToTriggerWarning)
            {
                this.Publish(new OpenWarningPopupCommand());
                yield break;
            }

            // No flag is stored for the guide popup, so every pass that reaches this point opens
            // it.
            this.Publish(new OpenWelraViaGuidePopupCommand());

            yield return null;
        }

        /// <summary>
        /// Repeats the GDPR and warning checks from ShowIntroPopupProcess, falling through to the
        /// next handler when a step is already satisfied.
        /// </summary>
        void OnFinishPrivacyPolicyPopup()
        {
            bool didAgreeToGDPR = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("Key_GDPRAgreement", false);
            if (!didAgreeToGDPR && string.Equals(Localization.Language, "en"))
            {
                this.Publish(new OpenGDPRPopupCommand());
                return;
            }

            OnFinishGDPRPopup();
        }

        void OnFinishGDPRPopup()
        {
            bool didCheckToTriggerWarning = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("Key_TriggerWarningAgreement", false);
            if (!didCheckToTriggerWarning)
            {
                this.Publish(new OpenWarningPopupCommand());
                return;
            }

            OnFinishTriggerWarningPopup();
        }

        void OnFinishTriggerWarningPopup()
        {
            this.Publish(new OpenWelraViaGuidePopupCommand());
        }

        void OnFinishWelraViaGuidePopup()
        {
            StartCoroutine(LoadMainMenu());
        }

        void SetupSystemVariable()
        {
            // 프레임 설정
            Application.targetFrameRate = 30;
            // Logging is on only in debug builds, so the log calls below print nothing in other
            // builds.
            Debug.logger.logEnabled = Debug.isDebugBuild;            
            Debug.LogFormat("unity ver : {0}, application ver : {1}", Application.unityVersion, Application.version);
            Debug.Log("SystemLanguage : " + Application.systemLanguage);
            Debug.Log("DebugBuild : " + Debug.isDebugBuild);
            Debug.Log("TargetFrameRate : " + Application.targetFrameRate);
            Debug.Log("Application.identifier : " + Application.identifier);
            Debug.Log("Application.backgroundLoadingPriority : " + Application.backgroundLoadingPriority);           
        }

        void SetWelraViaLogoByLanguage()
        {
            if (string.Equals(Localization.Language, "zhchs"))
            {
                _welraviaTitleLogo_CHS.SetActive(true);
                _welraviaTitleLogo.SetActive(false);
            }            
            else
            {
                _welraviaTitleLogo_CHS.SetActive(false);
                _welraviaTitleLogo.SetActive(true);
            }
        }

        void InitializeGDE()
        {
            // On failure the error is logged and startup continues; nothing else in Setup checks
            // this result.
            bool initResult = GameDataEditor.GDEDataManager.Init("Data/gde_data", false);
            if (!initResult)
            {
                Debug.LogError("GDE initialization failed");
                return;
            }

            Debug.Log("GDE Initalization completed");
        }

        void InitializeDoTween()
        {
            DG.Tweening.DOTween.Init(false, false, DG.Tweening.LogBehaviour.ErrorsOnly);

            Debug.Log("DoTween Initialization completed");
        }

        void InitializeIAPHelper()
        {
            if(!IAPHelper.IsInitialized())
            {
                _iapHelper = new IAPHelper();

                Debug.Log("IAPHelper Initialization completed");
            }            
        }

        void CreateObjectPool()
        {
            ObjectPoolingManager.Instance.CreatePool("Player", ResourceManager.Instance.Load<GameObject>("Prefabs/Characters/Parents/", "Player", ResourceManager.CacheLifeTime.None), 1, 1, false);
            ObjectPoolingManager.Instance.CreatePool("NPC", ResourceManager.Instance.Load<GameObject>("Prefabs/Characters/Parents/", "NPC", ResourceManager.CacheLifeTime.All), 15, 30, false);            
        }

        void InstantiateDebugUI()
        {
            Debug.Log("InstantiateDebugUI");
            // The name check stops a second canvas from being made when the intro scene runs again
            // while an earlier canvas persists through DontDestroyOnLoad.
            if (Debug.isDebugBuild && GameObject.Find("/DebugUICanvas") == null)
            {             
                GameObject debugUICanvas = GameObject.Instantiate(Resources.Load<GameObject>("Debug/DebugUICanvas"));
                DontDestroyOnLoad(debugUICanvas);
            }            
        }
    }
}
