/*
 * Displays the promotion popup with regular and special prices, a countdown and a purchase button.
 * An OpenPromotionPopupUICommand stores the promotion data, then shows the view only after
 * MMHelper's connection check calls back. Activation fills both prices and starts a per-second
 * countdown read from the start date in ObscuredPrefs. When the promotion product's purchase event
 * arrives while the popup is shown, the timer stops, the button is locked with its purchased image
 * shown, and Purchase then End are published; the HUD badge uses Purchase to close. Unlike the
 * badge, this countdown only hides its panel at zero and publishes nothing.
 */
using System.Collections;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using GameDataEditor;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using uFrame.MVVM.Bindings;

namespace Welravia
{
    public class PromotionPopupUIView : PromotionPopupUIViewBase 
    {
        /// <summary>The Game_Promotion key this popup shows; PromotionPopupRootView activates the matching one.</summary>
        public string promotionGDEKey;
		private StringBuilder _updateTimerStringBuilder = new StringBuilder();
        private Button _purchaseButton;
        private Button _closeButton;
        private Transform _purchasedImage;
        private Transform _timeRemaining;
		private TextMeshProUGUI _timeRemainingText;
        private Coroutine _updateTimerCoroutine;
        
        private Text _originPriceText;
        private Text _specialPriceText;
        private GDEGame_PromotionData _promotionGDEData;

        protected override void Awake()
        {
            base.Awake();
            
            // These child paths must match the prefab hierarchy; Find returns null for a missing
            // path, and the later GetComponent calls would then throw.
            _timeRemaining = uiContainer.transform.Find("PanelBackground/Bottom/TimeRemaining");
			_timeRemainingText = _timeRemaining.Find("TextTimeRemaining").GetComponent<TextMeshProUGUI>();
            _purchaseButton = uiContainer.transform.Find("PanelBackground/Bottom/PurchaseButton").GetComponent<Button>();
            _purchasedImage = _purchaseButton.transform.Find("ImagePurchased");
            _closeButton = uiContainer.transform.Find("PanelBackground/CloseButton").GetComponent<Button>();
            _originPriceText = uiContainer.transform.Find("PanelBackground/Top/Price/StorePrice/Price/Text")
                .GetComponent<Text>();
            _specialPriceText = uiContainer.transform.Find("PanelBackground/Top/Price/SpecialPrice/Price/Text")
                .GetComponent<Text>();
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_purchaseButton, OnPurchaseButtonClicked);
            this.BindButtonToHandler(_closeButton, ExecuteClose);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();
            
            this.OnEvent<OpenPromotionPopupUICommand>()
                .Subscribe(a =>
                {
                    _promotionGDEData = a.PromotionGDEData;
                    // ExecuteShow is handed to the connection check as a callback instead of being
                    // called here, so showing waits for that coroutine.
                    StartCoroutine(AutoSingletonManager<MMHelper>.Instance.ValidateInternetConnect(ExecuteShow, null));
                })
                .DisposeWith(this);
            
            // Reads _promotionGDEData, which the open command sets before the view can become
            // active.
            this.OnEvent<IAPHelper.PurchasedStorePackageProductEvent>()
                .Where(_ => BaseUI.IsActive)
                .Where(a => string.Equals(a.storeProductID, _promotionGDEData.promotionStoreProductID))
                .Subscribe(_ => OnPurchasedPromotionProduct())
                .DisposeWith(this);
        }

        protected override void Initialize()
        {
            base.Initialize();
            PromotionPopupUI.PopupType = PopupType.OnScreen;
        }

        public override void OnActive()
        {
            base.OnActive();
            Setup();
        }
        
        public override void OnInactive()
        {
            base.OnInactive();
            StopTimer();
        }

        /// <summary>
        /// Prices are set before the timer starts, so both are refreshed on every activation from
        /// the data of the latest open command.
        /// </summary>
        private void Setup()
        {
            SetPrice();
            StartTimer();
        }

        private void SetPrice()
        {
            // The regular price comes from the comparison product and the special price from the
            // promotion product, both as text from IAPHelper.
            _originPriceText.text = IAPHelper.GetPriceText(_promotionGDEData.comparisonStoreProductID);
            _specialPriceText.text = IAPHelper.GetPriceText(_promotionGDEData.promotionStoreProductID);
        }
        
        private void StartTimer()
        {
            if (_updateTimerCoroutine != null)
            {
                StopCoroutine(_updateTimerCoroutine);
            }
            
            _updateTimerCoroutine = StartCoroutine(UpdateTimer());
        }

        /// <summary>
        /// Runs the same countdown as the HUD badge, computed from the same stored start date and
        /// periodMinute, so both show the same time.
        /// </summary>
        private IEnumerator UpdateTimer()
        {
            var promotionStartDateTime = System.Convert.ToDateTime(ObscuredPrefs.GetString(_promotionGDEData.promotionStartDateOPKey));
            var timespan = MMTools.GetTimeRemainingTimespan(promotionStartDateTime, _promotionGDEData.periodMinute);
            
            _timeRemaining.gameObject.SetActive(true);
            
            // Loops while positive time remains; at zero the panel is hidden but no event is
            // published, leaving timeout handling to the HUD.
            while (timespan.TotalSeconds > double.Epsilon)
            {
                _updateTimerStringBuilder.Clear();
                _updateTimerStringBuilder.AppendFormat("{0}:{1:D2}:{2:D2}", (int)timespan.TotalHours, timespan.Minutes, timespan.Seconds);

                _timeRemainingText.text = _updateTimerStringBuilder.ToString();
                
                // A real-time wait keeps the one-second pace independent of Time.timeScale.
                yield return new WaitForSecondsRealtime(1);
                
                timespan = MMTools.GetTimeRemainingTimespan(promotionStartDateTime, _promotionGDEData.periodMinute);
            }
            
            _timeRemaining.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Hides the whole time panel, label included.
        /// </summary>
        private void StopTimer()
        {
            if (_updateTimerCoroutine != null)
            {
                StopCoroutine(_updateTimerCoroutine);
            }
			
            _timeRemaining.gameObject.SetActive(false);
        }

        private void OnPurchaseButtonClicked()
        {
            IAPHelper.BuyProduct("com.example.game.package1dc");
        }

        private void OnPurchasedPromotionProduct()
        {
            // The countdown stops and the button is locked before Purchase and End go out, so
            // listeners see the popup already in its bought state.
            StopTimer();
            SetPurchaseButtonInteractable(false);
            
            this.Publish(new PromotionEvent
            {
                PromotionEventState = PromotionEventState.Purchase
            });
            
            this.Publish(new PromotionEvent
            {
                PromotionEventState = PromotionEventState.End
            });
        }
        
        private void SetPurchaseButtonInteractable(bool active)
        {
            _purchaseButton.interactable = active;
            // The purchased image is shown exactly when the button is not interactable.
            _purchasedImage.gameObject.SetActive(!active);
        }
    }
}
