/*
 * Drives the guide popup, the last step of the intro chain. It opens on
 * OpenWelraViaGuidePopupCommand, and its single OK button closes it and publishes
 * FinishWelraViaGuidePopupEvent, on which IntroRootView starts loading the main menu. Nothing is
 * stored, so IntroRootView opens it on every pass through the chain.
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
    public class WelraViaGuidePopupView : WelraViaGuidePopupViewBase
    {
        #region Private Variables

        Button _okButton = null;        

        #endregion

        #region Protected Methods

        protected override void Awake()
        {
            base.Awake();

            // Finds the child named Button, the same name WarningPopupView looks up in its own
            // container.
            _okButton = uiContainer.transform.Find("Button").GetComponent<Button>();            

            _uiDepthChangedAction = null;  
        }

        override protected void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<OpenWelraViaGuidePopupCommand>()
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

            _okButton.BindButtonToHandler(this, OnOkButtonClicked);
        }

        #endregion

        #region Private Methods

        void OnOkButtonClicked()
        {            
            this.ExecuteClose();

            this.Publish(new FinishWelraViaGuidePopupEvent());
        }

        #endregion

    }
}
