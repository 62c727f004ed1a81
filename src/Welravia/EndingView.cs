/*
 * Plays the ending once the scene root named "EndingScene" reports Loaded. Music starts, then "THE
 * END" and two localized title cards fade in and out over a background, the credit scroll panel
 * appears, and a fixed list of background images fades through in order. Two routes lead to
 * GoToMainMenu: the close button, which is shown once the credits reach normalized position (0,0),
 * and a FinishEndingDirectionCommand. GoToMainMenu stops the music, resets and saves game data,
 * announces the ending's end and requests the scene switch. Awake caches child components by
 * transform path.
 */
using System;
using System.Collections;
using SmoothMoves;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Invert.uFrame.MVVM;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using uFrame.Services;
using Welravia;

namespace Welravia
{
    public class EndingView : EndingViewBase
    {
        /// <summary>
        /// Display order for ShowBackgroundImageInOrder. Each name gets the "Sprite_Loading_"
        /// prefix to form its sprite key, so "SohoSuburb" becomes "Sprite_Loading_SohoSuburb".
        /// </summary>
        private readonly string[] _backgroundImageNameArray = new string[]
        {
            "ByStreetInABusyQuarter",
            "CavendishSquare",
            "StreetNearRiver",
            "SohoSuburb",
            "BoltonStreet",
            "LanyonsMansion"
        };

        /// <summary>
        /// Both title texts sit under this group, so they fade in and out together.
        /// </summary>
        private CanvasGroup _centerTitleCanvasGroup;
        private TextMeshProUGUI _centerSubTitle;
        private TextMeshProUGUI _centerMainTitle;
        private Image _backgroundImage;
        private Button _btnClose;
        private ScrollRect _creditScrollRect;


        private void Awake()
        {
            // transform.Find returns null when a path is missing, and the GetComponent call then
            // throws. Renaming these children in the prefab breaks Awake.
            _centerTitleCanvasGroup = transform.Find("CenterTitle").GetComponent<CanvasGroup>();
            _centerSubTitle = transform.Find("CenterTitle/SubTitle/Text").GetComponent<TextMeshProUGUI>();
            _centerMainTitle = transform.Find("CenterTitle/MainTitle/Text").GetComponent<TextMeshProUGUI>();

            _backgroundImage = transform.Find("ImageBackground").GetComponent<Image>();

            _creditScrollRect = transform.Find("CreditScrollPanel").GetComponent<ScrollRect>();

            _btnClose = transform.Find("BtnClose").GetComponent<Button>();
            // The listener is attached in Awake, not in Bind, so it lives as long as the component
            // itself.
            _creditScrollRect.onValueChanged.AddListener(OnCreditScrollValueChanged);
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_btnClose, OnCloseBtnClicked);

            // Only the Loaded state of the root named "EndingScene" passes the filter. Each
            // matching event starts a new EndingSequence coroutine, and DisposeWith ends the
            // subscription together with the view.
            this.OnEvent<SceneLoaderEvent>()
                .Where(a => a.State == SceneState.Loaded && string.Equals(a.SceneRoot.Name, "EndingScene"))
                .Subscribe(_ => StartCoroutine(EndingSequence()))
                .DisposeWith(this);

            // Takes the same exit as the close button, whatever point the sequence has reached.
            this.OnEvent<FinishEndingDirectionCommand>()
                .Subscribe(_ => GoToMainMenu())
                .DisposeWith(this);
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();

            Publish(new SceneSetupEvent() {State = SceneSetupEventState.End});
        }


        /// <summary>
        /// Steps run strictly one after another. Wait 2s, THE END for 9s (2+5+2), wait 2s,
        /// background fade-in 3s, two title cards of 7s each, background fade-out 3s: 33s in total.
        /// Six images at 9s each then add 54s, for 87s overall.
        /// </summary>
        private IEnumerator EndingSequence()
        {
            Debug.Log("EndingSequence");
            PlayEndingMusic();


            yield return new WaitForSeconds(2f);

            yield return StartCoroutine(ShowTheEnd());
            yield return new WaitForSeconds(2f);


            // The sprite key is "Sprite_Loading_" concatenated with LevelGroup.UttersonsMansion.
            // The sprite is set before FadeIn so the image appears already in place.
            _backgroundImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(
                "Sprite_Loading_" + LevelGroup.UttersonsMansion, ResourceManager.CacheLifeTime.None);

            yield return StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeIn(_backgroundImage, 3f));
            yield return StartCoroutine(ShowProjectTitle());

            yield return StartCoroutine(ShowDorvivexTitle());

            // The panel is turned on before the background fades out, so the credits stay visible
            // through the remaining image fades.
            _creditScrollRect.gameObject.SetActive(true);

            yield return StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeOut(_backgroundImage, 3f));

            yield return StartCoroutine(ShowBackgroundImageInOrder());
        }

        private IEnumerator ShowTheEnd()
        {
            // An empty subtitle makes ShowCenterTitle deactivate the subtitle object, so only the
            // main title shows.
            _centerSubTitle.text = string.Empty;
            _centerMainTitle.text = "THE END";

            yield return StartCoroutine(ShowCenterTitle(2f, 5f));
        }

        private IEnumerator ShowProjectTitle()
        {
            _centerSubTitle.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Ending_ProjectTitle_SubTitle);
            _centerMainTitle.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Ending_ProjectTitle_MainTitle);

            yield return StartCoroutine(ShowCenterTitle());
        }

        private IEnumerator ShowDorvivexTitle()
        {
            _centerSubTitle.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Ending_DorvivexTitle_SubTitle);
            _centerMainTitle.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Ending_DorvivexTitle_MainTitle);
            yield return StartCoroutine(ShowCenterTitle());
        }

        /// <summary>
        /// Each text object is active only when its text is non-empty, which lets a caller hide a
        /// line by clearing it. The group fades in, holds, and fades out: 2+3+2 = 7s with the
        /// defaults, 9s for ShowTheEnd's (2, 5).
        /// </summary>
        private IEnumerator ShowCenterTitle(float fadeTime = 2f, float duration = 3f)
        {
            _centerSubTitle.gameObject.SetActive(!string.IsNullOrEmpty(_centerSubTitle.text));
            _centerMainTitle.gameObject.SetActive(!string.IsNullOrEmpty(_centerMainTitle.text));

            yield return StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeIn(_centerTitleCanvasGroup, fadeTime));
            yield return new WaitForSeconds(duration);
            yield return StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeOut(_centerTitleCanvasGroup, fadeTime));
        }

        /// <summary>
        /// For each name the sprite is swapped first and then faded in 2s, held 5s and faded out
        /// 2s. The last image ends faded out.
        /// </summary>
        private IEnumerator ShowBackgroundImageInOrder()
        {
            for (var i = 0; i < _backgroundImageNameArray.Length; i++)
            {
                _backgroundImage.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(
                    "Sprite_Loading_" + _backgroundImageNameArray[i], ResourceManager.CacheLifeTime.None);
                yield return StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeIn(_backgroundImage, 2f));
                yield return new WaitForSeconds(5f);
                yield return StartCoroutine(AutoSingletonManager<MMHelper>.Instance.FadeOut(_backgroundImage, 2f));
            }
        }

        /// <summary>
        /// Selects the "Ending" play point on the Menu layer, then publishes a refresh so the
        /// change is applied. StopEndingMusic mirrors this with a clear on the same layer.
        /// </summary>
        private void PlayEndingMusic()
        {
            Publish(new SetMusicCommand() {PlayPoint = "Ending", SoundLayer = SoundLayer.Menu});
            Publish(new RefreshMusicCommand(1f, 1.5f));
        }

        private void StopEndingMusic()
        {
            Publish(new ClearMusicCommand() {SoundLayer = SoundLayer.Menu});
            Publish(new RefreshMusicCommand(1f, 1.5f));
        }

        /// <summary>
        /// ScrollRect passes its normalized position, where (0,0) is the bottom-left end. Exact
        /// equality is needed, and nothing here hides the button again.
        /// </summary>
        private void OnCreditScrollValueChanged(Vector2 value)
        {
            if (value == Vector2.zero)
            {
                _btnClose.gameObject.SetActive(true);
            }
        }

        private void OnCloseBtnClicked()
        {
            // Hiding the button first keeps a second click from repeating the transition.
            _btnClose.gameObject.SetActive(false);
            GoToMainMenu();
        }

        /// <summary>
        /// Publish order is music stop, data reset with SavePersistentData, full save,
        /// EndingSceneEndEvent, status change to GameToMainMenu, then the unload of EndingScene and
        /// load of MainMenuScene behind a black screen.
        /// </summary>
        private void GoToMainMenu()
        {
            Debug.Log("GoToMainMenu");
            
            StopEndingMusic();
            
            Publish(new ResetGameDataCommand() {SavePersistentData = true});
            Publish(new SaveAllDataCommand());
            Publish(new EndingSceneEndEvent());
            Publish(new GameStatusChangeCommand() {NextStatus = GameStatus.GameToMainMenu});
            Publish(new SceneTransitionCommand()
            {
                UnloadSceneName = "EndingScene",
                LoadSceneName = "MainMenuScene",
                LoadingType = LoadingType.BlackScreen
            });
        }
    }
}
