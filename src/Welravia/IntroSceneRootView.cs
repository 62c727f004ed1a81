/*
 * Plays the intro sequence and then switches to the main menu. Awake caches the intro panel's
 * images and headphone notice. KernelLoaded starts StartIntro and sets the localized headphone
 * text. StartIntro launches ShowLogo and checks a finished flag once per frame. When the flag is
 * set, it publishes a transition that unloads IntroScene and loads MainMenuScene behind a black
 * screen.
 */
namespace Welravia
{
    using System.Collections.Generic;
    using UnityEngine;
    using uFrame.ECS;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using System.Collections;
    using UnityEngine.UI;
    using TMPro;

    public class IntroSceneRootView : IntroSceneRootViewBase
    {
        Transform _pnlIntro;

        Image _imgDorvivexLogo;
        Image _imgWelraviaLogo;

        GameObject _goHeadphone;
        float _timeBetweenLogo = 2f;
        float _timeHeadphoneDuration = 3f;
        const float _timeMinShowHeadphone = 3f;
        const float _timeMinShowWelraviaLogo = 3f;

        bool _isShowingLogoFinished;
        bool _isSettingGameFinished;

        TextMeshProUGUI _headphoneText;

        void Awake()
        {
            _pnlIntro = transform.Find("PnlIntro");
            _imgDorvivexLogo = _pnlIntro.Find("ImgDorvivexLogo").GetComponent<Image>();
            _imgWelraviaLogo = _pnlIntro.Find("ImgWelraviaLogo").GetComponent<Image>();
            _goHeadphone = _pnlIntro.Find("Headphone").gameObject;

            // The Welravia logo is enabled here so it stays visible until ShowLogo hides it after
            // the kernel loads.
            _imgWelraviaLogo.gameObject.SetActive(true);

            _headphoneText = _goHeadphone.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();

            Debug.Log("Kernel Loaded");

            StartCoroutine(StartIntro());

            // Setting the text after StartCoroutine still comes before the headphone object is
            // shown, which only happens after the first 2-second wait.
            _headphoneText.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Intro_Headphone);
        }

        IEnumerator StartIntro()
        {
            Debug.Log("StartIntro");

            StartCoroutine(ShowLogo());

            // ShowLogo flips this flag, so the transition waits for the whole logo and headphone
            // sequence.
            while (!_isShowingLogoFinished)
                yield return null;
            
            this.Publish(new SceneTransitionCommand()
            {
                UnloadSceneName = "IntroScene",
                LoadSceneName = "MainMenuScene",
                LoadingType = LoadingType.BlackScreen,
            });
        }

        private IEnumerator ShowLogo()
        {
            Debug.Log("ShowLogo");

            _imgWelraviaLogo.gameObject.SetActive(false);

            _imgDorvivexLogo.gameObject.SetActive(true);
            // With the current values, the Dorvivex logo shows for 2 seconds and the headphone
            // notice for 3, about 5 seconds in total.
            yield return new WaitForSeconds(_timeBetweenLogo);
            _imgDorvivexLogo.gameObject.SetActive(false);

            _goHeadphone.SetActive(true);
            yield return new WaitForSeconds(_timeHeadphoneDuration);

            _isShowingLogoFinished = true;

            Debug.Log("ShowLogo End");
        }
    }
}
