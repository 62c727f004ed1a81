using UnityEngine;
using UnityEngine.UI;
using uFrame.MVVM.Views;
using uFrame.MVVM;
using uFrame.Kernel;
using UniRx;
using UnityEngine.Purchasing;
using System;
using UFrame.IGSystem;
using RespData;
using WelraviaDataCacheSystem;
using CodeStage.AntiCheat.ObscuredTypes;
#if UNITY_EDITOR
using PlayerPref = UnityEngine.PlayerPrefs;
#endif

namespace Welravia
{
    public class StreamerWarningPopupView : StreamerWarningPopupViewBase
    {
        Button _okButton;


        /// <summary>
        /// This method is called when this instance is first initialized. It's used for first-time initialization of variables...
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _okButton = uiContainer.transform.Find("Button").GetComponent<Button>();

            _uiDepthChangedAction = null;
        }
        /// <summary>
        /// Do declarative bindings here...
        /// </summary>
        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_okButton, OnOkButtonClicked);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<OpenStreamerWarningPopupCommand>().Subscribe(_ => {
                                                                                              ExecuteShow();
                                                                                          }).DisposeWith(this);
        }
        void OnOkButtonClicked()
        {
            ObscuredPrefs.SetBool("Key_StreamerWarning", true);
            ExecuteClose();
            this.Publish(new FinishStreamerWarningPopupEvent());
        }



    }
}
