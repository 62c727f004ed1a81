/*
 * Shows a countdown badge for a timed promotion and opens the promotion popup when tapped. A
 * ShowPromotionHUDCommand stores the promotion data and shows the view. Activation then starts a
 * coroutine that reads the start date kept in ObscuredPrefs and redraws the remaining time every
 * real-time second. The view closes on a Purchase or TimeOut PromotionEvent, on a purchase of
 * the compatibility product, or on a ClosePromotionHUDCommand. While shown, it restarts the
 * countdown when the game returns to Normal status and pauses it otherwise. The promotion data
 * must be set before activation, since the timer and the click handler read it.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using GameDataEditor;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using uFrame.MVVM.Bindings;
using uFrame.Kernel;

namespace Welravia
{
    public class PromotionHUDView : PromotionHUDViewBase 
    {
        private StringBuilder _updateTimerStringBuilder = new StringBuilder();
        private GDEGame_PromotionData _promotionGDEData;
        private Button _hudButton;
        private TextMeshProUGUI _timeRemainingText;
        private Coroutine _updateTimerCoroutine;

        protected override void Awake()
        {
            base.Awake();
            
            _hudButton = uiContainer.GetComponent<Button>();
            _timeRemainingText = uiContainer.transform.Find("TextTimeRemaining").GetComponent<TextMeshProUGUI>();
        }

        public override void Bind()
        {
            base.Bind();
            
            this.BindButtonToHandler(_hudButton, OnPromotionHUDButtonClicked);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();
            
            this.OnEvent<ShowPromotionHUDCommand>()
                .Subscribe(a =>
                {
                    _promotionGDEData = a.PromotionGDEData;
                    ExecuteShow();
                })
                .DisposeWith(this);
            
            // The HUD also hears its own TimeOut from UpdateTimer here, so reaching zero closes
            // the view; End is not handled by this subscription.
            this.OnEvent<PromotionEvent>()
                .Where(_ => BaseUI.IsActive)
                .Where(a => 
                    a.PromotionEventState == PromotionEventState.Purchase ||
                    a.PromotionEventState == PromotionEventState.TimeOut)
                .Subscribe(_ => ExecuteClose())
                .DisposeWith(this);
            
            // Closes the badge when one of the compatibility products is bought, matched by exact,
            // case-sensitive product ID.
            this.OnEvent<IAPHelper.PurchasedStorePackageProductEvent>()
                .Where(_ => BaseUI.IsActive)
                .Where(a => _promotionGDEData.compatibilityStoreProductID.Contains(a.storeProductID))
                .Subscribe(_ => ExecuteClose())
                .DisposeWith(this);
            
            this.OnEvent<ClosePromotionHUDCommand>()
                .Subscribe(_ => ExecuteClose())
                .DisposeWith(this);
            
            // Both status filters check BaseUI.IsActive, so status changes while the view is
            // hidden neither start nor stop the timer.
            this.OnEvent<GameStatusChangedEvent>()
                .Where(_ => BaseUI.IsActive)
                .Where(a => a.Status == GameStatus.Normal)
                .Subscribe(_ => StartTimer())
                .DisposeWith(this);
            
            this.OnEvent<GameStatusChangedEvent>()
                .Where(_ => BaseUI.IsActive)
                .Where(a => a.Status != GameStatus.Normal)
                .Subscribe(_ => StopTimer())
                .DisposeWith(this);
        }

        public override void OnActive()
        {
            Setup();
        }

        public override void OnInactive()
        {
            base.OnInactive();
            
            // StopTimer hides only the time text, so the button is hidden separately on the next
            // line.
            StopTimer();
            _hudButton.gameObject.SetActive(false);
        }

        public override void ShowExecuted(ShowCommand command)
        {
            if (!BaseUI.IsActive)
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
            StartTimer();
        }

        /// <summary>
        /// Stops any running countdown first, so a restart after a status change leaves only one
        /// coroutine writing the text.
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
            // Remaining time comes from MMTools using the stored start date and periodMinute, and
            // is fetched again on each tick rather than decremented locally.
            var promotionStartDateTime = System.Convert.ToDateTime(ObscuredPrefs.GetString(_promotionGDEData.promotionStartDateOPKey));
            var timespan = MMTools.GetTimeRemainingTimespan(promotionStartDateTime, _promotionGDEData.periodMinute);
            
            _timeRemainingText.gameObject.SetActive(true);
            _hudButton.gameObject.SetActive(true);
            
            // Loops while any positive time remains; an already expired promotion skips straight
            // to hiding the badge and publishing.
            while (timespan.TotalSeconds > double.Epsilon)
            {
                _updateTimerStringBuilder.Clear();
                // Hours are unpadded, while minutes and seconds always take two digits; for
                // example, 1 h 5 min 9 s shows as 1:05:09.
                _updateTimerStringBuilder.AppendFormat("{0}:{1:D2}:{2:D2}", (int)timespan.TotalHours, timespan.Minutes, timespan.Seconds);

                _timeRemainingText.text = _updateTimerStringBuilder.ToString();
                
                // A real-time wait keeps the one-second pace even when Time.timeScale is changed.
                yield return new WaitForSecondsRealtime(1);
                
                timespan = MMTools.GetTimeRemainingTimespan(promotionStartDateTime, _promotionGDEData.periodMinute);
            }
            
            _timeRemainingText.gameObject.SetActive(false);
            _hudButton.gameObject.SetActive(false);
            
            // TimeOut is published before End, so listeners such as this view's own close handler
            // react to the timeout first.
            this.Publish(new PromotionEvent
            {
                PromotionEventState = PromotionEventState.TimeOut
            });
            
            this.Publish(new PromotionEvent
            {
                PromotionEventState = PromotionEventState.End
            });
        }

        /// <summary>
        /// Leaves the button visible, so the popup can still be opened while the countdown is
        /// paused.
        /// </summary>
        private void StopTimer()
        {
            if (_updateTimerCoroutine != null)
            {
                StopCoroutine(_updateTimerCoroutine);
            }
            
            _timeRemainingText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Passes the stored promotion data on to the popup, which opens only after its connection
        /// check.
        /// </summary>
        private void OnPromotionHUDButtonClicked()
        {
            this.Publish(new OpenPromotionPopupUICommand()
            {
                PromotionGDEData = _promotionGDEData
            });
        }
    }
}
