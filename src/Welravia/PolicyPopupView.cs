using UnityEngine;
using UnityEngine.UI;
using uFrame.MVVM.Views;
using uFrame.MVVM;
using uFrame.Kernel;
using UniRx;
using WelraviaDataCacheSystem;
using CodeStage.AntiCheat.ObscuredTypes;
#if UNITY_EDITOR
using PlayerPref = UnityEngine.PlayerPrefs;
#endif

namespace Welravia
{
    public class PolicyPopupView : PolicyPopupViewBase
    {
        Button _confirmButton;
        Toggle _termsOfServiceArgeeToggle;
        Toggle _privacyPolicyToggle;
        

        /// <summary>
        /// This method is called when this instance is first initialized. It's used for first-time initialization of variables...
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _confirmButton = uiContainer.transform.Find("ButtonConfirm").GetComponent<Button>();
            _termsOfServiceArgeeToggle = uiContainer.transform.Find("TermsOfServices/ScrollView/Agree/Toggle").GetComponent<Toggle>();
            _privacyPolicyToggle = uiContainer.transform.Find("PrivacyPolicy/ScrollView/Agree/Toggle").GetComponent<Toggle>();

            _confirmButton.interactable = false;

            _uiDepthChangedAction = null;
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<OpenPolicyPopupCommand>().Subscribe(_ => {
                                                                                              ExecuteShow();
                                                                                          }).DisposeWith(this);
        }
        /// <summary>
        /// Do declarative bindings here...
        /// </summary>
        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_confirmButton, OnConfirmButton);
            this.BindToggleToHandler(_termsOfServiceArgeeToggle, OnTermsOfServiceAgreeToggled);
            this.BindToggleToHandler(_privacyPolicyToggle, OnPrivacyPolicyAgreeToggled);

        }

        void OnTermsOfServiceAgreeToggled(bool active)
        {
            if (active && _privacyPolicyToggle.isOn)
            {
                _confirmButton.interactable = true;
            }
            else
            {
                _confirmButton.interactable = false;
            }
        }

        void OnPrivacyPolicyAgreeToggled(bool active)
        {
            if (active && _termsOfServiceArgeeToggle.isOn)
            {
                _confirmButton.interactable = true;
            }
            else
            {
                _confirmButton.interactable = false;
            }
        }


        void OnConfirmButton()
        {
            ObscuredPrefs.SetBool("Key_PolicyAgreement", true);
            ExecuteClose();
            this.Publish(new FinishPolicyPopupEvent());
        }

    }
}
