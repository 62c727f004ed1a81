/*
 * Drives a HUD button that offers a rewarded ad behind a cooldown. Awake caches the button and its
 * two text children and hides the container. Initialize shows the HUD unless either of two package
 * products is recorded as purchased, and OnActive loads the crown reward and starts a
 * once-per-second countdown that keeps the button disabled until the remaining time from the
 * stored last-watch date runs out. A click checks connectivity, opens a confirmation popup, and on
 * yes publishes an ad request; its success callback grants crowns, stores a new watch date and
 * restarts the countdown.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameDataEditor;
using System;
using System.Collections;
using System.Text;
using TMPro;
using uFrame.Json;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Welravia
{
    public class AdsHUDView : AdsHUDViewBase
    {
        private Button _hudButton;
        private TextMeshProUGUI _hudButtonNameText;
        private TextMeshProUGUI _timeRemainingText;
        /// <summary>
        /// Handle of the running countdown, kept so StartTimer, StopTimer and the success callback
        /// can stop the previous coroutine before starting another.
        /// </summary>
        private Coroutine _adsTimeWaitingCoroutine;
        /// <summary>
        /// Crown amount shown in the popup footer, refreshed by SetRewardCrown on each activation.
        /// </summary>
        private int _rewardCrown;

        private StringBuilder _updateTimerStringBuilder = new StringBuilder();

        protected override void Awake()
        {
            base.Awake();

            _hudButton = uiContainer.GetComponent<Button>();
            _hudButtonNameText = uiContainer.transform.Find("TextName").GetComponent<TextMeshProUGUI>();
            _timeRemainingText = uiContainer.transform.Find("TextTimeRemaining").GetComponent<TextMeshProUGUI>();

            // Hidden at wake-up, before Initialize decides whether to show the HUD.
            uiContainer.gameObject.SetActive(false);
        }

        public override void Bind()
        {
            base.Bind();
            this.BindButtonToHandler(_hudButton, OnAdsHUDButtonClicked);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // Each subscription is gated on IsActive so a hidden HUD ignores the event, and
            // DisposeWith ties the subscription's lifetime to this view.
            this.OnEvent<IAPHelper.PurchasedStorePackageProductEvent>()
                .Where(_ => BaseUI.IsActive)
                .Where(a =>
                    string.Equals(a.storeProductID, "com.example.app.package1", StringComparison.Ordinal) ||
                    string.Equals(a.storeProductID, "com.example.app.package1dc", StringComparison.Ordinal))
                .Subscribe(_ => ExecuteClose())
                .DisposeWith(this);

            // The timer restarts when status returns to Normal and stops for any other status; a
            // restart re-reads the stored date, so time that passed while stopped still counts.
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

        protected override void Initialize()
        {
            base.Initialize();

            // The HUD is shown only when neither product is recorded as purchased.
            if (!EncryptedStorage.IsNCIAPProductPurchased("IAP_Package_1")
                && !EncryptedStorage.IsNCIAPProductPurchased("IAP_Package_1_DC"))
            {
                ExecuteShow();
            }
        }

        public override void OnActive()
        {
            // Does not call base.OnActive; each activation reloads the reward amount and restarts
            // the countdown.
            Setup();
        }

        public override void OnInactive()
        {
            base.OnInactive();
            StopTimer();
            // The button was taken from the container in Awake, so this hides the container's own
            // object.
            _hudButton.gameObject.SetActive(false);
        }

        public override void ShowExecuted(ShowCommand command)
        {
            if (!BaseUI.IsActive) BaseUI.IsActive = true;
        }

        public override void CloseExecuted(CloseCommand command)
        {
            BaseUI.IsActive = false;
        }

        // Private methods

        private void Setup()
        {
            SetRewardCrown();
            StartTimer();
        }

        private void SetRewardCrown()
        {
            // Reads the crown amount from the ads entry of the repeatable-reward data;
            // RewardSuccessCallback reads the same entry again when granting.
            var data = new GDEGame_RepeatableRewardProductData(GDEItemKeys.Game_RepeatableRewardProduct_R_Reward_Ads);
            _rewardCrown = data.rewardCrown;
        }

        private void StartTimer()
        {
            // Stops any running countdown so two coroutines never write the text at once.
            if (_adsTimeWaitingCoroutine != null) StopCoroutine(_adsTimeWaitingCoroutine);
            _adsTimeWaitingCoroutine = StartCoroutine(UpdateAdsWaitingTimer());
        }

        IEnumerator UpdateAdsWaitingTimer()
        {
            var timespan = GetAdsWaitingTimeSpan();
            var sb = new StringBuilder();

            // While waiting, the button is disabled, the time text is shown and the name text is
            // hidden; the code after the loop restores the opposite state.
            _hudButton.interactable = false;
            _timeRemainingText.gameObject.SetActive(true);
            _hudButtonNameText.gameObject.SetActive(false);

            // Loops while any positive time remains, re-reading it each tick rather than
            // decrementing it. If no time remains at the start, the button is enabled at once.
            // Example: 4 min 7 s left shows "04:07"; only the Minutes and Seconds parts are
            // formatted.
            while (timespan.TotalSeconds > Double.Epsilon)
            {
                sb.Clear();
                sb.AppendFormat("{0:D2}:{1:D2}", timespan.Minutes, timespan.Seconds);
                _timeRemainingText.text = sb.ToString();
                // The realtime wait keeps ticking regardless of Time.timeScale.
                yield return new WaitForSecondsRealtime(1f);
                timespan = GetAdsWaitingTimeSpan();
            }

            _timeRemainingText.gameObject.SetActive(false);
            _hudButtonNameText.gameObject.SetActive(true);
            _hudButton.interactable = true;
        }

        private TimeSpan GetAdsWaitingTimeSpan()
        {
            // Parses the stored date string with Convert.ToDateTime, which throws FormatException
            // on unparsable text, and passes it with 10d to MMTools.GetTimeRemainingTimespan.
            return MMTools.GetTimeRemainingTimespan(Convert.ToDateTime(ObscuredPrefs.GetString("Key_LastWatchAdsDate")), 10d);
        }

        private void StopTimer()
        {
            if (_adsTimeWaitingCoroutine != null) StopCoroutine(_adsTimeWaitingCoroutine);
            // Only hides the time text; the button's interactable flag and name text keep whatever
            // the coroutine last set.
            _timeRemainingText.gameObject.SetActive(false);
        }

        private void OnAdsHUDButtonClicked()
        {
            // The popup opens only when the connectivity check succeeds; no failure callback is
            // given.
            StartCoroutine(MMHelper.Instance.ValidateInternetConnect(
                ShowAdsPopup,
                null
            ));

        }

        private void ShowAdsPopup()
        {
            uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand
            {
                Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Ads),
                Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_AdsPopup_Desc),
                Footer1 = string.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_RewardWithCrownIcon), _rewardCrown),
                YesCallback = RequestAds,
                YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_WatchAds),
                NoDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
            });

        }

        void RequestAds()
        {
            // Disabled at once so a second request can't be sent; it is re-enabled on connectivity
            // failure or by RewardFailCallback.
            _hudButton.interactable = false;

            StartCoroutine(MMHelper.Instance.ValidateInternetConnect(
                () =>
                {
                    this.Publish(new RequestAdsCommand
                    {
                        CallbackOnSuccess = RewardSuccessCallback,
                        CallbackOnFail = RewardFailCallback
                    });
                },
                () =>
                {
                    _hudButton.interactable = true;
                }));
        }

        private void RewardSuccessCallback()
        {
            var gdeData = new GDEGame_RepeatableRewardProductData(GDEItemKeys.Game_RepeatableRewardProduct_R_Reward_Ads);
            var crownAmount = gdeData.rewardCrown;

            EncryptedStorage.IncreaseCurrency(crownAmount);
            // Stamps the current local time as the last-watch date, so the restarted countdown
            // begins a full cooldown.
            EncryptedStorage.SetDateTime("Key_LastWatchAdsDate", DateTime.Now);

            if (_adsTimeWaitingCoroutine != null) StopCoroutine(_adsTimeWaitingCoroutine);
            _adsTimeWaitingCoroutine = StartCoroutine(UpdateAdsWaitingTimer());

        }

        private void RewardFailCallback()
        {
            _hudButton.interactable = true;
        }
    }
}
