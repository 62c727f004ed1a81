/*
 * Drives the privacy policy popup that starts the intro consent chain. It opens on
 * OpenPolicyPopupCommand and offers links to the policy and terms pages, plus agree and disagree
 * buttons. Agreeing stores true under Key_PolicyAgreement, closes the popup and publishes
 * FinishPolicyPopupEvent, so IntroRootView goes on to the GDPR or warning step. Disagreeing stores
 * false, closes the popup and shows it again after 0.5 seconds, so the player cannot get past it
 * without agreeing. The link buttons only open an external page chosen by Localization.Language.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UniRx;
using uFrame.Kernel;
using uFrame.MVVM;
using PixelCrushers.DialogueSystem;

namespace Welravia
{
    public class PrivacyPolicyPopupView : PrivacyPolicyPopupViewBase
    {
        #region Private Variables

        Button _policyButton = null;
        Button _termsofserviceButton = null;
        Button _agreeButton = null;
        Button _disagreeButton = null;

        #endregion

        #region Protected Methods

        protected override void Awake()
        {
            base.Awake();

            // Buttons are found by child name under uiContainer, and a missing child makes
            // GetComponent throw.
            _policyButton = uiContainer.transform.Find("ButtonPrivacyPolicy").GetComponent<Button>();
            _termsofserviceButton = uiContainer.transform.Find("ButtonTermsOfService").GetComponent<Button>();
            _agreeButton = uiContainer.transform.Find("ButtonAgree").GetComponent<Button>();
            _disagreeButton = uiContainer.transform.Find("ButtonDisagree").GetComponent<Button>();

            // Set after base.Awake(), so the value the base stored here is replaced with null.
            _uiDepthChangedAction = null;  
        }

        override protected void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<OpenPolicyPopupCommand>()
            .Subscribe(_ =>
            {
                ExecuteShow();
            })
            .DisposeWith(this);
        }

        #endregion

        #region Public Override Methods

        public override void Bind()
        {
            base.Bind();

            _policyButton.BindButtonToHandler(this, OnPrivacyPolicyClicked);
            _termsofserviceButton.BindButtonToHandler(this, OnTermsofServiceClicked);
            _agreeButton.BindButtonToHandler(this, OnAgreeClicked);
            _disagreeButton.BindButtonToHandler(this, OnDisagreeClicked);
        }

        #endregion

        #region Private Methods

        void OnAgreeClicked()
        {            
            // The stored flag makes ShowIntroPopupProcess skip this popup on later launches.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("Key_PolicyAgreement", true);            
            ExecuteClose();

            this.Publish(new FinishPolicyPopupEvent());
        }

        void OnDisagreeClicked()
        {            
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("Key_PolicyAgreement", false);            
            this.ExecuteClose();

            // The reopen delay runs as a coroutine on this view, so it ends with the view's
            // lifetime.
            this.StartCoroutine(ShowPopupAgain());            
        }

        IEnumerator ShowPopupAgain()
        {            
            yield return new WaitForSeconds(0.5f);
            ExecuteShow();
        }

        void OnPrivacyPolicyClicked()
        {
            string url = string.Empty;
            // Only "kr" selects the kor policy page; any other value, null included, selects the
            // eng one.
            if (string.Equals(Localization.Language, "kr"))
            {
                url = "http://studio.example/home/privacy-policy-kor.html";
            }
            else
            {
                url = "http://studio.example/home/privacy-policy-eng.html";
            }

            Application.OpenURL(url);
        }

        void OnTermsofServiceClicked()
        {
            string url = string.Empty;
            // The same language rule as the policy link picks the kor or eng terms page.
            if (string.Equals(Localization.Language, "kr"))
            {
                url = "http://studio.example/home/terms-of-service-kor.html";
            }
            else
            {
                url = "http://studio.example/home/terms-of-service-eng.html";
            }

            Application.OpenURL(url);
        }

        #endregion
    }
}
