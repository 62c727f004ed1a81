/*
 * The game's wrapper over Unity IAP. Creating it registers the store products of the GDE data
 * (Game_StoreProduct) with the store; afterwards it answers prices and products and starts
 * purchases. Only a purchase the store reports as processed reaches EncryptedStorage.
 */
using GameDataEditor;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Welravia
{
    public class IAPHelper : IStoreListener
    {
        /// <summary>A store product was bought and paid.</summary>
        public class PurchasedStorePackageProductEvent
        {
            public string storeProductID;
        }

        private static IStoreController _storeController;

        public IAPHelper()
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            var keys = AutoSingletonManager<GDEHelper>.Instance.GetAllDataKeysBySchema("Game_StoreProduct");
            for (int i = 0; keys != null && i < keys.Count; i++)
            {
                var data = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_StoreProductData>(keys[i]);
                if (data != null && !string.IsNullOrEmpty(data.storeProductID))
                {
                    // A product that unlocks a non-consumable is bought once; crown packs can be bought again.
                    builder.AddProduct(data.storeProductID, string.IsNullOrEmpty(data.IAPProductID) ? ProductType.Consumable : ProductType.NonConsumable);
                }
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public static bool IsInitialized()
        {
            return _storeController != null;
        }

        public static Product GetProduct(string storeProductID)
        {
            return IsInitialized() ? _storeController.products.WithID(storeProductID) : null;
        }

        /// <summary>The store's localized price, or an empty text for an unknown product.</summary>
        public static string GetPriceText(string storeProductID)
        {
            Product product = GetProduct(storeProductID);
            return product != null ? product.metadata.localizedPriceString : string.Empty;
        }

        public static void BuyProduct(string storeProductID)
        {
            if (!IsInitialized())
            {
                Debug.LogWarning("IAP is not initialized; can't buy " + storeProductID);
                return;
            }
            _storeController.InitiatePurchase(storeProductID);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _storeController = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning("IAP initialization failed : " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            string storeProductID = e.purchasedProduct.definition.id;
            EncryptedStorage.ReceiveStoreProduct(storeProductID);
            uFrameKernel.EventAggregator.Publish(new PurchasedStorePackageProductEvent { storeProductID = storeProductID });
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.LogWarningFormat("Purchase of {0} failed : {1}", product != null ? product.definition.id : null, reason);
        }
    }
}
