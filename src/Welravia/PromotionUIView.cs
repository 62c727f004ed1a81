/*
 * Shows a promotion popup with a purchase button and a countdown of how long the promotion has
 * left. Awake finds the button and countdown widgets under uiContainer by path, Bind routes the
 * button to a purchase request, and SubscribeEvent shows the popup on an open command and reacts
 * to one specific non-consumable purchase event. Each time the view becomes active it refreshes
 * the button from the stored purchase state and starts a coroutine that rewrites the countdown
 * once per second until the remaining time reaches zero. Going inactive or that purchase event
 * stops the coroutine.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Welravia;

namespace Welravia
{

    public class PromotionUIView : PromotionUIViewBase
    {
        private Button _purchaseButton;
        private Transform _promotionTimeRemaining;
        private TextMeshProUGUI _promotionTimeRemainingText;

        public PromotionUIView()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            // If any of these child paths is missing, Find returns null and the chained
            // GetComponent or Find call throws.
            this._purchaseButton = this.uiContainer.transform.Find("PanelBackground/BottomBackground/PurchaseButton").GetComponent<Button>();
            _promotionTimeRemaining = uiContainer.transform.Find("PanelBackground/BottomBackground/PromotionTimeRemaining");
            _promotionTimeRemainingText = _promotionTimeRemaining.Find("TextTimeRemaining").GetComponent<TextMeshProUGUI>();
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(this._purchaseButton, OnPurchaseButtonClicked);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            Debug.Log("SubscribeEvent");

            this.OnEvent<OpenPromotionUICommand>().Subscribe(_ =>
            {
                ExecuteShow();
            }).DisposeWith(this);

            // Only purchase events whose product ID equals this exact string refresh the button
            // and stop the countdown; all other purchases are filtered out.
            this.OnEvent<EncryptedStorage.IAPPurchasedNonConsumableProductEvent>().Where(a =>
            {
                return string.Equals(a.productID, "dorvivex.jekyllandhyde.package1");
            }).Subscribe(_ =>
            {
                OnPurchasePromotionProduct();
            }).DisposeWith(this);
        }

        protected override void Initialize()
        {
            base.Initialize();

            PromotionUI.PopupType = PopupType.OnScreen;
        }

        public override void OnActive()
        {
            base.OnActive();

            // The button state is re-read on every activation, so a purchase recorded while the
            // popup was hidden is reflected when it reopens.
            SetPurchaseButtonInteractable();

            StartCoroutine(UpdatePromotionTimer());
        }
        public override void OnInactive()
        {
            base.OnInactive();

            // StopAllCoroutines stops every coroutine on this component, including the countdown;
            // OnActive starts a fresh one next time.
            StopAllCoroutines();
        }

        private void OnPurchasePromotionProduct()
        {
            SetPurchaseButtonInteractable();
            StopPromotionTimer();
        }

        private void SetPurchaseButtonInteractable()
        {
            // The button stays clickable only while the package is not yet recorded as purchased.
            this._purchaseButton.interactable = !EncryptedStorage.Instance.IsPurchased(GameDataEditor.GDEItemKeys.Game_NonConsumableIAPProduct_NC_IAP_Package_1_DC);
        }

        private IEnumerator UpdatePromotionTimer()
        {
            var sb = new StringBuilder();

            // The remaining time is fetched again from storage after each wait rather than counted
            // down locally, so the text tracks the stored value.
            var timespan = EncryptedStorage.Instance.GetPromotionTimeRemainingTimespan();

            // If the remaining time is already zero or negative, the loop is skipped and the label
            // is hidden again at once.
            this._promotionTimeRemaining.gameObject.SetActive(true);

            while (timespan.TotalSeconds > 0)
            {
                Debug.Log("TimeSpan gogo");

                sb.Clear();
                // Hours come from TotalHours, so spans over a day keep counting hours: 1 day 2 h 3
                // min 4 s shows as 26:03:04.
                sb.AppendFormat("{0}:{1:D2}:{2:D2}", (int)timespan.TotalHours, timespan.Minutes, timespan.Seconds);
                this._promotionTimeRemainingText.text = sb.ToString();

                // A realtime wait keeps the one-second tick independent of Time.timeScale.
                yield return new WaitForSecondsRealtime(1f);

                timespan = EncryptedStorage.Instance.GetPromotionTimeRemainingTimespan();
            }

            this._promotionTimeRemaining.gameObject.SetActive(false);
        }

        private void StopPromotionTimer()
        {
            StopAllCoroutines();

            this._promotionTimeRemaining.gameObject.SetActive(false);
        }

        private void OnPurchaseButtonClicked()
        {
            // This check ensures no purchase request is sent for a package already marked as
            // owned.
            if (!EncryptedStorage.Instance.IsPurchased(GameDataEditor.GDEItemKeys.Game_NonConsumableIAPProduct_NC_IAP_Package_1_DC))
            {
                EncryptedStorage.Instance.BuyMarketProduct("dorvivex.jekyllandhyde.package1dc");
            }
        }
    }

}
