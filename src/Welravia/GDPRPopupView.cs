/*
 * Drives the GDPR consent popup, which opens when an OpenGDPRPopupCommand is published. Its three
 * buttons open a policy page, record agreement or record refusal. Agreement stores true under
 * Key_GDPRAgreement, closes the popup and publishes FinishGDPRPopupEvent, which IntroRootView uses
 * to continue its popup chain. Refusal stores false, closes the popup and reopens it half a second
 * later, so the chain moves on only after agreement.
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
    public class GDPRPopupView : GDPRPopupViewBase
    {
        #region Private Variables

        Button _privacyPolicyButton = null;
        Button _agreeButton = null;
        Button _disagreeButton = null;

        #endregion

        #region Protected Methods

        protected override void Awake()
        {
            base.Awake();

            // transform.Find returns null for a missing child, so a renamed child makes
            // GetComponent throw here.
            _privacyPolicyButton = uiContainer.transform.Find("ButtonPolicy").GetComponent<Button>();
            _agreeButton = uiContainer.transform.Find("ButtonAgree").GetComponent<Button>();
            _disagreeButton = uiContainer.transform.Find("ButtonDisagree").GetComponent<Button>();

            // Set after base.Awake(), so whatever the base stored here is replaced with null.
            _uiDepthChangedAction = null;  
        }

        override protected void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<OpenGDPRPopupCommand>()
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

            _privacyPolicyButton.BindButtonToHandler(this, OnPrivacyPolicyClicked);
            _agreeButton.BindButtonToHandler(this, OnAgreeClicked);
            _disagreeButton.BindButtonToHandler(this, OnDisagreeClicked);
        }

        #endregion

        #region Private Methods

        void OnPrivacyPolicyClicked()
        {
            string url = string.Empty;
            // Only language "kr" gets the kor page; every other value, null included, gets the eng
            // page.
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

        void OnAgreeClicked()
        {            
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("Key_GDPRAgreement", true);
            ExecuteClose();

            this.Publish(new FinishGDPRPopupEvent());
        }

        void OnDisagreeClicked()
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("Key_GDPRAgreement", false);            
            this.ExecuteClose();

            // The 0.5 second delay runs as a coroutine on this view, so the reopen stops if the
            // view is disabled or destroyed first.
            this.StartCoroutine(ShowPopupAgain());
        }

        IEnumerator ShowPopupAgain()
        {            
            yield return new WaitForSeconds(0.5f);
            ExecuteShow();
        }
        #endregion
    }
}
