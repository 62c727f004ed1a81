/*
 * Runs the promotion popup. It opens when a ShowOperaPromotionUICommand arrives, and can hide the
 * don't-show-again toggle first. A button opens an external link, and the toggle state is saved in
 * obscured prefs. Awake looks up the child controls by path, so they exist before Bind wires their
 * handlers.
 */
using UnityEngine;
using Welravia;
using UnityEngine.UI;
using UniRx;
using CodeStage.AntiCheat.ObscuredTypes;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;

namespace Welravia
{
    public class OperaPromotionUIView : OperaPromotionUIViewBase
    {
        private Button _closeButton;
        private Button _operaLinkButton;
        private Toggle _neverShowAgainToggle;

        protected override void Awake()
        {
            base.Awake();

            // These paths are fixed to the prefab hierarchy; if a child is renamed, Find returns
            // null and the GetComponent call throws.
            _closeButton = uiContainer.transform.Find("Panel/ButtonClose").GetComponent<Button>();
            _operaLinkButton = uiContainer.transform.Find("Panel/ButtonOperaLink").GetComponent<Button>();
            _neverShowAgainToggle = uiContainer.transform.Find("Panel/ToggleNeverShowAgain").GetComponent<Toggle>();
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_closeButton, ExecuteClose);
            this.BindButtonToHandler(_operaLinkButton, OnOperaLinkButtonClicked);
            this.BindToggleToHandler(_neverShowAgainToggle, OnNeverShowAgainToggled);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<ShowOperaPromotionUICommand>()
                .Subscribe((ShowOperaPromotionUICommand args) => {
                    // When the command sets HideNeverShowAgainOption, the toggle is hidden; the
                    // sequencer command always sets it to true.
                    ShowWithOption(args.HideNeverShowAgainOption);
                })
                .DisposeWith(this);
        }

        private void ShowWithOption(bool hideNeverShowAgainOption = false)
        {
            // Visibility is set before ExecuteShow, so the popup opens with the toggle already in
            // the requested state.
            _neverShowAgainToggle.gameObject.SetActive(!hideNeverShowAgainOption);

            ExecuteShow();
        }

        private void OnOperaLinkButtonClicked()
        {
            Application.OpenURL("https://opera-promotion.example/link");
        }

        private void OnNeverShowAgainToggled(bool isOn)
        {
            // The choice is written on every change, so unticking the toggle stores false again.
            ObscuredPrefs.SetBool("Key_KickstarterPopupNeverShowAgain", isOn);
        }
    }
}
