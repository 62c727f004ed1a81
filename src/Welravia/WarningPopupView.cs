/*
 * Drives the one-button trigger warning popup, which opens on OpenWarningPopupCommand. When
 * confirmed, it stores true under Key_TriggerWarningAgreement, closes, and publishes
 * FinishTriggerWarningPopupEvent, so IntroRootView moves on to the guide popup. There is no way to
 * decline: the popup stays until confirmed, and the stored flag skips it on later launches.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UniRx;
using uFrame.Kernel;
using uFrame.MVVM;

namespace Welravia
{
    public class WarningPopupView : WarningPopupViewBase
    {
        #region Private Variables

        Button _agreeButton = null;

        #endregion

        #region Protected Methods

        protected override void Awake()
        {
            base.Awake();

            // Looks up the child named Button and throws if that child is missing.
            _agreeButton = uiContainer.transform.Find("Button").GetComponent<Button>();            

            _uiDepthChangedAction = null;  
        }

        override protected void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<OpenWarningPopupCommand>()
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

            _agreeButton.BindButtonToHandler(this, OnAgreeClicked);
        }

        #endregion

        #region Private Methods

        void OnAgreeClicked()
        {            
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("Key_TriggerWarningAgreement", true);            
            this.ExecuteClose();

            this.Publish(new FinishTriggerWarningPopupEvent());
        }

        #endregion

    }
}
