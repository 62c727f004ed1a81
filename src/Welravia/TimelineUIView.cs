/*
 * Drives the timeline screen, where each quest is a node shown as hidden, locked, priced or
 * revealed from quest progress and purchase state. Awake finds the scroll content, and after game
 * data loads SetupTimelineNode wraps each content child whose name contains "Quest" in a
 * TimelineNode keyed by that name, which is also the quest name for Dialogue System lookups. Bus
 * events show or close the screen, rebuild nodes after a storage reset, refresh them after a
 * purchase, and re-check single nodes when quests end or unlock. Each node maps its flags onto
 * lock icons and opens popups leading to buying or playing a story.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Attributes;
using uFrame.IOC;
using UniRx;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using PixelCrushers.DialogueSystem;
using System.Linq;
using uFrame.MVVM.EventCommands;

namespace Welravia
{
    public class TimelineUIView : TimelineUIViewBase
    {
        [Inject("GameManager")]
        public GameManagerViewModel gameManager;
        /// <summary>
        /// Content transform of the scroll view; its direct children are the candidates read by
        /// SetupTimelineNode, so Awake must have run before any rebuild.
        /// </summary>
        private Transform _timelineElementList;
        private ScrollRect _scrollRect;

        /// <summary>
        /// The condition reduces to "not an IAP event, or an IAP event already completed"; an
        /// incomplete IAP event leaves its node as is, and an event with no matching node is
        /// ignored.
        /// </summary>
        private void OnEventConditionDataChangedFromDebugEvent(EventConditionDataChangedFromDebugEvent data)
        {
            if (!data.EventDetailInfo.IsIAPEvent() || (data.EventDetailInfo.IsIAPEvent() && data.EventDetailInfo.IsCompleted()))
            {
                if (_timelineNodeDic.ContainsKey(data.EventDetailInfo.MainName))
                    _timelineNodeDic[data.EventDetailInfo.MainName].CheckAndUnlockNode();
            }
        }

        /// <summary>
        /// Re-reads purchase and unlock state for every node and redraws it; the package purchase
        /// event carries a product ID rather than a quest name, so all nodes are refreshed.
        /// </summary>
        private void RefreshAllTimelineNode()
        {
            foreach (KeyValuePair<string, TimelineNode> node in _timelineNodeDic)
            {
                node.Value.RefreshNode();
            }
        }

        /// <summary>
        /// All subscriptions are disposed with this view. The storage reset handler rebuilds every
        /// node, so state read from the old storage is dropped.
        /// </summary>
        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();
            OnEvent<OpenTimelineUICommand>().Subscribe(_ =>
            {
                ExecuteShow();
            }).DisposeWith(this);

            OnEvent<CloseTimelineUICommand>().Subscribe(_ =>
            {
                ExecuteClose();
            }).DisposeWith(this);

            OnEvent<UnlockIAPQuestEventCommand>().Subscribe(a =>
            {
                UnlockIAPTimeNode(a.QuestMainName);
            }).DisposeWith(this);

            OnEvent<EncryptedStorage.EncryptedStorageResetedEvent>().Subscribe(_ =>
            {
                SetupTimelineNode();
            }).DisposeWith(this);

            // Only a purchase of this exact product ID triggers a refresh; other non-consumable
            // purchases are not handled here.
            OnEvent<EncryptedStorage.IAPPurchasedNonConsumableProductEvent>().Where(a => string.Equals(a.productID, "gseeds.jekyllandhyde.package1")).Subscribe(_ =>
            {
                RefreshAllTimelineNode();
            }).DisposeWith(this);

            // The debug condition-change handler is wired only in debug builds and only for
            // conditions of the Event type.
            if (Debug.isDebugBuild)
            {
                OnEvent<EventConditionDataChangedFromDebugEvent>().Where(a => a.EventConditionType == EventConditionType.Event).Subscribe(OnEventConditionDataChangedFromDebugEvent).DisposeWith(this);
            }
        }

        protected override void Awake()
        {
            // Both lookups use fixed hierarchy paths under uiContainer; if the prefab hierarchy
            // differs, Find returns null and GetComponent cannot be called on it.
            _scrollRect = uiContainer.transform.Find("PanelBackground/PanelTimeline/ScrollViewTimeline").GetComponent<ScrollRect>();
            _timelineElementList = uiContainer.transform.Find("PanelBackground/PanelTimeline/ScrollViewTimeline/Viewport/Contents");
        }

        /// <summary>
        /// Keyed by child object name, which doubles as the quest main name; handlers look up nodes
        /// by the quest's MainName, so the two must match exactly.
        /// </summary>
        Dictionary<string, TimelineNode> _timelineNodeDic = new Dictionary<string, TimelineNode>();
        protected override void Initialize()
        {
            base.Initialize();
            TimelineUI.PopupType = PopupType.NewScreen;
        }

        public override void OnActive()
        {
            base.OnActive();
            // Each activation asks for the currency bar to be shown alongside the timeline.
            Publish(new ShowCurrencyUICommand());
        }

        private void SetupTimelineNode()
        {
            // Clearing first lets this run again after a storage reset without Add throwing on
            // keys left from the previous build; every run creates fresh nodes that re-read their
            // state.
            _timelineNodeDic.Clear();

            Debug.Log($"SetupTimelineElement");

            for(int i = 0; i < _timelineElementList.childCount; i++)
            {
                Transform timeNode = _timelineElementList.GetChild(i);

                string childName = timeNode.name;
                // The match is case-sensitive; a child whose name lacks "Quest" gets no node and
                // is never touched by the handlers.
                if (!childName.Contains("Quest"))
                    continue;

                // The constructor wires the button and reads quest fields and purchase records at
                // once, so quest data must already be available; this runs after game data load
                // and on storage reset.
                TimelineNode node = new TimelineNode(timeNode);
                _timelineNodeDic.Add(childName, node);
            }
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException if no node has this name. Only the cached unlock
        /// flag changes here; a later RefreshNode reloads it from the IsEventUnlocked quest field.
        /// </summary>
        private void UnlockIAPTimeNode(string questMainName)
        {
            Debug.Log($"qusetMainName : {questMainName}");

            _timelineNodeDic[questMainName].SetEventUnlocked(true);
            _timelineNodeDic[questMainName].CheckAndUnlockNode();
        }

        protected override void OnLoadGameDataCompleted()
        {
            base.OnLoadGameDataCompleted();
            // Nodes are built only now because their constructor reads quest fields that depend on
            // loaded game data.
            SetupTimelineNode();
        }

        protected override void OnQuestEnd(ConversationEvent data)
        {
            base.OnQuestEnd(data);

            EventDetailInfo info = data.EventInfo.QuestInfo;

            // A non-IAP quest re-checks its node only when EntryNum equals 1, an IAP quest only
            // once completed; any other quest end leaves the node unchanged.
            if ((!info.IsIAPEvent() && info.EntryNum == 1) || ((info.IsIAPEvent() && info.IsCompleted())))
            {
                if (_timelineNodeDic.ContainsKey(info.MainName))
                    _timelineNodeDic[info.MainName].CheckAndUnlockNode();
            }
        }

        /// <summary>
        /// Holds one node's UI references and three cached flags: IAP or not, event unlocked,
        /// purchased. The flags come from quest fields and EncryptedStorage, and CheckAndUnlockNode
        /// combines them with the quest's assigned state to decide visibility.
        /// </summary>
        private class TimelineNode
        {
            private string _questMainName;
            private bool _isIAPEvent;
            private bool _isEventUnlocked;
            private bool _isPurchased;

            Transform _timelineNode;
            Button _iconButton;
            Image _iconSymbolImage;
            Image _chainImage;
            Image _coinImage;
            Image _playImage;
            Image _questionImage;
            Transform _questDate;
            TextMeshProUGUI _questDateText;
            Transform _questTitle;
            TextMeshProUGUI _questTitleText;
            Transform _price;
            TextMeshProUGUI _priceText;

            /// <summary>
            /// Set only for IAP quests; for other quests it stays null.
            /// </summary>
            string _iapProductKey;

            public TimelineNode(Transform timelineNode)
            {
                Debug.Log(timelineNode.name);
                _timelineNode = timelineNode;
                _questMainName = _timelineNode.name;

                // All of these paths are relative to the node, so every node child in the scene
                // must have the same internal layout.
                _iconButton = _timelineNode.Find("Icon/ButtonIcon").GetComponent<Button>();
                _iconSymbolImage = _iconButton.transform.Find("ImageSymbol").GetComponent<Image>();
                _coinImage = _iconButton.transform.Find("Lock/ImageCoin").GetComponent<Image>();
                _chainImage = _iconButton.transform.Find("Lock/ImageChain").GetComponent<Image>();
                _playImage = _iconButton.transform.Find("Lock/ImagePlay").GetComponent<Image>();
                _questionImage = _iconButton.transform.Find("Lock/ImageQuestion").GetComponent<Image>();

                _questDate = _timelineNode.Find("QuestDate");
                _questDateText = _timelineNode.Find("QuestDate/TextQuestDate").GetComponent<TextMeshProUGUI>();

                _questTitle = _timelineNode.Find("QuestTitle");
                _questTitleText = _timelineNode.Find("QuestTitle/TextQuestTitle").GetComponent<TextMeshProUGUI>();

                _price = _timelineNode.Find("Price");
                _priceText = _timelineNode.Find("Price/TextPrice").GetComponent<TextMeshProUGUI>();


                // Removing old listeners keeps exactly one click handler when nodes are rebuilt
                // over the same scene objects, as after a storage reset; without it each rebuild
                // would add another.
                _iconButton.onClick.RemoveAllListeners();
                _iconButton.onClick.AddListener(OnIconButtonClicked);

                Setup();
            }

            void Setup()
            {
                // 퀘스트 타이틀 텍스트 설정
                _questTitleText.text = DialogueLua.GetLocalizedQuestField(_questMainName, "EventName").AsString;

                // 스토리 날짜 텍스트 설정
                string dateText = DialogueLua.GetQuestField(_questMainName, "Entry_1_Date").AsString;
                // For example an Entry_1_Date of "3/14" splits into "3" and "14" and is shown as
                // "3. 14".
                string[] dateTextArr = dateText.Split('/');

                Debug.LogFormat("QuestTitle : {0}, QuestDate : {1}", _questMainName, dateText);
                int chapter = DialogueLua.GetQuestField(_questMainName, "Chapter").AsInt;
                if(chapter == 100) _questDateText.text = "???";
                else _questDateText.text = string.Format("{0}. {1}", dateTextArr[0], dateTextArr[1]);



                _isIAPEvent = DialogueLua.GetQuestField(_questMainName, "IsIAPEvent").AsBool;
                

                if(_isIAPEvent)
                {
                    // For example a quest named "QuestA" gets the product key "NC_IAP_QuestA".
                    _iapProductKey = "NC_IAP_" + _questMainName;
                    _isPurchased = AutoSingletonManager<EncryptedStorage>.Instance.IsPurchased(_iapProductKey);

                    GameDataEditor.GDEGame_NonConsumableIAPProductData data = AutoSingletonManager<EncryptedStorage>.Instance.GetNCIAPProductInfo(_iapProductKey);
                    // Without product info the price text falls back to 9999; PurchaseStory later
                    // parses this same text as the cost.
                    if(data == null)
                    {
                        Debug.Log($"Could not found iapProductInfo in EncryptedStorage. key : {_iapProductKey}");
                        _priceText.text = 9999.ToString();
                    }
                    else
                    {
                        _priceText.text = data.purchaseCost.ToString();
                    }
                    

                }

                // Read last, because CheckAndUnlockNode needs all three flags.
                _isEventUnlocked = DialogueLua.GetQuestField(_questMainName, "IsEventUnlocked").AsBool;

                CheckAndUnlockNode();
            }

            /// <summary>
            /// While the quest is unassigned, only the question mark appears for a non-IAP node; an
            /// IAP node also shows the chain until unlocked, coin and price until purchased, and
            /// play only when both hold. Example: IAP, purchased, not unlocked shows chain and
            /// question mark but no coin, price or play. Once the quest is assigned, symbol, date
            /// and title show and every lock icon hides whatever the IAP flags say.
            /// </summary>
            public void CheckAndUnlockNode()
            {
                Debug.LogFormat("_isIAPEvent : {0}, _isEventUnlocked : {1}, _isPurchased : {2}", _isIAPEvent, _isEventUnlocked, _isPurchased);
                // 해금이 되지 않은 노드일 경우
                if (QuestLog.IsQuestUnassigned(_questMainName)) //퀘스트가 시작되지 않았을 경우
                {
                    _chainImage.gameObject.SetActive(_isIAPEvent && !_isEventUnlocked);
                    _price.gameObject.SetActive(_isIAPEvent && !_isPurchased);
                    _coinImage.gameObject.SetActive(_isIAPEvent && !_isPurchased);


                    _playImage.gameObject.SetActive(_isIAPEvent && _isPurchased && _isEventUnlocked);
                    _questionImage.gameObject.SetActive(true);

                    _iconSymbolImage.gameObject.SetActive(false);

                    _questDate.GetComponent<Image>().enabled = false;
                    _questDateText.gameObject.SetActive(false);

                    _questTitle.gameObject.SetActive(false);
                }
                // 해금이 된 노드일 경우
                else
                {
                    _chainImage.gameObject.SetActive(false);
                    _coinImage.gameObject.SetActive(false);
                    _price.gameObject.SetActive(false);

                    _playImage.gameObject.SetActive(false);
                    _questionImage.gameObject.SetActive(false);

                    _iconSymbolImage.gameObject.SetActive(true);
                    
                    _questDate.GetComponent<Image>().enabled = true;
                    _questDateText.gameObject.SetActive(true);

                    _questTitle.gameObject.SetActive(true);
                }
            }

            /// <summary>
            /// IsUnlocked nodes ignore clicks. An unpurchased IAP node offers to buy; a purchased
            /// but locked one shows the locked notice; a purchased and unlocked one warns while a
            /// main quest is running, else offers to play. A non-IAP node reaching the end only
            /// shows the main-story locked notice.
            /// </summary>
            void OnIconButtonClicked()
            {
                Debug.Log("OnIconButtonClicked");
                Debug.LogFormat("qusetMainName : {0}, _isIAPEvent : {1}, _isEventUnlocked : {2}, _isPurchased : {3}", _questMainName, _isIAPEvent, _isEventUnlocked, _isPurchased);
                if (IsUnlocked())
                {
                    // 아무것도 하지마.
                    return;
                }
                
                // IAP 이벤트일 경우
                if (_isIAPEvent)
                {
                    // IAP 이벤트 버튼 해금이 되었고, 구매 했을 때, IAP 이벤트 재 생
                    if( _isPurchased)
                    {
                        if(_isEventUnlocked)
                        {
                            // 만약 메인퀘스트가 진행중일 경우
                            if (MMTools.IsOnQuest())
                                uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand
                                {
                                    Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Notification_Header),
                                    Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Timeline_WarningOnMainQuest_Description),
                                    NoDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close)
                                });
                            // 메인퀘스트가 진행중이지 않으면 플레이 해
                            else
                                uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand
                                {
                                    Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Notification_Header),
                                    Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Timeline_PlaySecretQuest_Description),
                                    YesCallback = PlayIAPQuestEvent,
                                    YesDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Start),
                                    NoDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close)
                                });
                            
                        }
                        else
                        {
                            uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand
                            {
                                Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Notification_Header),
                                Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Timeline_SecretStoryLocked_Description),
                                NoDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close)

                            });
                        }
                    }
                    else // 아직 구매하지 않았으면 구매하시겠습니까? 팝업
                    {
                        uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand
                        {
                            Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Notification_Header),
                            Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Timeline_BuySecretQuest_Description),
                            Footer1 = string.Format(AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_PriceWithGoldIcon), _priceText.text),
                            YesCallback = PurchaseStory,
                            YesDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_BuyingStory_Button_Buy),
                            NoDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close)
                        });
                        return;
                    }
                    
                }
                // IAP Event가 아닐 때
                else
                {
                    if(QuestLog.GetQuestState(_questMainName) == QuestState.Unassigned)
                    {
                        uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand
                        {
                            Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Notification_Header),
                            Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Timeline_MainStoryLocked_Description),
                            NoDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close)
                        });
                    }
                }
            }

            /// <summary>
            /// The cost is parsed from the displayed price text, so the amount checked matches the
            /// popup price. Only a successful Purchase sets the flag and redraws; the unlock flag
            /// is untouched, so a purchased node still shows the chain until unlocked. Too little
            /// currency opens the predefined popup pointing to the shop instead.
            /// </summary>
            void PurchaseStory()
            {

                if(AutoSingletonManager<EncryptedStorage>.Instance.IsCurrencyPayble(int.Parse(_priceText.text)))
                {
                    if(AutoSingletonManager<EncryptedStorage>.Instance.Purchase(_iapProductKey))
                    {
                        _isPurchased = true;
                        CheckAndUnlockNode();
                    }
                    else
                    {
                        Debug.LogError("Failed Purchasing IAPProduct. productKey is : " + _iapProductKey);
                        _isPurchased = false;
                    }
                    
                }
                else
                {
                    uFrameKernel.Instance.Publish(new ShowPredefinedPopupCommand{PredefinedPopupType = PredefinedPopupType.NoEnoughGoToIAPShop});
                }
            }

            bool IsPurchased()
            {

                return AutoSingletonManager<EncryptedStorage>.Instance.IsPurchased(_iapProductKey);
            }

            /// <summary>
            /// Reached only from the Yes button of the play popup; the quest name tells listeners
            /// which IAP quest to start.
            /// </summary>
            void PlayIAPQuestEvent()
            {
                Debug.Log("questMainName : " + _questMainName);
                uFrameKernel.EventAggregator.Publish(new PlayIAPQuestEventCommand{IAPQuestEventMainName = _questMainName});
            }

            /// <summary>
            /// Changes only the cached flag without redrawing; callers call CheckAndUnlockNode
            /// afterwards.
            /// </summary>
            public void SetEventUnlocked(bool isEventUnlocked)
            {
                Debug.Log("isEventUnlocked : " + isEventUnlocked);
                _isEventUnlocked = isEventUnlocked;
            }

            /// <summary>
            /// True once the quest is assigned and, for IAP, also purchased and unlocked. Example:
            /// an assigned but unpurchased IAP quest returns false, so its click still opens the
            /// buy popup.
            /// </summary>
            bool IsUnlocked()
            {
                return !QuestLog.IsQuestUnassigned(_questMainName) && (!_isIAPEvent || (_isIAPEvent && _isPurchased && _isEventUnlocked));
            }
            /// <summary>
            /// Re-reads the purchase record and the unlock field and redraws, keeping UI
            /// references, the IAP flag and the price from Setup.
            /// </summary>
            public void RefreshNode()
            {
                if(_isIAPEvent)
                {
                    _isPurchased = AutoSingletonManager<EncryptedStorage>.Instance.IsPurchased(_iapProductKey);
                }

                _isEventUnlocked = DialogueLua.GetQuestField(_questMainName, "IsEventUnlocked").AsBool;
                CheckAndUnlockNode();
            }
        }
    }
}
