/*
 * Shows a popup for a crown event. When an OpenCrownEventPopupUICommand arrives, the view stores
 * the event data and shows itself. On activation it fills the reward label and enables the receive
 * button only if the goal was achieved; otherwise it runs a countdown coroutine that updates once
 * a second. Clicking receive credits the crown reward, saves the data, stops the countdown and
 * publishes reward and end events.
 */
using System;
using System.Collections;
using System.Text;
using GameDataEditor;
using TMPro;
using uFrame.MVVM.Views;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using uFrame.MVVM.Bindings;
using uFrame.Kernel;

namespace Welravia
{
    public class CrownEventPopupUIView : CrownEventPopupUIViewBase
    {
        private Button _receiveButton;
        private TextMeshProUGUI _crownText;
        private Transform _timeRemaining;
        private TextMeshProUGUI _timeRemainingText;
        private Coroutine _updateTimerCoroutine;
        private Image _disableButtonImage;
        /// <summary>
        /// Event data read by Setup, the timer and the receive handler. It is replaced by each open
        /// command and mutated here when the reward is granted.
        /// </summary>
        private GDEGame_CrownEventData _crownEventGDEData;
        private Button _closeButton;

        protected override void Awake()
        {
            base.Awake();

            // These paths are resolved under uiContainer once. If a path is missing, Find returns
            // null and the chained call throws, so the prefab must keep this layout.
            _timeRemaining          = uiContainer.transform.Find("PanelBackground/TimeRemaining");
            _timeRemainingText      = _timeRemaining.Find("TextTimeRemaining").GetComponent<TextMeshProUGUI>();
            _receiveButton          = uiContainer.transform.Find("PanelBackground/ReceiveButton").GetComponent<Button>();
            _crownText              = _receiveButton.transform.Find("Text").GetComponent<TextMeshProUGUI>();
            _disableButtonImage     = _receiveButton.transform.Find("ImageDisable").GetComponent<Image>();
            _closeButton            = uiContainer.transform.Find("PanelBackground/CloseButton").GetComponent<Button>();
        }

        public override void Bind()
        {
            base.Bind();
            this.BindButtonToHandler(_receiveButton, () => OnReceiveButtonClicked());
            this.BindButtonToHandler(_closeButton, ()=>ExecuteClose());
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();
            this.OnEvent<OpenCrownEventPopupUICommand>().Subscribe(a =>
            {
                // The data is stored before showing, because Setup reads it in OnActive and has no
                // other source.
                _crownEventGDEData = a.CrownEventGDEData;
                this.ExecuteShow();

            }).DisposeWith(this);
        }

        public override void OnActive()
        {
            base.OnActive();

            Setup();
            this.Publish(default(ShowCurrencyUICommand));
        }

        public override void OnInactive()
        {
            base.OnInactive();

            // Stopping the coroutine here keeps it from writing the label while the popup is
            // inactive.
            StopTimer();
        }

        private void Setup()
        {
            _crownText.text = string.Format("<sprite name=\"Gold\"> {0}", _crownEventGDEData.rewardCrown);
            // Until the goal is achieved, the button stays disabled and a countdown runs; once it
            // is achieved, no countdown starts.
            SetReceiveButtonInteractable(_crownEventGDEData.didAchieveGoal);
            if (!_crownEventGDEData.didAchieveGoal)
            {
                StartTimer();
            }
        }
        
        #region Timer
        private void StartTimer()
        {
            // Stopping any running loop first means two coroutines never write the same label.
            if (_updateTimerCoroutine != null)
            {
                StopCoroutine(_updateTimerCoroutine);
            }
            _updateTimerCoroutine = StartCoroutine(UpdateTimer());
        }

        private IEnumerator UpdateTimer()
        {
            // Remaining time is recomputed from the start date and period on every tick rather
            // than decremented, so waits longer than one second don't add up to error.
            var timespan = MMTools.GetTimeRemainingTimespan(Convert.ToDateTime(_crownEventGDEData.crownEventStartDate), _crownEventGDEData.periodMinute);
            StringBuilder sb = new StringBuilder();
            _timeRemaining.gameObject.SetActive(true);
            // The loop exits once the remaining time is zero or negative, and the label is then
            // hidden.
            while (timespan.TotalSeconds > double.Epsilon)
            {
                sb.Clear();
                // Only the Hours component is shown, not total hours; 1h 5m 9s left renders as
                // 1:05:09.
                sb.AppendFormat("{0}:{1:D2}:{2:D2}", timespan.Hours, timespan.Minutes, timespan.Seconds);
                _timeRemainingText.text = sb.ToString();
                yield return new WaitForSecondsRealtime(1f);
                timespan = MMTools.GetTimeRemainingTimespan(Convert.ToDateTime(_crownEventGDEData.crownEventStartDate), _crownEventGDEData.periodMinute);
            }
            _timeRemaining.gameObject.SetActive(false);
        }

        private void StopTimer()
        {
            if (_updateTimerCoroutine != null)
            {
                StopCoroutine(_updateTimerCoroutine);
            }
            _timeRemaining.gameObject.SetActive(false);
        }
        #endregion

        private void OnReceiveButtonClicked()
        {
            // The reward flag is set and saved only if the currency increase succeeds. The button
            // is disabled and both events are published either way.
            if (EncryptedStorage.IncreaseCurrency(_crownEventGDEData.rewardCrown))
            {
                _crownEventGDEData.didGetReward = true;
                GDEDataManager.Save();
            }

            StopTimer();
            SetReceiveButtonInteractable(false);
            // GetReward carries the event data; End follows immediately without it.
            this.Publish(new CrownEventEvent { CrownEventState = CrownEventState.GetReward, CrownEventGDEData = _crownEventGDEData });
            this.Publish(new CrownEventEvent { CrownEventState = CrownEventState.End });
        }

        private void SetReceiveButtonInteractable(bool active)
        {
            _receiveButton.interactable = active;
            // The overlay image is visible exactly when the button is disabled.
            _disableButtonImage.gameObject.SetActive(!active);
        }
    }
}
