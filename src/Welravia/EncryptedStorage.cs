/*
 * The player's purchases, kept in obscured prefs: the crown currency, the non-consumable products
 * bought with crowns or unlocked by a store package, the non-repeatable rewards received, the store
 * products bought with money, and reward dates. Every change of the crowns or of the purchases is
 * published on the kernel's event aggregator. Store purchases go through IAPHelper, whose store
 * decides whether they are paid; nothing here grants a store product without it.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using GameDataEditor;
using uFrame.Kernel;
using UnityEngine;

namespace Welravia
{
    public class EncryptedStorage : AutoSingletonManager<EncryptedStorage>
    {
        /// <summary>The crown count changed.</summary>
        public class IAPCurrencyChangedEvent { }

        /// <summary>A non-consumable store product (productID is its store ID) was bought.</summary>
        public class IAPPurchasedNonConsumableProductEvent
        {
            public string productID;
        }

        /// <summary>The saved product lists were cleared.</summary>
        public class EncryptedStorageResetedEvent { }

        /// <summary>The stored purchases were replaced from elsewhere (a cloud restore).</summary>
        public class EncryptedStorageRefreshedEvent { }

        private const string KeyCurrency = "Key_Currency";
        private const string KeyPurchasedNCIAPProduct = "Key_PurchasedNCIAPProduct";
        private const string KeyRewardedNRRewardProduct = "Key_RewardedNRRewardProduct";
        private const string KeyPurchasedStoreProduct = "Key_PurchasedStoreProduct";
        private const char Separator = '/';

        #region Crowns
        public string GetCurrency()
        {
            return Currency.ToString();
        }

        private static int Currency
        {
            get { return ObscuredPrefs.GetInt(KeyCurrency, 0); }
            set
            {
                ObscuredPrefs.SetInt(KeyCurrency, value);
                Publish(new IAPCurrencyChangedEvent());
            }
        }

        /// <summary>True when price is a non-negative amount the player's crowns cover.</summary>
        public bool IsCurrencyPayble(int price)
        {
            return price >= 0 && price <= Currency;
        }

        public static bool IncreaseCurrency(int amount)
        {
            if (amount < 0)
            {
                return false;
            }
            Currency += amount;
            return true;
        }

        /// <summary>Spends the amount; refuses, and changes nothing, when the crowns don't cover it.</summary>
        public bool DecreaseCurrency(int amount)
        {
            if (!IsCurrencyPayble(amount))
            {
                Debug.LogWarningFormat("Currency {0} can't pay {1}", Currency, amount);
                return false;
            }
            Currency -= amount;
            return true;
        }

        public void ResetCurrency()
        {
            Currency = 0;
        }
        #endregion

        #region Non-consumable products bought with crowns ("NC_IAP_X" keys; "IAP_X" ids name the same product)
        private static string NCKey(string productID)
        {
            return productID.StartsWith("NC_") ? productID : "NC_" + productID;
        }

        public static bool IsNCIAPProductPurchased(string productID)
        {
            return GetList(KeyPurchasedNCIAPProduct).Contains(NCKey(productID));
        }

        public bool IsPurchased(string productKey)
        {
            return IsNCIAPProductPurchased(productKey);
        }

        public GDEGame_NonConsumableIAPProductData GetNCIAPProductInfo(string productKey)
        {
            return AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_NonConsumableIAPProductData>(NCKey(productKey));
        }

        /// <summary>Pays the product's crown cost and records it; false when it is unknown, owned or not affordable.</summary>
        public static bool PurchaseNCIAPProduct(string productID)
        {
            var info = Instance.GetNCIAPProductInfo(productID);
            if (info == null || IsNCIAPProductPurchased(productID) || !Instance.DecreaseCurrency(info.purchaseCost))
            {
                return false;
            }
            AddToList(KeyPurchasedNCIAPProduct, NCKey(productID));
            return true;
        }

        public bool Purchase(string productKey)
        {
            return PurchaseNCIAPProduct(productKey);
        }

        public static string GetPurchasedNCIAPProductList()
        {
            return ObscuredPrefs.GetString(KeyPurchasedNCIAPProduct, string.Empty);
        }

        public static void MergeWithPurchasedNCIAPProduct(string productList)
        {
            MergeList(KeyPurchasedNCIAPProduct, productList);
        }
        #endregion

        #region Non-repeatable rewards ("NR_Reward_X" keys; "Reward_X" ids name the same reward)
        private static string NRKey(string productID)
        {
            return productID.StartsWith("NR_") ? productID : "NR_" + productID;
        }

        public static bool DidReceiveNRRewardProduct(string productID)
        {
            return GetList(KeyRewardedNRRewardProduct).Contains(NRKey(productID));
        }

        public bool DidGetReward(string productKey)
        {
            return DidReceiveNRRewardProduct(productKey);
        }

        /// <summary>Records the reward once and adds its crowns (GDE Game_NonRepeatableRewardProduct rewardCrown).</summary>
        public static void ReceiveNonRepeatableProductReward(string productID)
        {
            if (DidReceiveNRRewardProduct(productID))
            {
                return;
            }
            AddToList(KeyRewardedNRRewardProduct, NRKey(productID));
            var reward = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_NonRepeatableRewardProductData>(NRKey(productID));
            if (reward != null)
            {
                IncreaseCurrency(reward.rewardCrown);
            }
        }

        public void GetNonRepeatableCrownReward(string productKey)
        {
            ReceiveNonRepeatableProductReward(productKey);
        }

        public static string GetRewardedNRRewardProductList()
        {
            return ObscuredPrefs.GetString(KeyRewardedNRRewardProduct, string.Empty);
        }

        public static void MergeWithNRRewardedProduct(string productList)
        {
            MergeList(KeyRewardedNRRewardProduct, productList);
        }
        #endregion

        #region Store products bought with money
        public static bool IsStoreProductPurchased(string storeProductID)
        {
            return GetList(KeyPurchasedStoreProduct).Contains(storeProductID);
        }

        /// <summary>Asks the store for the product; what a paid purchase gives is applied by ReceiveStoreProduct.</summary>
        public void BuyMarketProduct(string storeProductID)
        {
            IAPHelper.BuyProduct(storeProductID);
        }

        /// <summary>
        /// Applies a store purchase that the store confirmed as paid: records it, adds the crowns of its
        /// GDE Game_StoreProduct record and unlocks the record's IAPProductID.
        /// </summary>
        public static void ReceiveStoreProduct(string storeProductID)
        {
            AddToList(KeyPurchasedStoreProduct, storeProductID);
            GDEGame_StoreProductData record = null;
            var keys = AutoSingletonManager<GDEHelper>.Instance.GetAllDataKeysBySchema("Game_StoreProduct");
            for (int i = 0; keys != null && i < keys.Count && record == null; i++)
            {
                var data = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_StoreProductData>(keys[i]);
                if (data != null && data.storeProductID == storeProductID)
                {
                    record = data;
                }
            }
            if (record != null && record.crownAmount > 0)
            {
                IncreaseCurrency(record.crownAmount);
            }
            if (record == null || !string.IsNullOrEmpty(record.IAPProductID))
            {
                if (record != null)
                {
                    AddToList(KeyPurchasedNCIAPProduct, NCKey(record.IAPProductID));
                }
                Publish(new IAPPurchasedNonConsumableProductEvent { productID = storeProductID });
            }
        }
        #endregion

        public static void SetDateTime(string key, DateTime dateTime)
        {
            ObscuredPrefs.SetString(key, dateTime.ToString());
        }

        /// <summary>The time left of the all-in-one package promotion, which PromotionService starts.</summary>
        public TimeSpan GetPromotionTimeRemainingTimespan()
        {
            var promotion = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_PromotionData>(GDEItemKeys.Game_Promotion_Promotion_AllInOnePackage);
            if (promotion == null || !ObscuredPrefs.HasKey(promotion.promotionStartDateOPKey))
            {
                return TimeSpan.Zero;
            }
            return MMTools.GetTimeRemainingTimespan(Convert.ToDateTime(ObscuredPrefs.GetString(promotion.promotionStartDateOPKey)), promotion.periodMinute);
        }

        public void ResetAllSavedProductList()
        {
            ObscuredPrefs.DeleteKey(KeyPurchasedNCIAPProduct);
            ObscuredPrefs.DeleteKey(KeyRewardedNRRewardProduct);
            ObscuredPrefs.DeleteKey(KeyPurchasedStoreProduct);
            Publish(new EncryptedStorageResetedEvent());
        }

        private static List<string> GetList(string key)
        {
            return new List<string>(ObscuredPrefs.GetString(key, string.Empty).Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries));
        }

        private static void AddToList(string key, string item)
        {
            MergeList(key, item);
        }

        /// <summary>Adds the '/'-separated items that the stored list lacks.</summary>
        private static void MergeList(string key, string items)
        {
            var list = GetList(key);
            foreach (var item in (items ?? string.Empty).Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!list.Contains(item))
                {
                    list.Add(item);
                }
            }
            ObscuredPrefs.SetString(key, string.Join(Separator.ToString(), list));
        }

        private static void Publish<T>(T evt)
        {
            uFrameKernel.EventAggregator.Publish(evt);
        }
    }
}
