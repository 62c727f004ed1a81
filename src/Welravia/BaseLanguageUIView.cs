/*
 * Drives a language-selection screen. Awake looks up the title, five language toggles and a close
 * button under PnlBackground, and Bind wires each toggle to its own handler and the button to the
 * close command. Each time the screen becomes active, the toggle matching Localization.Language is
 * switched on. Picking another language writes the new code to Localization.Language and to the
 * stored user info, then publishes LanguageChangedEvent. This view also listens for that event, so
 * its own title is re-localized along with the rest of the UI.
 */
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Welravia
{
    public class BaseLanguageUIView : BaseLanguageUIViewBase
    {
        private TMPro.TextMeshProUGUI _textTitle;
        private TMPro.TextMeshProUGUI _textCloseButton;
        private Toggle _toggleKorean;
        private Toggle _toggleEnglish;
        private Toggle _toggleJapanese;
        private Toggle _toggleGerman;
        private Toggle _toggleFrench;
        private Button _btnClose;

        protected override void Awake()
        {
            base.Awake();

            // Children are found by name under uiContainer, so renaming any of them in the prefab
            // makes Find return null and the following GetComponent call throw a
            // NullReferenceException.
            var pnlBackground = uiContainer.transform.Find("PnlBackground");
            var goGroup = pnlBackground.Find("ToggleGroupLanguage");
            _textTitle = pnlBackground.transform.Find("TextTitle").GetComponent<TMPro.TextMeshProUGUI>();
            _toggleKorean = goGroup.Find("ToggleKorean").GetComponent<Toggle>();
            _toggleEnglish = goGroup.Find("ToggleEnglish").GetComponent<Toggle>();
            _toggleJapanese = goGroup.Find("ToggleJapanese").GetComponent<Toggle>();
            _toggleGerman = goGroup.Find("ToggleGerman").GetComponent<Toggle>();
            _toggleFrench = goGroup.Find("ToggleFrench").GetComponent<Toggle>();
            _btnClose = pnlBackground.Find("BtnClose").GetComponent<Button>();
        }

        public override void Bind()
        {
            base.Bind();
            this.BindToggleToHandler(_toggleKorean, OnKoreanToggleSelected);
            this.BindToggleToHandler(_toggleEnglish, OnEnglishToggleSelected);
            this.BindToggleToHandler(_toggleJapanese, OnJapaneseToggleSelected);
            this.BindToggleToHandler(_toggleGerman, OnGermanToggleSelected);
            this.BindToggleToHandler(_toggleFrench, OnFrenchToggleSelected);
            this.BindButtonToHandler(_btnClose, () => { BaseLanguageUI.ExecuteClose(); });
        }

        protected override void Initialize()
        {
            base.Initialize();

            BaseLanguageUI.PopupType = PopupType.OnScreen;

            LocalizeUI();
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<OpenLanguageUICommand>().Subscribe(_ => { BaseLanguageUI.ExecuteShow(); })
                .DisposeWith(this);

            // This view publishes LanguageChangedEvent itself, so it also receives its own change
            // and refreshes the title after every switch.
            this.OnEvent<LanguageChangedEvent>().Subscribe(_ => { LocalizeUI(); })
                .DisposeWith(this);
        }

        private void LocalizeUI()
        {
            // Text and text style are both looked up again on every call, so the title follows
            // whichever language is current when the event arrives.
            _textTitle.text =
                AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(
                    GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_MainMenu_Language_Header);

            AutoSingletonManager<ResourceManager>.Instance.SetTextStyleFromLocalization(_textTitle,
                GameDataEditor.GDEItemKeys.Game_LocalizedTextStyle_LocalStyle_UI_Pause_Title);
        }

        public override void OnActive()
        {
            base.OnActive();

            // The toggles are synced on every activation, because the language may have been
            // changed elsewhere since the screen was last shown.
            SetCurrentToggle();
        }

        private void SetCurrentToggle()
        {
            // The handled codes are kr, en, jp, ge and fr; any other value leaves every toggle as
            // it was. Setting isOn fires the bound handler, but that handler returns at once
            // because the code already matches.
            switch (Localization.Language)
            {
                case "kr":
                    _toggleKorean.isOn = true;
                    break;

                case "en":
                    _toggleEnglish.isOn = true;
                    break;

                case "jp":
                    _toggleJapanese.isOn = true;
                    break;

                case "ge":
                    _toggleGerman.isOn = true;
                    break;

                case "fr":
                    _toggleFrench.isOn = true;
                    break;
            }
        }

        private void OnKoreanToggleSelected(bool active)
        {
            // The active flag is only logged, not tested. The language comparison below is what
            // makes the handler do nothing when Korean is already current.
            Debug.Log($"[OnKoreanToggleSelected] {active}");
            if (string.Equals(Localization.Language, "kr")) return;
            // Localization.Language is set first, so the user info record and the event both
            // receive the new code. For example, switching from en puts kr in both places.
            Localization.Language = "kr";
            AutoSingletonManager<GDEHelper>
                    .Instance.GetData<GameDataEditor.GDEUser_InfoData>(GameDataEditor.GDEItemKeys.User_Info_User)
                    .Language =
                Localization.Language;
            // Subscribers, including this view's own LocalizeUI subscription, re-localize when
            // this event arrives.
            this.Publish(new LanguageChangedEvent { Language = Localization.Language });
        }

        private void OnEnglishToggleSelected(bool active)
        {
            Debug.Log($"[OnEnglishToggleSelected] {active}");
            // Same sequence as the Korean handler, using the code en.
            if (string.Equals(Localization.Language, "en")) return;
            Localization.Language = "en";
            AutoSingletonManager<GDEHelper>
                    .Instance.GetData<GameDataEditor.GDEUser_InfoData>(GameDataEditor.GDEItemKeys.User_Info_User)
                    .Language =
                Localization.Language;
            this.Publish(new LanguageChangedEvent { Language = Localization.Language });
        }

        private void OnJapaneseToggleSelected(bool active)
        {
            Debug.Log($"[OnJapaneseToggleSelected] {active}");
            // Same sequence as the Korean handler, using the code jp.
            if (string.Equals(Localization.Language, "jp")) return;
            Localization.Language = "jp";
            AutoSingletonManager<GDEHelper>
                    .Instance.GetData<GameDataEditor.GDEUser_InfoData>(GameDataEditor.GDEItemKeys.User_Info_User)
                    .Language =
                Localization.Language;
            this.Publish(new LanguageChangedEvent { Language = Localization.Language });
        }

        private void OnGermanToggleSelected(bool active)
        {
            Debug.Log($"[OnGermanToggleSelected] {active}");
            // Same sequence as the Korean handler, using the code ge.
            if (string.Equals(Localization.Language, "ge")) return;
            Localization.Language = "ge";
            AutoSingletonManager<GDEHelper>
                    .Instance.GetData<GameDataEditor.GDEUser_InfoData>(GameDataEditor.GDEItemKeys.User_Info_User)
                    .Language =
                Localization.Language;
            this.Publish(new LanguageChangedEvent { Language = Localization.Language });
        }

        private void OnFrenchToggleSelected(bool active)
        {
            Debug.Log($"[OnFrenchToggleSelected] {active}");
            // Same sequence as the Korean handler, using the code fr.
            if (string.Equals(Localization.Language, "fr")) return;
            Localization.Language = "fr";
            AutoSingletonManager<GDEHelper>
                    .Instance.GetData<GameDataEditor.GDEUser_InfoData>(GameDataEditor.GDEItemKeys.User_Info_User)
                    .Language =
                Localization.Language;
            this.Publish(new LanguageChangedEvent { Language = Localization.Language });
        }
    }
}
