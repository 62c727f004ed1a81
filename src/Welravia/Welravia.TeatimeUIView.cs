/*
 * Sells a tea-time hint for in-game currency. An OpenTeatimeUICommand opens a localized modal
 * popup whose footer shows the price read in Awake. The popup's yes button charges the currency
 * through EncryptedStorage and, on success, publishes ShowHintUICommand and sets the Lua variable
 * IsUsingTeatime. When funds are short, a predefined shop prompt appears instead, and the flag is
 * cleared again when a quest conversation reaches PreEnd.
 */
namespace Welravia {
		using System;
		using System.Linq;
		using UnityEngine;
		using UnityEngine.UI;
		using uFrame.MVVM.Bindings;
		using uFrame.MVVM;
		using UniRx;
		using uFrame.Kernel;
		using uFrame.Attributes;
		using uFrame.MVVM.Services;
		using Shapes;
		using PixelCrushers.DialogueSystem;
		using GameDataEditor;
		
		/// <summary>
		/// View for the TeatimeUI element.
		/// </summary>
		public class TeatimeUIView : TeatimeUIViewBase {

					private int _hintMessageCost;
		
		protected override void Awake() {
			base.Awake();
			// The price comes from the hint message consumable product data and is read once, so
			// later changes to that data do not reach this view.
			_hintMessageCost = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_ConsumableIAPProductData>(GDEItemKeys.Game_ConsumableIAPProduct_C_IAP_HintMessage).purchaseCost;
		}

		protected override void SubscribeEvent() {
			base.SubscribeEvent();
            // MVVM Event Subscribe Start
            
            // Received Events
            this.OnEvent<OpenTeatimeUICommand>()
                .Subscribe(_ =>
                {
                     ShowTeatimePopup();
                })
                .DisposeWith(this);
            
            //Send Event
            this.OnEvent<ConversationEvent>()
                .Where(a => a.EventType == EventType.Quest && a.State == ConversationEventState.PreEnd)
                .Subscribe(OnQuestPreEnd)
                .DisposeWith(this);
            
            // MVVM Event Subscribe End


		}

		private void ShowTeatimePopup()
		{
			uFrame.Kernel.uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand()
			{
				Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Teatime_Header),
				Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Teatime_Description),
				Footer1 = string.Format(AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_PriceWithGoldIcon), _hintMessageCost.ToString()),
				YesCallback = () => UseHintMessage(),
				YesDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Teatime_Button_DrinkTea),
				NoDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close)
			});
		}

		private void UseHintMessage()
		{
			// Affordability is checked first; if the deduction still fails, the failure is only
			// logged and no hint is shown.
			if (AutoSingletonManager<EncryptedStorage>.Instance.IsCurrencyPayble(_hintMessageCost))
			{
				if (AutoSingletonManager<EncryptedStorage>.Instance.DecreaseCurrency(_hintMessageCost))
				{
					ShowHintMessage();
				}
				else
				{
					Debug.LogError("Failed Using hint message");
				}
			}
			else
			{
                uFrame.Kernel.uFrameKernel.Instance.Publish(new ShowPredefinedPopupCommand() { PredefinedPopupType = PredefinedPopupType.NoEnoughGoToIAPShop });
			}
		}

		private void ShowHintMessage()
		{
			this.Publish(new ShowHintUICommand());
			// Stays true until OnQuestPreEnd clears it when the next quest conversation reaches
			// PreEnd.
			DialogueLua.SetVariable("IsUsingTeatime", true);
		}

		private void OnQuestPreEnd(ConversationEvent data)
		{
			DialogueLua.SetVariable("IsUsingTeatime", false);
		}
    }
}
