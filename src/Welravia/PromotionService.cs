/*
 * Chooses and runs at most one store promotion at a time from the Game_Promotion data entries,
 * keeping per-promotion state in ObscuredPrefs. When game data finishes loading, it drops the
 * current promotion, reloads every entry into a key-indexed dictionary and tries to start one.
 * Buying the promoted or a compatible product finishes the current promotion and tries again, as
 * does a chapter end whose Lua condition no longer holds. Candidates are tried in a fixed order,
 * AllInOnePackage before StoryPackage.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using uFrame.Kernel;
using UFrame.IGSystem;
using uFrame.MVVM;
using DayOfWeek = UFrame.IGSystem.DayOfWeek;
using StreamEvent = UFrame.IGSystem.StreamEvent;
using STEPKEY = UFrame.IGSystem.STEPKEY;

namespace Welravia
{
    public class PromotionServiceBase : SystemServiceMonoBehavior
    {

        public PromotionServiceBase()
        {
        }

        public override void Setup()
        {
            base.Setup();
        }
    }

    public class PromotionService : PromotionServiceBase
    {
        //fields
        GDEGame_PromotionData _curPromotionGDEData;

        /// <summary>
        /// Filled by LoadGDEData. StartPromotion and IsPromotionPossible index it directly, so a
        /// key missing here throws KeyNotFoundException.
        /// </summary>
        Dictionary<string, GDEGame_PromotionData> _gdePromotionDict = new Dictionary<string, GDEGame_PromotionData>();

        //ctor methods
        public PromotionService()
        {
        }

        public override void Setup()
        {
            base.Setup();

            // RunPromotion reads the dictionary, so every other path relies on this load having
            // run first.
            this.OnEvent<LoadGameDataEvent>().Where(a => a.State == LoadGameDataEventState.Completed)
                    .Subscribe(_ => OnLoadGameDataCompleted()).DisposeWith(this);

            // The null filter comes first so the product match can read the current entry's
            // fields; purchases of any other product are ignored.
            this.OnEvent<IAPHelper.PurchasedStorePackageProductEvent>()
                .Where(_ => _curPromotionGDEData != null)
                .Where(a => string.Equals(a.storeProductID, _curPromotionGDEData.promotionStoreProductID)
                            || _curPromotionGDEData.compatibilityStoreProductID.Contains(a.storeProductID))
                    .Subscribe(_ => {
                        // Finishing first marks the promotion over and clears it, so RunPromotion
                        // skips it and can move on to the next candidate.
                        FinishCurrentPromotion();
                        RunPromotion();
                    }).DisposeWith(this);

            this.OnEvent<ChapterDirectionEndEvent>().Subscribe(_ => {
                        CheckAndRunPromotion();
                    }).DisposeWith(this);
        }

        void FinishCurrentPromotion()
        {

            Debug.Log("FinishedCurrentPromotion");
            // The over flag persists in ObscuredPrefs, so IsPromotionPossible keeps rejecting this
            // promotion on later runs.
            ObscuredPrefs.SetBool(_curPromotionGDEData.IsPromotionOverOPKey, true);
            _curPromotionGDEData = null;
            this.Publish(new ClosePromotionHUDCommand());


        }

        void CheckAndRunPromotion()
        {
            if (_curPromotionGDEData != null)
            {

                // If the condition still holds, nothing happens and the current promotion stays
                // active.
                if (!Lua.IsTrue(_curPromotionGDEData.condition))
                {
                    FinishCurrentPromotion();
                    RunPromotion();
                }

            }
            else
            {
                RunPromotion();
            }



        }

        //fetch all _gdePromotionDict from GDE
        void LoadGDEData()
        {
            Debug.Log("LoadGDEData");

            if (this._gdePromotionDict != null)
            {
                // Clearing lets a repeated load rebuild the dictionary; without it, Add would
                // throw on keys already present.
                this._gdePromotionDict.Clear();
            }

            GDEDataManager.GetAllDataKeysBySchema(GDESchemaKeys.Game_Promotion, out List<string> dataKeys);

            for (int i = 0; i < dataKeys.Count; i++)
            {

                Debug.Log("key : " + dataKeys[i]);
                var item = new GDEGame_PromotionData(dataKeys[i]);
                _gdePromotionDict.Add(dataKeys[i], item);

            }
        }

        void RunPromotion()
        {
            Debug.Log("RunPromotion");

            // If neither candidate qualifies, nothing starts and _curPromotionGDEData keeps its
            // prior value, which is null after a finish or reset.
            if (IsPromotionPossible(GDEItemKeys.Game_Promotion_Promotion_AllInOnePackage))
            {
                StartPromotion(GDEItemKeys.Game_Promotion_Promotion_AllInOnePackage);
            }
            else if (IsPromotionPossible(GDEItemKeys.Game_Promotion_Promotion_StoryPackage))
            {
                StartPromotion(GDEItemKeys.Game_Promotion_Promotion_StoryPackage);
            }
        }

        void StartPromotion(string gdePromotionKey)
        {
            Debug.Log("start promotion : " + gdePromotionKey);
            _curPromotionGDEData = _gdePromotionDict[gdePromotionKey];

            // The start date key acts as a first-start flag. Only on the first start is the over
            // flag reset, the local time stored and the popup queued; later starts, for example
            // after a reload, only show the HUD.
            if (!ObscuredPrefs.HasKey(_curPromotionGDEData.promotionStartDateOPKey))
            {
                ObscuredPrefs.SetBool(_curPromotionGDEData.IsPromotionOverOPKey, false);
                // DateTime.Now.ToString() uses the device's current culture, so the stored text
                // format depends on it.
                ObscuredPrefs.SetString(_curPromotionGDEData.promotionStartDateOPKey, DateTime.Now.ToString());


                var normalStatusActionInfo = new NormalStatusActionInfo();
                normalStatusActionInfo.NormalStatusActionType = NormalStatusActionType.PromotionPopup;
                // The popup is not opened here. The action is queued for later and looks up the
                // entry by key only when invoked.
                normalStatusActionInfo.Action = () => { this.Publish<OpenPromotionPopupUICommand>(new OpenPromotionPopupUICommand() { PromotionGDEData = _gdePromotionDict[gdePromotionKey] }); };

                this.Publish(new AddActionToNormalStatusActionCommand() { NormalStatusActionInfo = normalStatusActionInfo });

            }
            this.Publish<ShowPromotionHUDCommand>(new ShowPromotionHUDCommand() { PromotionGDEData = _gdePromotionDict[gdePromotionKey] });
        }

        bool IsPromotionPossible(string gdeKey)
        {

            Debug.LogFormat("gdeKey : {0}, condition : {1}", gdeKey, _gdePromotionDict[gdeKey].condition);

            var isPromotionVaild = Lua.IsTrue(_gdePromotionDict[gdeKey].condition);
            var isPromotionProductPurchased = EncryptedStorage.IsStoreProductPurchased(_gdePromotionDict[gdeKey].promotionStoreProductID);
            var isCompatibilityProductPurchased = IsCompatibilityProductPurchased(_gdePromotionDict[gdeKey].compatibilityStoreProductID);
            var isPromotionOver = ObscuredPrefs.GetBool(_gdePromotionDict[gdeKey].IsPromotionOverOPKey);

            // For example, condition true, product not bought, no compatible product bought and
            // over flag false gives true; any single failure gives false.
            var isPossible = isPromotionVaild && !isPromotionProductPurchased && !isCompatibilityProductPurchased && !isPromotionOver;

            Debug.LogFormat("isPromotionVaild : {0}, isPromotionProductPurchased : {1}, isCompatibilityProductPurchased : {2}, isPromotionOver : {3}", isPromotionVaild, isPromotionProductPurchased, isCompatibilityProductPurchased, isPromotionOver);

            return isPossible;
        }


        bool IsCompatibilityProductPurchased(List<string> compatibilityProductLists)
        {

            // Returns on the first purchased product; an empty list yields false.
            for (int i = 0; i < compatibilityProductLists.Count; i++)
            {
                if (EncryptedStorage.IsStoreProductPurchased(compatibilityProductLists[i]))
                {
                    return true;
                }
            }

            return false;
        }

        void ResetPromotion()
        {

            // The start date is deleted only while the promotion is unfinished (over flag present
            // and false), so its next start counts as a first start again and re-queues the popup.
            // Finished promotions keep their date.
            if (_curPromotionGDEData != null)
            {
                if (ObscuredPrefs.HasKey(_curPromotionGDEData.IsPromotionOverOPKey))
                {
                    if (!ObscuredPrefs.GetBool(_curPromotionGDEData.IsPromotionOverOPKey))
                    {
                        if (ObscuredPrefs.HasKey(_curPromotionGDEData.promotionStartDateOPKey))
                        {
                            ObscuredPrefs.DeleteKey(_curPromotionGDEData.promotionStartDateOPKey);
                        }
                    }
                }
            }

            _curPromotionGDEData = null;
            this.Publish(new ClosePromotionHUDCommand());

        }

        void OnLoadGameDataCompleted()
        {
            // Order matters: ResetPromotion reads the previous current entry before LoadGDEData
            // rebuilds the dictionary and RunPromotion picks anew.
            ResetPromotion();
            LoadGDEData();
            RunPromotion();
        }
    }
}
