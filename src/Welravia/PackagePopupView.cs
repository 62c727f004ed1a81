/*
 * Shows one bundle offer: the original and special store prices, a discount percentage computed
 * from their localized prices, a purchase button and a close button. Product IDs come from a
 * GDEGame_StoreProductData record built from the storeProductGDEKey set in the inspector. A
 * purchase event for this product disables the button and shows a purchased marker. A language
 * change formats the discount text again. The close button publishes ClosePackagePopupUICommand,
 * and the root view then deactivates this popup.
 */
using UnityEngine;
using Welravia;
using UnityEngine.UI;
using UniRx;
using uFrame.Kernel;
using uFrame.MVVM.Bindings;
using TMPro;
using GameDataEditor;
using Assets.Scripts.Extensions;
using UnityEngine.Purchasing;

namespace Welravia
{
    public class PackagePopupView : PackagePopupViewBase
    {
        /// <summary>
        /// Set in the inspector. The root view uses it to pick this popup, and it keys the store
        /// data, so it must be set before Awake runs.
        /// </summary>
        public string storeProductGDEKey;

        private Button _purchaseButton;
        private Button _closeButton;

        private Transform _purchasedImage;

        private Text _originPriceText;
        private Text _specialPriceText;
        private TextMeshProUGUI _discountRateText;

        private GDEGame_StoreProductData _storeProductGDEData;

        protected override void Awake()
        {
            base.Awake();

            _purchaseButton = uiContainer.transform.Find("Bottom/PurchaseButton").GetComponent<Button>();
            _purchasedImage = _purchaseButton.transform.Find("ImagePurchased");
            _closeButton = uiContainer.transform.Find("CloseButton").GetComponent<Button>();

            _originPriceText = uiContainer.transform.Find("Top/Price/StorePrice/Price/Text").GetComponent<Text>();
            _specialPriceText = uiContainer.transform.Find("Top/Price/SpecialPrice/Price/Text").GetComponent<Text>();
            _discountRateText = uiContainer.transform.Find("Top/Price/DiscountRate/Text").GetComponent<TextMeshProUGUI>();

            // Built once here, so changing storeProductGDEKey later does not change the product
            // IDs.
            _storeProductGDEData = new GDEGame_StoreProductData(storeProductGDEKey);
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_purchaseButton, OnPurchaseButtonClicked);
            this.BindButtonToHandler(_closeButton, () => {
                Publish(new ClosePackagePopupUICommand());
            });
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            this.OnEvent<IAPHelper.PurchasedStorePackageProductEvent>()
                .Where (a => string.Equals (a.storeProductID, _storeProductGDEData.storeProductID))
                .Subscribe((_) => {
                    OnPurchasedPromotionProduct();
                })
                .DisposeWith(this);

            this.OnEvent<LanguageChangedEvent>()
                .Subscribe((_) => {
                    LocalizeText();
                })
                .DisposeWith(this);
        }

        protected override void Initialize()
        {
            base.Initialize();

            Setup();
        }

        private void Setup()
        {
            SetPrice();
            SetDiscountRateText();
        }

        private void LocalizeText ()
        {
            SetDiscountRateText();
        }

        private void SetDiscountRateText()
        {
            // Both products are looked up on each call. If either is missing, the rate stays 0 and
            // the text is still set.
            Product originStoreProduct = IAPHelper.GetProduct(_storeProductGDEData.originStoreProductID);
            Product storeProduct = IAPHelper.GetProduct(_storeProductGDEData.storeProductID);
            
            int discountRate = 0;
            float originPrice = 0, specialPrice = 0;
            
            if (originStoreProduct != null && storeProduct != null)
            {
                originPrice = (float)originStoreProduct.metadata.localizedPrice;
                specialPrice = (float)storeProduct.metadata.localizedPrice;

                // The rate is the percent saved, rounded up. For example, an original price of
                // 10.00 and a special price of 7.49 give 1 - 0.749 = 0.251, so 25.1 rounds up to
                // 26.
                discountRate = Mathf.CeilToInt((1.0f - (specialPrice / originPrice)) * 100);
            }

            // The localized template receives the rate as its first format argument.
            _discountRateText.text = string.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Promotion_AdditionalDiscount), discountRate);
        }

        private void SetPrice()
        {
            // Both price strings come from IAPHelper for the two product IDs; they are set once in
            // Initialize and are not refreshed when the language changes.
            _originPriceText.text = IAPHelper.GetPriceText(_storeProductGDEData.originStoreProductID);
            _specialPriceText.text = IAPHelper.GetPriceText(_storeProductGDEData.storeProductID);;
        }

        private void OnPurchaseButtonClicked ()
        {
            IAPHelper.BuyProduct (_storeProductGDEData.storeProductID);
        }

        private void OnPurchasedPromotionProduct ()
        {
            Debug.Log ("OnPurchasedPromotionProduc");
            SetPurchaseButtonInteractable (false);
        }

        private void SetPurchaseButtonInteractable(bool active)
        {
            _purchaseButton.interactable = active;
            // The purchased marker always shows the opposite of the button's interactable state.
            _purchasedImage.gameObject.SetActive(!active);
        }
    }
}
