/*
 * Drives the tea-time hint button on the HUD. A click opens a modal popup that shows the hint as
 * free or at its gold cost. Confirming charges the player, shows the hint, sends an analytics
 * event and disables the button by setting isUsingTeatime in the save data. The button is enabled
 * again when a quest conversation ends, an IAP quest event arrives or a time shift happens. After
 * a game load it follows the saved flag. The ObscuredPrefs key Key_FreeHintUsed records whether
 * the one free hint has been used.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.Attributes;
using uFrame.MVVM.Bindings;
using DynamicBinding;
using uFrame.Kernel.Unity;
using GameDataEditor;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Welravia
{
	public class TeatimeHUDView : TeatimeHUDViewBase
	{
        /// <summary>
        /// This is the gold cost of one hint, read once in Initialize from the consumable IAP
        /// product data.
        /// </summary>
        private int _hintMessageCost;
        private AnalyticsHintUseEvent _analyticsHintUseEvent;
        private Button _hudButton;
        /// <summary>
        /// All handlers share this save record, and each sets the button's interactable state to
        /// the opposite of isUsingTeatime.
        /// </summary>
        private GDEGame_SaveDataData _gdeSaveData;

        protected override void Awake()
        {
            base.Awake();
            _hudButton = uiContainer.GetComponent<Button>();
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_hudButton, OnHUDButtonClicked);
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // Only End events of Quest conversations enable the button again; other types and
            // states are filtered out.
            this.OnEvent<ConversationEvent>().Where(a => a.State == ConversationEventState.End).
                                              Where(a => a.ConversationType == ConversationType.Quest).
                                              Subscribe(OnQuestEnd).
                                              DisposeWith(this);

            this.OnEvent<IAPQuestEventEvent>().Subscribe(OnIAPQuestEvent).
                                               DisposeWith(this);

            this.OnEvent<TimeShiftEvent>().Subscribe(OnTimeShiftEvent).
                                               DisposeWith(this);
        }

        protected override void Initialize()
        {
            base.Initialize();

            GDEGame_ConsumableIAPProductData consumableIAPData0 = new GDEGame_ConsumableIAPProductData(GDEItemKeys.Game_ConsumableIAPProduct_C_IAP_HintMessage);
            _hintMessageCost = consumableIAPData0.purchaseCost;

            _gdeSaveData = new GDEGame_SaveDataData(GDEItemKeys.Game_SaveData_SaveData);
        }

        private void ShowTeatimePopup()
        {
            string price = null;
            // Until the free hint is used, the footer shows the localized free text instead of a
            // number; either value is formatted into the PriceWithGoldIcon template.
            if(ObscuredPrefs.GetBool("Key_FreeHintUsed")) {
                price = _hintMessageCost.ToString();
            } else {
                price = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_FreeThisTime);
            }

            uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand() {
                Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Teatime),
                Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Teatime_Description),
                Footer1 = String.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_PriceWithGoldIcon), price),
                YesCallback = () => {
                    UseHintMessage();
                },
                YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Teatime_DrinkTea),
                NoDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
            });

        }

        private void UseHintMessage()
        {
            // The price is worked out again here instead of being taken from the popup. The first
            // confirm costs 0 and marks the free hint used; later ones cost _hintMessageCost.
            int price = 0;
            if(ObscuredPrefs.GetBool("Key_FreeHintUsed")) {
                price = _hintMessageCost;
            } else {
                price = 0;
                ObscuredPrefs.SetBool("Key_FreeHintUsed", true);
            }

            // If the player can't pay, only the shortage popup appears; if the payment passes the
            // check but the deduction fails, the error is only logged and no hint is shown.
            if(EncryptedStorage.Instance.IsCurrencyPayble(price)) {
                if(EncryptedStorage.Instance.DecreaseCurrency(price)) {
                    ShowHintMessage();
                    AnalyticsHintUseEvent();
                } else {
                    Debug.LogError("Failed Using hint message");
                }
                
            } else {
                uFrameKernel.Instance.Publish(new ShowPredefinedPopupCommand() { PredefinedPopupType = PredefinedPopupType.ShortageOfCurrency });
            }
        }

        private void AnalyticsHintUseEvent()
        {
            // The event is keyed by the next quest's full name and is skipped when there is none.
            string questName = DSHelper.GetNextQuestFullName();
            if(!string.IsNullOrEmpty(questName)) {
                _analyticsHintUseEvent = new AnalyticsHintUseEvent();
                _analyticsHintUseEvent.EventID = questName;
                Publish(_analyticsHintUseEvent);
                Debug.Log("Analytics HintUser Event : " + _analyticsHintUseEvent.EventID);
            }
        }

        private void ShowHintMessage()
        {
            Publish(new ShowHintUICommand());
            // This sets the flag, disables the button to match and saves at once, so the
            // hint-in-use state survives a restart.
            _gdeSaveData.isUsingTeatime = true;
            _hudButton.interactable = !_gdeSaveData.isUsingTeatime;
            GDEDataManager.Save();
        }

        void OnHUDButtonClicked()
        {
            ShowTeatimePopup();
        }

        void OnQuestEnd(ConversationEvent data)
        {
            // This clears the flag, enables the button and saves, like the two handlers below.
            _gdeSaveData.isUsingTeatime = false;
            _hudButton.interactable = !_gdeSaveData.isUsingTeatime;
            GDEDataManager.Save();
        }

        void OnIAPQuestEvent(IAPQuestEventEvent data)
        {
            _gdeSaveData.isUsingTeatime = false;
            _hudButton.interactable = !_gdeSaveData.isUsingTeatime;
            GDEDataManager.Save();
        }

        void OnTimeShiftEvent(TimeShiftEvent data)
        {
            _gdeSaveData.isUsingTeatime = false;
            _hudButton.interactable = !_gdeSaveData.isUsingTeatime;
            GDEDataManager.Save();
        }

        protected override void OnLoadGameDataCompletedEvent()
        {
            base.OnLoadGameDataCompletedEvent();

            // Once game data has loaded, the button is synced to the stored flag.
            _hudButton.interactable = !_gdeSaveData.isUsingTeatime;
        }
    }
}
