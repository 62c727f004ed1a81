/*
 * Shows a HUD button with a countdown for a timed crown event and keeps it in step with the
 * event's state. A ShowCrownEventHUDCommand supplies the event data and shows the HUD, and
 * activation starts the countdown unless the goal is already achieved. CrownEventEvent and
 * GameStatusChangedEvent subscriptions close the HUD, stop the timer, or restart it when the game
 * returns to normal status. When time runs out the coroutine publishes TimeOut and then End, and a
 * click opens the event popup with the same data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;
using System;
using System.Text;
using uFrame.MVVM.Bindings;
using uFrame.Kernel;
using UniRx;
using GameDataEditor;

namespace Welravia
{
    public class CrownEventHUDView : CrownEventHUDViewBase
    {
        /// <summary>
        /// Button on uiContainer itself, so hiding its GameObject hides the whole HUD, text
        /// included.
        /// </summary>
        private Button _hudButton;
        private TextMeshProUGUI _timeRemainingText;

        private Coroutine   _updateTimerCoroutine;
        /// <summary>
        /// Set by ShowCrownEventHUDCommand and read by Setup, the timer, the click handler and the
        /// status filter. It must be assigned before the view activates.
        /// </summary>
        private GDEGame_CrownEventData _crownEventGDEData;

        protected override void Awake()
        {
            base.Awake();
            
            _hudButton          = uiContainer.GetComponent<Button>();
            _timeRemainingText  = uiContainer.transform.Find("TextTimeRemaining").GetComponent<TextMeshProUGUI>();
        }

        public override void Bind()
        {
            base.Bind();
            
            this.BindButtonToHandler(_hudButton, OnCrownEventHUDButtonClicked);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<ShowCrownEventHUDCommand>()
                .Subscribe( a =>
                {
                    _crownEventGDEData = a.CrownEventGDEData;

                    ExecuteShow();
                }).DisposeWith(this);
            
            // The TimeOut published by this view's own timer also arrives here and closes the HUD
            // while it is active.
            this.OnEvent<CrownEventEvent>()
                .Where(_ => BaseUI.IsActive) 
                .Where(a => a.CrownEventState ==CrownEventState.GetReward   || 
                            a.CrownEventState == CrownEventState.TimeOut)
                .Subscribe( _=>
                {
                    ExecuteClose();
                }).DisposeWith(this);
            
            this.OnEvent<CrownEventEvent>()
                .Where(_ => BaseUI.IsActive)
                .Where(a => a.CrownEventState == CrownEventState.AchieveGoal)
                .Subscribe(_ =>
                {
                    StopTimer();
                }).DisposeWith(this);
            
            // Restarts the countdown when the game returns to normal status, but only while the
            // goal is unmet. The remaining time is recomputed from the start date, so time spent
            // in other states is not added back.
            this.OnEvent<GameStatusChangedEvent>()
                .Where(_ => BaseUI.IsActive)
                .Where(a => a.Status == GameStatus.Normal)
                .Where(_ => _crownEventGDEData.didAchieveGoal == false)
                .Subscribe(_ =>
                {
                    StartTimer();
                }).DisposeWith(this);
            
            
            this.OnEvent<GameStatusChangedEvent>()
                .Where(_ => BaseUI.IsActive)
                .Where(a => a.Status != GameStatus.Normal)
                .Subscribe(_ =>
                {
                    StopTimer();
                }).DisposeWith(this);
        }

        public override void OnActive()
        {
            Setup();
        }

        public override void OnInactive()
        {
            base.OnInactive();
            
            StopTimer();
            _hudButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Show only raises BaseUI.IsActive and Close lowers it. The event subscriptions above are
        /// gated on this flag.
        /// </summary>
        public override void ShowExecuted(ShowCommand command)
        {
            if (BaseUI.IsActive == false)
            {
                BaseUI.IsActive = true;
            }
        }

        public override void CloseExecuted(CloseCommand command)
        {
            BaseUI.IsActive = false;
        }

        private void Setup()
        {
            //  보상획득에 성공하지 못했을 때 타이머를 가동한다.
            if (_crownEventGDEData.didAchieveGoal == false)
            {
                StartTimer();
            }
            else
            {
                _timeRemainingText.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Stops any earlier countdown first, so only one coroutine updates the text.
        /// </summary>
        private void StartTimer()
        {

            if (_updateTimerCoroutine != null)
            {
                StopCoroutine(_updateTimerCoroutine);
            }
            _updateTimerCoroutine = StartCoroutine(UpdateTimer());
        }

        private IEnumerator UpdateTimer()
        {
            // Remaining time comes from the event start date and its period in minutes. It is
            // recomputed after each one-second real-time wait instead of being decremented.
            TimeSpan timespan = MMTools.GetTimeRemainingTimespan(Convert.ToDateTime(_crownEventGDEData.crownEventStartDate), _crownEventGDEData.periodMinute);
            var sb = new StringBuilder();
            
            //  처음에 타이머 텍스트와 버튼을 활성화한다.
            _timeRemainingText.gameObject.SetActive(true);
            _hudButton.gameObject.SetActive(true);

            //  이벤트 유효기간 동안 남은 시간을 1초마다 표시한다.
            while (timespan.TotalSeconds > double.Epsilon)
            {
                sb.Clear();
                // Hours, then two-digit minutes and seconds. For example, 1 hour 5 minutes 9
                // seconds shows as 1:05:09.
                sb.AppendFormat("{0}:{1:D2}:{2:D2}", timespan.Hours, timespan.Minutes, timespan.Seconds);
                _timeRemainingText.text = sb.ToString();
                yield return new WaitForSecondsRealtime(1f);

                timespan = MMTools.GetTimeRemainingTimespan(Convert.ToDateTime(_crownEventGDEData.crownEventStartDate), _crownEventGDEData.periodMinute);
            }

            //  유효기간이 지나면 텍스트와 버튼을 비활성화한다.
            _timeRemainingText.gameObject.SetActive(false);
            _hudButton.gameObject.SetActive(false);
            
            //  유효기간 지남 이벤트를 보낸다.
            Publish(new CrownEventEvent(){CrownEventState = CrownEventState.TimeOut, CrownEventGDEData = _crownEventGDEData});

            //  다시는 이벤트창이 열리지 않도록 종료 이벤트를 보낸다.
            Publish(new CrownEventEvent(){CrownEventState = CrownEventState.End});
        }

        /// <summary>
        /// Hides only the countdown text. The button stays visible, so after AchieveGoal the event
        /// popup can still be opened.
        /// </summary>
        private void StopTimer()
        {
            if (_updateTimerCoroutine != null)
            {
                StopCoroutine(_updateTimerCoroutine);
            }
            _timeRemainingText.gameObject.SetActive(false);
        }

        private void OnCrownEventHUDButtonClicked()
        {
            Publish(new OpenCrownEventPopupUICommand(){CrownEventGDEData = _crownEventGDEData});
        }

    }
}
