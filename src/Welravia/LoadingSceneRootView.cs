/*
 * Drives the loading screen. Awake caches the panels, hint text, illustration and progress bar
 * from the view's children, and SetLoadingUI then shows either the hint layout or the black
 * screen. The hint layout takes its illustration from the next level's group and its text from the
 * first loading message whose Lua condition holds. Scene loader events fill the progress bar,
 * capped at 0.7 while the scene instantiates and set to 1 when a scene unloads.
 */
using UniRx;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;
using uFrame.Serialization;
using PixelCrushers.DialogueSystem;
using UnityEngine.UI;
using TMPro;
using GameDataEditor;

namespace Welravia
{

    public class LoadingSceneRootView : LoadingSceneRootViewBase
    {
        private Transform _pnlBlackScreenLoading;

        private Transform _pnlMessageLoading;
        private Transform _trHint;
        private Image _imgWorldIllust;
        private TextMeshProUGUI _textHint;
        private Slider _loadingBar;

        protected override void Awake()
        {
            base.Awake();

            // These child names must exist in the hierarchy, because the hint, illustration, text
            // and bar lookups chain off the found transforms.
            _pnlBlackScreenLoading = transform.Find("PnlBlackScreenLoading");

            _pnlMessageLoading = transform.Find("PnlMessageLoading");
            _trHint                 = _pnlMessageLoading.Find("Hint");
            _imgWorldIllust         = _trHint.Find("ImgWorldIllust").GetComponent<Image>();
            _textHint               = _trHint.Find("TextHint").GetComponent<TextMeshProUGUI>();
            _loadingBar             = _trHint.Find("LoadingBar").GetComponent<Slider>();
        }

        public override void Bind()
        {
            base.Bind();

            // DisposeWith(this) ends both subscriptions together with the view.
            this.OnEvent<SceneLoaderEvent>()
                .Where(a => a.State == SceneState.Instantiating)
                .Subscribe(a => OnSceneInstantiating(a))
                .DisposeWith(this);

            this.OnEvent<SceneLoaderEvent>()
                .Where(a => a.State == SceneState.Unloaded)
                .Subscribe(a => OnSceneUnloaded(a))
                .DisposeWith(this);
        }

        protected override void SetLoadingUI(LoadingType loadingType)
        {
            base.SetLoadingUI(loadingType);

            Debug.Log("Loading Type : " + loadingType.ToString());

            // Every loading type other than Hint falls back to the black screen.
            if(loadingType == LoadingType.Hint)
            {
                SetupHintMessageUI();
            }
            else
            {
                SetupBlackScreenLoadingUI();
            }
        }

        void SetupBlackScreenLoadingUI()
        {
            _pnlBlackScreenLoading.gameObject.SetActive(true);
        }

        void SetupHintMessageUI()
        {
            Debug.Log("SetupHintMessageUI", gameObject);

            // _nextLevelInfo must already hold the next level when the hint layout is chosen.
            _imgWorldIllust.sprite  = GetWorldIllust(_nextLevelInfo);
            _textHint.text          = GetHintMessage(_nextLevelInfo);

            _trHint.gameObject.SetActive(true);
            _pnlMessageLoading.gameObject.SetActive(true);
        }

        Sprite GetWorldIllust(LevelInfo nextLevelInfo)
        {
            Debug.Log("GetWorldIllust", gameObject);

            // For a LevelGroup of 2, the lookup key is "Sprite_Loading_2".
            string gdeSpriteKey = "Sprite_Loading_" + nextLevelInfo.LevelGroup;

            Debug.Log("gdeSpriteKey : " + gdeSpriteKey);

            return AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(gdeSpriteKey, ResourceManager.CacheLifeTime.None);
        }

        string GetHintMessage(LevelInfo nextLevelInfo)
        {
            Debug.Log("GetHintMessage", gameObject);

            List<string> hintKeys = null;
            string hintMesssage   = null;

            GDEDataManager.GetAllDataKeysBySchema("Game_LoadingMessage", out hintKeys);
            // Keeps keys whose second underscore-separated part is "Hint", so "Msg_Hint_01" stays
            // and "Msg_Tip_01" is dropped.
            var filterdKeys = hintKeys.FindAll((key) => string.Equals(key.Split('_')[1], "Hint"));

            Debug.Log("hintKeys count : " + filterdKeys.Count);

            // The first key in schema order whose Lua condition is true wins. If none matches, the
            // method returns null and the hint text is set to null.
            for(int i = 0 ; i < filterdKeys.Count ; i++)
            {
                if(Lua.IsTrue(AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_LoadingMessageData>(filterdKeys[i]).luaCondition))
                {
                    hintMesssage = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                        AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_LoadingMessageData>(filterdKeys[i]).LoadingMessage);

                    break;
                }
            }

            Debug.Log("hintMesssage : " + hintMesssage);

            return hintMesssage;
        }

        protected override void OnSceneInstantiating(SceneLoaderEvent sceneLoaderEvent)
        {
            // Progress lower than what the bar already shows is ignored, so the bar never moves
            // back.
            if(_loadingBar.value > sceneLoaderEvent.Progress)
            {
                return;
            }
            
            // With the bar at 0.5, progress 0.9 sets it to 0.7; later progress 0.3 is ignored.
            _loadingBar.value = Mathf.Clamp(sceneLoaderEvent.Progress, 0f, 0.7f);
        }

        protected override void OnSceneUnloaded(SceneLoaderEvent sceneLoaderEvent)
        {
            base.OnSceneUnloaded(sceneLoaderEvent);
            // Unload is the only step that fills the last 30 percent, which the Instantiating
            // handler holds back.
            _loadingBar.value = 1f;
        }
    }

}
