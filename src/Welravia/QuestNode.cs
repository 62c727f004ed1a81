/*
 * Drives one quest node on a timeline. The constructor finds child widgets by fixed paths, reads
 * quest fields from the Dialogue System's Lua state, and shows or hides the lock, price, date and
 * title parts. The purchased and unlocked flags are cached: RefreshNode re-reads them,
 * PurchaseStory sets one and redraws, and SetEventUnlocked sets the other without redrawing.
 * Clicks open a modal popup chosen by journal, purchase, unlock and quest state, and its Yes
 * button starts a time shift, a purchase or a hidden quest.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using GameDataEditor;
using DG.Tweening;

namespace Welravia
{
	public class QuestNode
	{
		/// <summary>
		/// Taken from the node's GameObject name and used as the quest key for every DialogueLua
		/// and QuestLog lookup.
		/// </summary>
		private string _questMainName;
		/// <summary>
		/// These flags are cached: Setup and RefreshNode re-read them, PurchaseStory sets
		/// _isPurchased, and SetEventUnlocked sets _isEventUnlocked.
		/// </summary>
		private bool _isIAPEvent;
		private bool _isEventUnlocked;
		private bool _isPurchased;

		private Transform _timelineNode;
		private Button _iconButton;
		private Transform _playerIndicator;
		private Image _iconSymbolImage;
		private Image _chainImage;
		private Image _coinImage;
		private Image _playImage;
		private Image _questionImage;
		private Transform _questDate;
		private TextMeshProUGUI _questDateText;
		private Transform _questTitle;
		private TextMeshProUGUI _questTitleText;
		private Transform _price;
		private TextMeshProUGUI _priceText;
		/// <summary>
		/// Filled only for IAP events; a cost of 0 shows the free label instead of a number.
		/// </summary>
		private int _purchaseCost;
		private GameObject _newNotice;
		
		/// <summary>
		/// Built as "IAP_" plus the quest name for IAP events, and null for all other nodes.
		/// </summary>
		private string _iapProductID;
		
		/// <summary>
		/// Every path below must exist under the node; Transform.Find returns null for a missing
		/// child, so the chained GetComponent or gameObject access then throws.
		/// </summary>
		public QuestNode(Transform timelineNode)
		{
			_timelineNode = timelineNode;
			_questMainName = _timelineNode.name;
			_playerIndicator = _timelineNode.Find("UpperIcon/ImagePlayerIndicator");
			_iconButton = _timelineNode.Find("Icon/ButtonIcon").GetComponent<Button>();
			_iconSymbolImage = _iconButton.transform.Find("ImageSymbol").GetComponent<Image>();
			_coinImage = _iconButton.transform.Find("Lock/ImageCoin").GetComponent<Image>();
			_chainImage = _iconButton.transform.Find("Lock/ImageChain").GetComponent<Image>();
			_playImage = _iconButton.transform.Find("Lock/ImagePlay").GetComponent<Image>();
			_questionImage = _iconButton.transform.Find("Lock/ImageQuestion").GetComponent<Image>();
			_questDate = _timelineNode.Find("UpperIcon/QuestDate");
			_questDateText = _timelineNode.Find("UpperIcon/QuestDate/TextQuestDate").GetComponent<TextMeshProUGUI>();
			_questTitle = _timelineNode.Find("QuestTitle");
			_questTitleText = _timelineNode.Find("QuestTitle/TextQuestTitle").GetComponent<TextMeshProUGUI>();
			_price = _timelineNode.Find("Price");
			_priceText = _timelineNode.Find("Price/ImagePrice/TextPrice").GetComponent<TextMeshProUGUI>();
			_newNotice = _timelineNode.Find("ImageNotice").gameObject;
			
 			_iconButton.onClick.AddListener(OnIconButtonClicked);
			
			// Runs last because Setup and the methods it calls use the references cached above.
			Setup();
		}
		
		void Setup()
		{
			_isIAPEvent = DialogueLua.GetQuestField(_questMainName, "IsIAPEvent").AsBool;
			if(_isIAPEvent)
			{
				// For a quest named Q7 the product ID is IAP_Q7, and the purchase state comes from
				// encrypted storage under that ID.
				_iapProductID = "IAP_" + _questMainName;
				_isPurchased = EncryptedStorage.IsNCIAPProductPurchased(_iapProductID);
				GDEGame_NonConsumableIAPProductData nciapProductInfo = EncryptedStorage.Instance.GetNCIAPProductInfo(_iapProductID);
				_purchaseCost = nciapProductInfo.purchaseCost;
			}
			_isEventUnlocked = DialogueLua.GetQuestField(_questMainName, "IsEventUnlocked").AsBool;
			_newNotice.SetActive(false);
			// IAP nodes start hidden, and CheckAndUnlockNode reveals them once they are unlocked
			// or purchased; other nodes are made active here, and nothing below hides them again.
			_timelineNode.gameObject.SetActive(!_isIAPEvent);
			SetPlayerIndicatorActive(false);
			// CheckAndUnlockNode needs both flags read above.
			CheckAndUnlockNode();
			LocalizeText();
		}
		
		public void LocalizeText()
		{
			bool isLondonJournal;
			isLondonJournal = DialogueLua.GetQuestField(_questMainName, "IsExperimentJournal").AsBool;
			Lua.Result eventName;
			// Experiment journal quests show a fixed localized title and a "???" date instead of
			// their own fields.
			if(isLondonJournal)
			{
				_questTitleText.text = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_ExperimentJournal);
			}
			else
			{
				eventName = DialogueLua.GetLocalizedQuestField(_questMainName, "EventName");
				_questTitleText.text = eventName.AsString;
			}

			string entryDate;
			Lua.Result entryDateResult = DialogueLua.GetQuestField(_questMainName, "Entry_1_Date");
			entryDate = entryDateResult.AsString;
			// The split runs for every quest, but only the non-journal branch indexes it; there, a
			// date with no '/' makes entryDateSplit[1] throw.
			string[] entryDateSplit = entryDate.Split('/');
	
			if(isLondonJournal)
			{
				_questDateText.text = "???";
			}
			else
			{
				// Shows the first two '/' parts, e.g. "4/15" becomes "4. 15"; any further parts
				// are dropped.
				_questDateText.text = string.Format("{0}. {1}", entryDateSplit[0], entryDateSplit[1]);
			}
			// _priceText.text is read back for the purchase popup's footer, so this must run
			// before a click on an unpurchased IAP node.
			if(_isIAPEvent)
			{
				if(_purchaseCost == 0)
				{
					_priceText.text = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_FreeThisTime);
				}
				else
				{
					_priceText.text = _purchaseCost.ToString();
				}
			}
		}
		
		/// <summary>
		/// Redraws from the cached flags without re-reading them; RefreshNode re-reads the flags
		/// first.
		/// </summary>
		public void CheckAndUnlockNode()
		{
			if(_isIAPEvent)
			{
				// Only IAP nodes change visibility here: shown when unlocked or purchased, hidden
				// otherwise.
				_timelineNode.gameObject.SetActive(_isEventUnlocked || _isPurchased);
			}
			
			// A quest never completed and still unassigned gets the locked look; anything
			// completed once or already started is fully revealed.
			if(!DialogueLua.GetQuestField(_questMainName, "IsCompletedAtLeastOnce").AsBool && QuestLog.IsQuestUnassigned(_questMainName))
			{
				// Example: an IAP node that is purchased but not unlocked shows only the chain and
				// the question mark; an unlocked non-IAP node shows only the question mark.
				_chainImage.gameObject.SetActive(!_isEventUnlocked);
				_price.gameObject.SetActive(_isIAPEvent && !_isPurchased);
				_coinImage.gameObject.SetActive(_isIAPEvent && !_isPurchased);
				_playImage.gameObject.SetActive(_isIAPEvent && _isPurchased && _isEventUnlocked);
				_questionImage.gameObject.SetActive(true);
				_iconSymbolImage.gameObject.SetActive(false);
				_questDate.gameObject.SetActive(_isIAPEvent && _isPurchased && _isEventUnlocked);
				_questTitle.gameObject.SetActive(_isIAPEvent && _isPurchased && _isEventUnlocked);
			}
			else
			{
				_chainImage.gameObject.SetActive(false);
				_coinImage.gameObject.SetActive(false);
				_price.gameObject.SetActive(false);
				_playImage.gameObject.SetActive(false);
				_questionImage.gameObject.SetActive(false);
				_iconSymbolImage.gameObject.SetActive(true);
				_questDate.gameObject.SetActive(true);
				_questTitle.gameObject.SetActive(true);
			}
		}
		
		/// <summary>
		/// Branches are tested in order, so an experiment journal quest never reaches the IAP
		/// branch, and an IAP node never offers a time shift, even after the first ending.
		/// </summary>
		void OnIconButtonClicked()
		{
			Debug.Log("OnIconButtonClicked");
			Debug.LogFormat("questMainName : {0}, _isIAPEvent : {1}, _isEventUnlocked : {2}, _isPurchased : {3}", _questMainName, _isIAPEvent, _isEventUnlocked, _isPurchased);
			if(JHTools.IsExperimentJournal(_questMainName))
			{
				uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand()
				{
					Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Guide),
						Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_CantTimeShiftToExperimentJournal_Description),
						YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
				});
			}
			else if(_isIAPEvent)
			{
				if(_isPurchased)
				{
					if(_isEventUnlocked)
					{
						string description = null;
						// Both texts take the localized EventName; only the template differs while
						// a quest is in progress.
						if(MMTools.IsOnQuest())
						{
							string playHiddenQuest = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_DoYouPlayHiddenQuestOnQuest_Description);
							Lua.Result eventNameResult = DialogueLua.GetLocalizedQuestField(_questMainName, "EventName");
							description = string.Format(playHiddenQuest, eventNameResult.AsString);
						}
						else
						{
							string playHiddenQuest = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_DoYouPlayHiddenQuest_Description);
							Lua.Result eventNameResult = DialogueLua.GetLocalizedQuestField(_questMainName, "EventName");
							description = string.Format(playHiddenQuest, eventNameResult.AsString);
						}

						// Yes starts the hidden quest through PlayIAPQuestEvent.
						uFrameKernel.Instance.Publish(new ShowModalPopupCommand()
						{
							Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Guide),
								Description = description,
								YesCallback = PlayIAPQuestEvent,
								YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_nStart),
								NoDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
						});
					}
					else
					{
						uFrameKernel.Instance.Publish(new ShowModalPopupCommand()
						{
							Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Guide),
								Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_MustCompletedACertainQuestToStartHiddenQuest_Description),
								YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
						});
					}
				}
				else
				{
					// Purchase offer: the first part of the description uses a localized key built
					// from the quest name, and the footer reuses the price text that LocalizeText
					// filled, so a cost of 0 shows the free label.
					uFrameKernel.Instance.Publish(new ShowModalPopupCommand()
					{
						Header = string.Format("{0}: {1}", ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_AdditionalCases), DialogueLua.GetLocalizedQuestField(_questMainName, "EventName").AsString),
							Description = string.Format("{0}\n\n{1}", ResourceManager.GetLocalizedText("Local_HiddenQuest_AdditionalMessage_" + _questMainName), ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_DoYouBuyHiddenQuest_Description)),
							Footer1 = string.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_PriceWithGoldIcon), _priceText.text),
							YesCallback = PurchaseStory,
							YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Purchase),
							NoDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
					});
				}
			}
			else if(MMTools.DidSeeFirstEnding())
			{
				// After the first ending, any quest that is neither IAP nor a journal can be
				// time-shifted to, whatever its state.
				uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand()
				{
					Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Guide),
					Description = string.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_DoYouMoveToThisQuest_Description), DialogueLua.GetLocalizedQuestField(_questMainName, "EventName").AsString),
					YesCallback = () => uFrameKernel.Instance.Publish(new RunTimeShiftCommand(){QuestMainName = _questMainName}),
					YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Move),
					NoDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
				});
				
			}
			else if(DialogueLua.GetQuestField(_questMainName, "IsCompletedAtLeastOnce").AsBool)
			{
				// This branch and the final else show the same text; only unassigned quests get a
				// different message.
				uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand()
				{
					Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Guide),
					Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_CanMoveToThisQuestAfterFirstEnding_Description),
					YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
				});
			}
			else if(QuestLog.GetQuestState(_questMainName) == QuestState.Unassigned)
			{
				uFrameKernel.Instance.Publish(new ShowModalPopupCommand()
				{
					Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Guide),
					Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_ThisMainQuestHasNotBeenStarted_Description),
					YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
				});
			}
			else
			{
				uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand()
				{
					Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Guide),
					Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_CanMoveToThisQuestAfterFirstEnding_Description),
					YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
				});
			}
			
			// Any click clears the new notice, whichever popup was shown.
			_newNotice.SetActive(false);
		}
		
		/// <summary>
		/// Checks the balance before buying. On success the cached flag and visuals update at once,
		/// while _isEventUnlocked stays as it was, so a locked node then shows only the chain and
		/// question mark.
		/// </summary>
		private void PurchaseStory()
		{
			if(EncryptedStorage.Instance.IsCurrencyPayble(_purchaseCost))
			{
				if(EncryptedStorage.PurchaseNCIAPProduct(_iapProductID))
				{
					_isPurchased = true;
					CheckAndUnlockNode();
				}
				else
				{
					// On failure the flag stays false and no popup is shown; only the error is
					// logged.
					Debug.LogError("Failed Purchasing IAPProduct. productID is : " + _iapProductID);
					_isPurchased = false;
				}
			}
			else
			{
				// When there is not enough currency, the shared shortage popup is raised instead
				// of attempting the purchase.
				uFrameKernel.Instance.Publish(new ShowPredefinedPopupCommand()
				{
					PredefinedPopupType = PredefinedPopupType.ShortageOfCurrency
				});
			}

		}
		
		/// <summary>
		/// Reads storage directly rather than the cached _isPurchased.
		/// </summary>
		bool IsPurchased()
		{
			return EncryptedStorage.IsNCIAPProductPurchased(_iapProductID);
		}
		
		void PlayIAPQuestEvent()
		{
			Debug.Log("questMainName : " + _questMainName);
			// Carries this node's quest name as the hidden quest to play.
			uFrameKernel.Instance.Publish(new PlayIAPQuestEventCommand()
			{
				IAPQuestEventMainName = _questMainName
			});
		}
		
		/// <summary>
		/// Only updates the flag and lights the notice, even when passed false. Call
		/// CheckAndUnlockNode for the icons to follow, since RefreshNode would replace this flag
		/// with the Lua field.
		/// </summary>
		public void SetEventUnlocked(bool isEventUnlocked)
		{
			Debug.Log("isEventUnlocked : " + isEventUnlocked);
			_isEventUnlocked = isEventUnlocked;
			_newNotice.SetActive(true);
		}
		
		public void SetPlayerIndicatorActive(bool active)
		{
			_playerIndicator.gameObject.SetActive(active);
		}

		/// <summary>
		/// Re-reads the purchase state (IAP only) and the unlocked field, then redraws; the texts
		/// and the new notice are left untouched.
		/// </summary>
		public void RefreshNode()
		{
			if(_isIAPEvent)
			{
				_isPurchased = EncryptedStorage.IsNCIAPProductPurchased(_iapProductID);
			}
			_isEventUnlocked = DialogueLua.GetQuestField(_questMainName, "IsEventUnlocked").AsBool;
			CheckAndUnlockNode();
		}
	}
}
