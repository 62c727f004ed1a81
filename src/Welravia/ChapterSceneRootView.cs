/*
 * Plays the chapter-transition sequence on the chapter scene's root UI. Awake caches the
 * background, header, narration and skip-button components and turns the background black.
 * KernelLoaded applies localized text styles. Bind wires the skip button and waits for the scene
 * loader to report the "ChapterScene" root as loaded before starting the direction coroutine. That
 * coroutine fills in the header from chapter data, runs the fades, unlocks a chapter achievement
 * and publishes ChapterDirectionEndEvent; the skip button publishes the same end event directly.
 */
namespace Welravia
{
    using UnityEngine;
    using System.Collections;
    using UniRx;
    using UnityEngine.UI;
    using System.Collections.Generic;
    using TMPro;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Services;
    using uFrame.MVVM.ViewModels;
    using uFrame.Serialization;
    using UniRx;

    [ViewModel(typeof(RootViewModel))]
    public class ChapterSceneRootView : ChapterSceneRootViewBase
    {
        /// <summary>
        /// Durations in seconds, editable in the Inspector. The header fields feed
        /// ShowChapterHeader, the narration fields feed ShowChapterNarration, and the stand-by time
        /// is the pause between the background fade and the header.
        /// </summary>
        [SerializeField] float _timeShowChapterHeader = 2.5f;
        [SerializeField] float _timeFadeInChapterHeader = 2f;
        [SerializeField] float _timeFadeOutChapterHeader = 2f;
        [SerializeField] float _timeDefaultShowChapterNarration = 2f;
        [SerializeField] float _timeFadeInChapterNarration = 1f;
        [SerializeField] float _timeFadeOutChapterNarration = 1f;
        [SerializeField] float _timeStandByChapterDirection = 1f;
        [SerializeField] float _timeIntervalBetweenHeaderAndNarration = 0.3f;
        [SerializeField] float _timeIntervalBetweenNarrationAndLevelMessage = 1f;

        private Transform       _trChapterUIPanel;
        private Image           _chapterBackgroundImage;

        private Transform       _trChapterHeaderPanel;
        private TextMeshProUGUI _textChapterNum;
        private TextMeshProUGUI _textChapterName;
        private CanvasGroup     _canvasGroupChapterHeader;

        private Transform       _pnlChapterNarration;
        private TextMeshProUGUI _textChapterNarration;
        private CanvasGroup     _canvasGroupChapterNarration;

        /// <summary>
        /// Narration lines that ShowChapterNarration displays in list order, one fade cycle per
        /// entry.
        /// </summary>
        private List<string>    _listChapterNarration;

        private Button          _btnSkip;

        private ChapterScene    _ChapterScene;

        /// <summary>
        /// Each element is found by its child name under PnlChapterUI. If a child is renamed or
        /// missing, Find returns null and the GetComponent call after it throws.
        /// </summary>
        void Awake()
        {
            _trChapterUIPanel = transform.Find("PnlChapterUI");
            _chapterBackgroundImage = _trChapterUIPanel.GetComponent<Image>();
			// The background is set to black before any fade runs.
			_chapterBackgroundImage.color = Color.black;

            _trChapterHeaderPanel = _trChapterUIPanel.Find("PnlChapterHeader");
            _canvasGroupChapterHeader = _trChapterHeaderPanel.GetComponent<CanvasGroup>();
            _textChapterNum = _trChapterHeaderPanel.Find("TextChapterNum").GetComponent<TextMeshProUGUI>();
            _textChapterName = _trChapterHeaderPanel.Find("TextChapterName").GetComponent<TextMeshProUGUI>();

            _pnlChapterNarration = _trChapterUIPanel.Find("PnlChapterNarration");
            _canvasGroupChapterNarration = _pnlChapterNarration.GetComponent<CanvasGroup>();
            _textChapterNarration = _pnlChapterNarration.transform.Find("TextChapterNarration").GetComponent<TextMeshProUGUI>();

            // The as cast yields null when the parent scene is not a ChapterScene.
            _ChapterScene = ParentScene as ChapterScene;

            _btnSkip = _trChapterUIPanel.Find("BtnSkip").GetComponent<Button>();
        }


        public override void KernelLoaded()
        {
            base.KernelLoaded();

            // Localized text styles are applied once the kernel has loaded, and they come from the
            // ResourceManager singleton.
            LocalizeText();
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_btnSkip, OnSkipClicked);

            // The direction starts only when the loader reports that the scene root named
            // "ChapterScene" has finished loading. The subscription is disposed together with this
            // view.
            this.OnEvent<SceneLoaderEvent>()
                .Where(a => a.State == SceneState.Loaded && a.SceneRoot.Name.Equals("ChapterScene"))
                .Subscribe(_ =>
                {
                        StartCoroutine(StartChapterDirection());
                })
                .DisposeWith(this);
        }

        void LocalizeText()
		{
            ResourceManager.Instance.SetTextStyleFromLocalization(_textChapterNum, GameDataEditor.GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_Chapter_Num);
            ResourceManager.Instance.SetTextStyleFromLocalization(_textChapterName, GameDataEditor.GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_Chapter_Name);
            ResourceManager.Instance.SetTextStyleFromLocalization(_textChapterNarration, GameDataEditor.GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_Chapter_Narration);
        }


        IEnumerator StartChapterDirection()
        {
            Debug.Log("[StartChapterDirection]");

            var tag = "ChapterScene";
            // Chapter settings are reached through the object tagged "ChapterScene" rather than
            // through ParentScene. If no object carries that tag, FindWithTag returns null and
            // this line throws.
            string gdeChapterDirectionKey = GameObject.FindWithTag(tag).GetComponent<ChapterScene>().Settings.gdeChapterDirectionKey;

            Debug.Log("gdeChapterDirectionKey : " + gdeChapterDirectionKey);
            GameDataEditor.GDEGame_ChapterDirectionData gdeData = GDEHelper.Instance.GetData<GameDataEditor.GDEGame_ChapterDirectionData>(gdeChapterDirectionKey);

            // Chapter number and name are stored as localization keys and are resolved to display
            // text here.
            _textChapterNum.text = ResourceManager.Instance.GetLocalizedText(gdeData.ChapterNum);
            _textChapterName.text = ResourceManager.Instance.GetLocalizedText(gdeData.ChapterName);

            // Each yield return on a nested coroutine waits for it to finish. The steps therefore
            // run strictly in order: the background fade (a fixed 2 s), the stand-by pause, then
            // the header.
            yield return StartCoroutine(MMHelper.Instance.FadeInByColor(_chapterBackgroundImage, 2f));
            yield return new WaitForSeconds(_timeStandByChapterDirection);

            // 챕터를 보여준다. (챕터 헤더)
            yield return StartCoroutine(ShowChapterHeader());

            PixelCrushers.DialogueSystem.DialogueLua.SetVariable("IsChapterChanged", false);

            // 챕터 변경 타입
            if (PixelCrushers.DialogueSystem.DialogueLua.GetVariable("Chapter").AsInt == 1)
            {
                // The achievement is for the chapter after the current value of the Lua variable
                // Chapter. For example, Chapter 1 unlocks ChapterTwo and Chapter 4 unlocks
                // ChapterFive. Any value outside 1 to 4 unlocks nothing.
                Publish(new UnlockWelraviaAchievementCommand { AchievementName = "ChapterTwo" });
            }
            else if (PixelCrushers.DialogueSystem.DialogueLua.GetVariable("Chapter").AsInt == 2)
            {
                Publish(new UnlockWelraviaAchievementCommand { AchievementName = "ChapterThree" });
            }
            else if (PixelCrushers.DialogueSystem.DialogueLua.GetVariable("Chapter").AsInt == 3)
            {
                Publish(new UnlockWelraviaAchievementCommand { AchievementName = "ChapterFour" });
            }
            else if (PixelCrushers.DialogueSystem.DialogueLua.GetVariable("Chapter").AsInt == 4)
            {
                Publish(new UnlockWelraviaAchievementCommand { AchievementName = "ChapterFive" });
            }

            // 모든 동작을 끝냈으면, ChapterDirectionEndEvent 이벤트를 발송한다.
            Publish(new ChapterDirectionEndEvent());

            Debug.Log("StartChapterDirection End");
            yield break;
        }

        /// <summary>
        /// Fades the header in, holds it, then fades the background and the header out together.
        /// The background fade is started without waiting, and only the header fade is awaited.
        /// With the default fields this takes 2 + 2.5 + 2 = 6.5 s.
        /// </summary>
        IEnumerator ShowChapterHeader()
        {
            Debug.Log("[ShowChapterHeader]");

            yield return StartCoroutine(MMHelper.Instance.FadeIn(_canvasGroupChapterHeader, _timeFadeInChapterHeader));
            yield return new WaitForSeconds(_timeShowChapterHeader);

            StartCoroutine(MMHelper.Instance.FadeOutByColor(_chapterBackgroundImage, _timeFadeOutChapterHeader));
            yield return StartCoroutine(MMHelper.Instance.FadeOut(_canvasGroupChapterHeader, _timeFadeOutChapterHeader));

            Debug.Log("ShowChapterHeader End");
            yield break;
        }

        IEnumerator ShowChapterNarration()
        {
            Debug.Log("[ShowChapterNarration]");

            // Each narration line gets its own fade-in, hold and fade-out. The hold is the default
            // time plus a bonus based on the height of the text just assigned.
            for (int i = 0; i < _listChapterNarration.Count; i++)
            {
                _textChapterNarration.text = _listChapterNarration[i];

                Debug.Log("_textChapterNarration preffered height : " + _textChapterNarration.preferredHeight);
                // For example, a line with a preferred height of 150 is held for 2 + 0.5 = 2.5 s
                // with the defaults.
                float timeShowChapterNarration = _timeDefaultShowChapterNarration + CalcShowChapterNarrationTime();
                Debug.Log("timeShowChapterNarration : " + timeShowChapterNarration);

                yield return StartCoroutine(MMHelper.Instance.FadeIn(_canvasGroupChapterNarration, _timeFadeInChapterNarration));
                yield return new WaitForSeconds(timeShowChapterNarration);
                yield return StartCoroutine(MMHelper.Instance.FadeOut(_canvasGroupChapterNarration, _timeFadeOutChapterNarration));
            }

            Debug.Log("ShowChapterNarration End");
            yield break;
        }

        /// <summary>
        /// Maps the narration text's preferred height to extra seconds in steps of 100. Up to 100
        /// gives 0, up to 200 gives 0.5, up to 300 gives 1, and anything above gives 1.5. A
        /// boundary value belongs to the lower step, so exactly 200 gives 0.5.
        /// </summary>
        float CalcShowChapterNarrationTime()
        {
            if (_textChapterNarration.preferredHeight <= 100f)
            {
                return 0f;
            }
            else if (_textChapterNarration.preferredHeight > 100f && _textChapterNarration.preferredHeight <= 200f)
            {
                return 0.5f;
            }
            else if (_textChapterNarration.preferredHeight > 200f && _textChapterNarration.preferredHeight <= 300f)
            {
                return 1f;
            }
            else
            {
                return 1.5f;
            }
        }

        #region Event Handler Functions
        /// <summary>
        /// Does the same Lua reset and end-event publish that the direction coroutine does at its
        /// close, but without the achievement unlock. A direction coroutine that is already running
        /// is not stopped here.
        /// </summary>
        void OnSkipClicked()
        {
            PixelCrushers.DialogueSystem.DialogueLua.SetVariable("IsChapterChanged", false);
            Publish(new ChapterDirectionEndEvent());
        }

        #endregion
    }
}
