/*
 * Builds the quest journal screen: one page per unlocked journal item, each page showing that
 * item's info entries, plus a detail popup, an envelope/letter toggle and a button that switches
 * to the timeline. Awake looks up every child element by hierarchy path and must run before any
 * page is drawn. Pages are ordered by QuestJournal.UnlockedItemNumDict, and _gameOrderDictIndex (a
 * position in that dictionary) is the shared cursor that the arrow buttons, OnActive,
 * CurrentQuestGameOrderChanged and OpenWithQuestMainName move before calling ChangePage. A page
 * uses one of five prebuilt board layouts, chosen by how many info entries the item has. Opening
 * an entry's popup marks it verified and writes that flag back into the quest's Lua field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DoozyUI;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using TMPro;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Extensions;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Views;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Welravia
{
    public class QuestJournalUIView : QuestJournalUIViewBase
    {
        /// <summary>
        /// Number of prebuilt board layouts, "QuestCount1" to "QuestCount5", where layout n has n
        /// info slots; ChangePage also hides exactly this many board children, so an item needs
        /// between 1 and 5 info entries.
        /// </summary>
        private const int MAX_QUESTITEM_COUNT = 5;
        /// <summary>
        /// Frame sprite keys that ChangePage picks between, according to each info entry's
        /// IsEssential flag.
        /// </summary>
        private const string ESSENTIAL_FRAME_GDEKEY = "Sprite_QuestJournalItemInfo_Essential";
        private const string NORMAL_FRAME_GDEKEY = "Sprite_QuestJournalItemInfo_Normal";
        private const string CLOSED_ENVELOPE_SPRITE_KEY = "Sprite_QuestJournal_Envelope_Closed";
        private const string OPENED_ENVELOPE_SPRITE_KEY = "Sprite_QuestJournal_Envelope_Opened";

        /// <summary>
        /// GC 최소화를 위한 StringBuilder
        /// </summary>
        private StringBuilder _sb;

        /// <summary>
        /// 퀘스트정보보기 팝업
        /// </summary>
        private GameObject _itemInfoPopup;

        private TextMeshProUGUI _itemInfoPopupTitleText;
        private Image _itemInfoPopupImage;
        private TextMeshProUGUI _itemInfoPopupDescriptionText;
        private Button _itemInfoPopupCloseButton;

        /// <summary>
        /// Header
        /// </summary>
        private Transform _header;

        private TextMeshProUGUI _questTitle;
        private Button _pageToLeftButton;
        private Button _pageToRightButton;

        /// <summary>
        /// Board
        /// </summary>
        private Transform _board;

        /// <summary>
        /// Entry n-1 holds the slot references for the layout with n slots, so every array in it
        /// has length n; ChangePage indexes it with InfoCollection.Count - 1.
        /// </summary>
        private List<QuestInfoObject> _gameobjectQuestInfos;
        /// <summary>
        /// Board children in hierarchy order; ChangePage activates child Count - 1, so the children
        /// must be ordered QuestCount1 to QuestCount5.
        /// </summary>
        private List<GameObject> _questInfoGOsList;

        // 타임라인창으로 이동
        private Button _timelineButton;

        // 봉투
        private GameObject _envelope;
        private Button _envelopeButton;
        private Image _envelopeImage;

        // 해서
        private Button _letterButton;
        private TextMeshProUGUI _letterText;

        /// <summary>
        /// 원래는 퀘스트 Gos(남아있는 진행도)의 Index였으나, 이제는 순차적인 Index가 아니기 때문에 퀘스트 GameOrder의 Key값으로 사용합니다.
        /// _unlockedItemNumDict의 Key 순서를 저장하고 있는 변수입니다.<br/>
        /// key : _gameOrderDictIndex, value : _unlockedItemNumDict.Key <br/>
        /// ex. { 1001, 2001, 3001 } = { 0, 1, 2 }
        /// </summary>
        private int _gameOrderDictIndex;

        /// <summary>
        /// 해금된 QuestJournalItemViewModel 단위의 Index값
        /// </summary>
        private int _currentItemNum;

        /// <summary>
        /// Denominator of the "x/y" page label; Awake sets it to 0 and only
        /// CurrentQuestGameOrderChanged sets it to the unlocked item count.
        /// </summary>
        private int _maxPage;

        private TextMeshProUGUI _pageText;

        /// <summary>
        /// 퀘스트 이름으로 퀘스트 일지창 열기 시 _shouldChangePageToMax는 false입니다. OnActive()에서 DefaultPage로 초기화하지 않기 위해 존재합니다.
        /// </summary>
        private bool _shouldOpenWithQuestName;

        // 타임라인창으로 이동하면서 같이 닫는처리를 해줌
        private JournalUIView _journalUIView;

        /// <summary>
        /// Parallel per-slot references for one layout; index k always refers to panel
        /// PnlQuestInfo{k+1}.
        /// </summary>
        public class QuestInfoObject
        {
            public TextMeshProUGUI[] titles;
            public Button[] popupButtons;
            public Image[] images;
            public Image[] frameImages;
            public GameObject[] notices;
        }

        /// <summary>
        /// Every lookup below chains GetComponent onto Transform.Find, so if a renamed or missing
        /// child makes Find return null, Awake throws before any binding happens.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _sb = new StringBuilder();

            _itemInfoPopup = transform.Find("UIContainer/PnlQuestInfoPopup").gameObject;
            _itemInfoPopupTitleText = _itemInfoPopup.transform.Find("QuestInfoTitle/TextTitle")
                .GetComponent<TextMeshProUGUI>();
            _itemInfoPopupImage =
                _itemInfoPopup.transform.Find("ImageQuestInfo").GetComponent<Image>();
            _itemInfoPopupDescriptionText = _itemInfoPopup.transform.Find("Description/TextDescription")
                .GetComponent<TextMeshProUGUI>();
            _itemInfoPopupCloseButton = _itemInfoPopup.transform.Find("ButtonCloseQuestInfoPopup")
                .GetComponent<Button>();

            _header = uiContainer.transform.Find("QuestHeader");
            _questTitle = _header.Find("QuestTitle/TextQuestTitle").GetComponent<TextMeshProUGUI>();
            _pageToLeftButton = _header.Find("ButtonLeft").GetComponent<Button>();
            _pageToRightButton = _header.Find("ButtonRight").GetComponent<Button>();

            _board = uiContainer.transform.Find("Board");
            _questInfoGOsList = new List<GameObject>();
            for (int i = 0; i < _board.childCount; i++)
            {
                _questInfoGOsList.Add(_board.GetChild(i).gameObject);
            }

            _gameobjectQuestInfos = new List<QuestInfoObject>();
            _gameobjectQuestInfos.Clear();
            // Builds one QuestInfoObject per layout size. For j = 3 it fills arrays of length 3
            // from "QuestCount3/PnlQuestInfo1" to "QuestCount3/PnlQuestInfo3".
            for (int j = 1; j <= MAX_QUESTITEM_COUNT; j++)
            {
                var questInfo = new QuestInfoObject();
                questInfo.titles = new TextMeshProUGUI[j];
                questInfo.popupButtons = new Button[j];
                questInfo.images = new Image[j];
                questInfo.frameImages = new Image[j];
                questInfo.notices = new GameObject[j];

                for (int k = 0; k < j; k++)
                {
                    // The frame path stays in the builder so that the next step can append
                    // "/TextInfoTitle" to it instead of rebuilding the whole string.
                    _sb.Clear().Append("QuestCount").Append(j).Append("/PnlQuestInfo").Append(k + 1);
                    questInfo.frameImages[k] = _board.Find(_sb.ToString()).GetComponent<Image>();

                    _sb.Append("/").Append("TextInfoTitle");
                    questInfo.titles[k] = _board.Find(_sb.ToString()).GetComponent<TextMeshProUGUI>();

                    // The title's parent is the PnlQuestInfo panel itself, so the slot's button is
                    // the component on that panel.
                    questInfo.popupButtons[k] = questInfo.titles[k].gameObject.transform.parent
                        .GetComponent<Button>();

                    _sb.Clear().Append("QuestCount").Append(j)
                        .Append("/")
                        .Append("PnlQuestInfo").Append(k + 1)
                        .Append("/")
                        .Append("ImageQuestInfo");
                    questInfo.images[k] = _board.Find(_sb.ToString()).GetComponent<Image>();

                    questInfo.notices[k] = _board
                        .Find($"QuestCount{j}/PnlQuestInfo{k + 1}/ImageNotice")
                        .gameObject;
                }

                _gameobjectQuestInfos.Add(questInfo);
            }

            _envelope = uiContainer.transform.Find("Envelope").gameObject;
            _envelopeButton = _envelope.transform.Find("ButtonEnvelope").GetComponent<Button>();
            _envelopeImage = _envelopeButton.transform.GetComponent<Image>();

            _letterButton = _envelope.transform.Find("ButtonPaper").GetComponent<Button>();
            _letterText = _letterButton.transform.Find("TextContent").GetComponent<TextMeshProUGUI>();

            _timelineButton = uiContainer.transform.Find("ButtonGoToTimeline").GetComponent<Button>();

            _pageText = uiContainer.transform.Find("TextPage").GetComponent<TextMeshProUGUI>();

            // Taken from the same GameObject; the timeline button uses it to mark the whole
            // journal inactive.
            _journalUIView = transform.GetComponent<JournalUIView>();

            _maxPage = 0;
            _shouldOpenWithQuestName = false;
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // 혹시나 ePub_Lua에서 처리 누락되었을 경우 대비
            this.OnEvent<UnlockQuestJournalItemInfoCommand>()
                .Subscribe(QuestJournal.Execute)
                .DisposeWith(this);

            // Opening by name goes through OpenWithQuestMainName, which picks the page before it
            // shows the window.
            this.OnEvent<OpenQuestJournalCommand>()
                .Subscribe(a =>
                {
                    OpenWithQuestMainName(a.QuestMainName);
                })
                .DisposeWith(this);
        }

        public override void Bind()
        {
            base.Bind();

            // 정보 보기 팝업 닫기 버튼
            this.BindButtonToHandler(_itemInfoPopupCloseButton, OnClosePopupClicked);

            // 이전 페이지 버튼
            this.BindButtonToHandler(_pageToLeftButton, () =>
            {
                // Wraps backwards. With 3 unlocked entries, position 0 becomes -1 and then 2. With
                // none, it becomes -1, GetItemNum returns -1 and ChangePage leaves the screen as
                // it is.
                _gameOrderDictIndex -= 1;
                if (_gameOrderDictIndex < 0)
                {
                    _gameOrderDictIndex = QuestJournal.UnlockedItemNumDict.Count - 1;
                }

                ChangePage(GetItemNum(_gameOrderDictIndex));
            });

            // 다음 페이지 버튼
            this.BindButtonToHandler(_pageToRightButton, () =>
            {
                // Wraps forwards. With 3 entries, position 2 becomes 3, which is not below the
                // count, so it goes back to 0.
                _gameOrderDictIndex += 1;
                if (_gameOrderDictIndex >= QuestJournal.UnlockedItemNumDict.Count)
                {
                    _gameOrderDictIndex = 0;
                }

                ChangePage(GetItemNum(_gameOrderDictIndex));
            });

            // 봉투 클릭시 해서로 이동
            this.BindButtonToHandler(_envelopeButton, () =>
            {
                // Shows the letter and swaps the envelope to its opened sprite; the letter button
                // below reverses both.
                UIManager.ShowUiElement("Letter", "QuestJournal");
                _envelopeImage.sprite =
                    AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(
                        GDEItemKeys.Game_Sprite_Sprite_QuestJournal_Envelope_Opened);
            });

            // 해서 클릭시 원위치
            this.BindButtonToHandler(_letterButton, () =>
            {
                UIManager.HideUiElement("Letter", "QuestJournal");
                _envelopeImage.sprite =
                    AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(
                        GDEItemKeys.Game_Sprite_Sprite_QuestJournal_Envelope_Closed);
            });

            this.BindButtonToHandler(_timelineButton, () =>
            {
                // Closes this view first, then flags the parent journal inactive, and only then
                // asks for the timeline to open.
                ExecuteClose();

                _journalUIView.JournalUI.IsActive = false;
                
                Publish(new OpenTimelineUICommand());
            });
        }

        /// <summary>
        /// QuestJournal - Active 시, 가장 마지막 페이지로 (가장 최근에 진행한 퀘스트 일지)
        /// 퀘스트 이름으로 처음 퀘스트 일지 열기시, 해당 페이지로 이동합니다.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            // A plain opening jumps to the last entry in the dictionary's enumeration order. When
            // OpenWithQuestMainName set the flag, the page it chose is kept instead.
            if (!_shouldOpenWithQuestName && QuestJournal.UnlockedItemNumDict.Count > 0)
            {
                int itemNum = QuestJournal.UnlockedItemNumDict.Values.ElementAt(QuestJournal.UnlockedItemNumDict.Count - 1);
                _gameOrderDictIndex = QuestJournal.UnlockedItemNumDict.Count - 1;

                ChangePage(itemNum);
            }
        }

        public override void OnInactive()
        {
            base.OnInactive();

            // Cleared on close so that the next plain opening goes back to the latest page.
            _shouldOpenWithQuestName = false;
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// 진행중인 퀘스트 GameOrder 값에 따라 QuestJournal 초기 페이지를 결정 (가장 최근에 진행한 퀘스트 일지를 띄워줌) <br/>
        /// 의미 없는 값이 들어올 경우 빈페이지 출력
        /// </summary>
        /// <param name="questGameOrder"></param>
        public override void CurrentQuestGameOrderChanged(int questGameOrder)
        {
            base.CurrentQuestGameOrderChanged(questGameOrder);

            // Skips changes that arrive before the view model reports its bindings are finished,
            // and any change while nothing is unlocked.
            if (!QuestJournal.IsUFrameBindingFinished)
                return;

            if (QuestJournal.UnlockedItemNumDict.Count == 0)
                return;

            Debug.Log($"CurrentQuestGameOrder : {questGameOrder}");

            // 이전에 진행한 퀘스트가 아무것도 없을 경우, 끝 페이지로 가는 중 에러 발생으로 인한 수정 2020.08.08
            _maxPage = QuestJournal.UnlockedItemNumDict.Count;

            // Linear search of the keys for the game order. For keys {1001, 2001, 3001} and 2001,
            // the position becomes 1 and the label reads "2/3". If no key matches, the previous
            // position is kept and that page is redrawn.
            for (int i = 0; i < QuestJournal.UnlockedItemNumDict.Count; i++)
            {
                if (QuestJournal.UnlockedItemNumDict.Keys.ElementAt(i) == questGameOrder)
                {
                    Debug.LogFormat(" index : {0}, curGameOrder : {1}", i, questGameOrder);
                    _gameOrderDictIndex = i;
                }
            }

            ChangePage(GetItemNum(_gameOrderDictIndex));
        }

        /// <summary>
        /// QuestJournalItemViewModel의 Item Num을 반환합니다. <br/>
        /// </summary>
        /// <param name="dictIndex">Dictionary<int, int>.Key</param>
        /// <returns></returns>
        private int GetItemNum(int dictIndex)
        {
            if (QuestJournal.UnlockedItemNumDict.Count == 0 ||
                dictIndex < 0 ||
                dictIndex >= QuestJournal.UnlockedItemNumDict.Count)
            {
                return -1;
            }

            return this.QuestJournal.UnlockedItemNumDict.Values.ElementAt(dictIndex);
        }

        /// <summary>
        /// 퀘스트 일지 페이지 넘김
        /// </summary>
        /// <param name="currentItemNum"></param>
        private void ChangePage(int currentItemNum)
        {
            Debug.Log($" currentItem(int) : {currentItemNum}");

            // 유효하지 않은 인덱스 값 일 때
            if (currentItemNum < 0 || currentItemNum == -1 || currentItemNum >= QuestJournal.ItemCollection.Count)
            {
                return;
            }

            // 해금되지 않은 값 일 때
            if (!QuestJournal.ItemCollection[currentItemNum].IsUnlocked)
            {
                return;
            }

            // Label is position + 1 over _maxPage; position 1 of 3 shows "2/3".
            _pageText.text = $"{_gameOrderDictIndex + 1}/{_maxPage}";

            // Hides all five layouts; only the one that matches this item's info count is switched
            // on at the end.
            for (int i = 0; i < MAX_QUESTITEM_COUNT; i++)
            {
                _questInfoGOsList[i].SetActive(false);
            }

            QuestJournalItemViewModel item = this.QuestJournal.ItemCollection[currentItemNum];

            _questTitle.text = DialogueLua.GetLocalizedQuestField(item.QuestName, "EventName").AsString;

            // Info entry i fills slot i of layout Count - 1. An item with 3 entries writes into
            // _gameobjectQuestInfos[2] and activates board child 2.
            for (int i = 0; i < item.InfoCollection.Count; i++)
            {
                Debug.LogFormat(
                    "Info name : {0}, order : {1}, IsUnlocked : {2}, IsVerified : {3}",
                    item.InfoCollection[i].Title, item.InfoCollection[i].OrderNum,
                    item.InfoCollection[i].IsUnlocked, item.InfoCollection[i].IsVerified);

                _gameobjectQuestInfos[item.InfoCollection.Count - 1].frameImages[i].sprite =
                    item.InfoCollection[i].IsEssential
                        ? AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(ESSENTIAL_FRAME_GDEKEY)
                        : AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(NORMAL_FRAME_GDEKEY);

                // A locked entry shows a placeholder title with its image and notice hidden, so
                // nothing about it is revealed.
                if (!item.InfoCollection[i].IsUnlocked)
                {
                    _gameobjectQuestInfos[item.InfoCollection.Count - 1].titles[i].text = "? ? ? ?";
                    _gameobjectQuestInfos[item.InfoCollection.Count - 1].images[i].enabled = false;
                    _gameobjectQuestInfos[item.InfoCollection.Count - 1].notices[i].SetActive(false);
                }
                else
                {
                    _gameobjectQuestInfos[item.InfoCollection.Count - 1].titles[i].text =
                        AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(item.InfoCollection[i]
                            .LocalizedTitleGDEKey);
                    _gameobjectQuestInfos[item.InfoCollection.Count - 1].images[i].enabled = true;
                    _gameobjectQuestInfos[item.InfoCollection.Count - 1].images[i].sprite =
                        AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(item.InfoCollection[i]
                            .SpriteGDEKey);

                    // The notice marker stays visible until the entry has been verified by opening
                    // its popup.
                    _gameobjectQuestInfos[item.InfoCollection.Count - 1].notices[i]
                        .SetActive(!item.InfoCollection[i].IsVerified);
                }
            }

            _questInfoGOsList[item.InfoCollection.Count - 1].SetActive(true);
        }

        /// <summary>
        /// 특정 퀘스트 일지 팝업 보여주기
        /// </summary>
        /// <param name="index"></param>
        public void ShowQuestPopup(int index)
        {
            QuestJournalItemViewModel item = this.QuestJournal.ItemCollection[GetItemNum(_gameOrderDictIndex)];

            if (index >= item.InfoCollection.Count)
            {
                return;
            }

            if (!item.InfoCollection[index].IsUnlocked)
            {
                Publish(new ShowModalPopupCommand()
                {
                    Header = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys
                        .Game_LocalizedText_Local_QuestJournal_Warning_Header),
                    Description = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys
                        .Game_LocalizedText_Local_QuestJournal_Warning_Description),
                    YesDescription = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys
                        .Game_LocalizedText_Local_UI_Popup_Button_Yes),
                    YesCallback = null
                });
                return;
            }

            // The notice is hidden and the entry marked verified before the save call, so the Lua
            // field and the view model agree once the popup is open.
            _gameobjectQuestInfos[item.InfoCollection.Count - 1].notices[index].SetActive(false);

            item.InfoCollection[index].IsVerified = true;

            // Persists the flag by OrderNum, the entry's position in the quest's verified list,
            // not by its slot index.
            SaveQuestJournalInfoVerified(item.QuestName, item.InfoCollection[index].OrderNum);


            _itemInfoPopupTitleText.text =
                AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(item.InfoCollection[index]
                    .LocalizedTitleGDEKey);
            _itemInfoPopupDescriptionText.text =
                AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(item.InfoCollection[index]
                    .LocalizedDescriptionGDEKey);
            _itemInfoPopupImage.sprite =
                AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey(item.InfoCollection[index]
                    .SpriteGDEKey, ResourceManager.CacheLifeTime.Temp);
            // Resizes the image to the sprite's own pixel size, so popups with differently sized
            // artwork aren't stretched.
            _itemInfoPopupImage.SetNativeSize();

            _itemInfoPopup.SetActive(true);

            // Pushes a UI depth level with OnClosePopupClicked as its close action;
            // OnClosePopupClicked pops it again, which keeps the depth stack balanced.
            Publish(new UIDepthChangeEvent(UIDepthChangeType.Push, OnClosePopupClicked));
        }

        /// <summary>
        /// questMainName의 마지막 퀘스트 일지 페이지와 함께 QuestJournal창을 엽니다.
        /// </summary>
        /// <param name="questMainName"></param>
        private void OpenWithQuestMainName(string questMainName)
        {
            Debug.LogFormat("OpenWithQuestMainName : {0}", questMainName);
            var targetItem = QuestJournal.ItemCollection.FirstOrDefault(item => string.Equals(questMainName, item.QuestName));
            if (targetItem == null)
            {
                Debug.LogErrorFormat(
                    "{0} is not exist in QuestJournal. Not unlocked yet or wrong Quest Main Name.",
                    questMainName);
                return;
            }

            _shouldOpenWithQuestName = true;

            // If the item is unlocked, the cursor moves to the position of its ItemNum among the
            // dictionary values, and the page shown is the first ItemCollection entry with that
            // name. If it is not unlocked, the current page is redrawn.
            if (QuestJournal.UnlockedItemNumDict.ContainsValue(targetItem.ItemNum))
            {
                _gameOrderDictIndex = QuestJournal.UnlockedItemNumDict.Values.ToList().IndexOf(targetItem.ItemNum);
                ChangePage(QuestJournal.ItemCollection.AsEnumerable()
                .ToList()
                .FindIndex(item => string.Equals(questMainName, item.QuestName)));
            }

            else
            {
                ChangePage(GetItemNum(_gameOrderDictIndex));
            }

            // The journal container is opened first, and then this view is shown.
            Publish(new OpenJournalUICommand());
            ExecuteShow();
        }

        /// <summary>
        /// Shared by the close button and the depth stack; hides the popup and pops the level
        /// pushed in ShowQuestPopup.
        /// </summary>
        private void OnClosePopupClicked()
        {
            _itemInfoPopup.SetActive(false);
            Publish(new UIDepthChangeEvent(UIDepthChangeType.Pop, null));
        }

        #region 퀘스트 일지 반영 관련

        /// <summary>
        /// 퀘스트 팝업 누를시 검증완료처리
        /// 팝업창을 누른 순간, 4곳에서 스냅샷이 저장된다<br />
        /// 종료시, 시작시, 씬변경시, 일시정지시<br />
        /// 검증완료된 정보를 스냅샷에 넣어두기 위해서는 스냅샷을 저장하는 함수들이 실행되기 전에 우선 translationBoxItem의 검증상태값을 바꿔둬야 한다. <br />
        /// 팝업창을 누른 순간에 스냅샷 저장을 위한 준비도 하자 <br />
        /// </summary>
        /// <param name="questName"></param>
        /// <param name="orderNum"></param>
        private void SaveQuestJournalInfoVerified(string questName, int orderNum)
        {
            string isVerifiedString = DialogueLua.GetQuestField(questName, "QuestJournalInfoItemVerifiedList").AsString;

            Debug.LogFormat("Before Save : {0}", isVerifiedString);
            List<bool> isVerifiedList = MMTools.StringToListBoolean(isVerifiedString, ',');

            isVerifiedList[orderNum] = true;

            isVerifiedString = MMTools.ListBooleanToString(isVerifiedList);

            Debug.LogFormat("After Save : {0}", isVerifiedString);
            DialogueLua.SetQuestField(questName, "QuestJournalInfoItemVerifiedList", isVerifiedString);
        }

        #endregion

        /// <summary>
        /// Spec : #ResetData 전체 데이터 초기화
        /// </summary>
        /// <param name="command"></param>
        protected override void OnResetGameData(ResetGameDataCommand command)
        {
            base.OnResetGameData(command);

            for (int i = 0; i < _questInfoGOsList.Count; i++)
            {
                _questInfoGOsList[i].SetActive(false);
            }

            _questTitle.text =
                AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys
                    .Game_LocalizedText_Local_QuestJournal_Empty_Title);

            QuestJournal.ExecuteReload();
        }

        /// <summary>
        /// Spec : #LoadSaveData 저장된 데이터 모든 시스템에 반영
        /// </summary>
        protected override void OnLoadGameDataCompleted()
        {
            // Pushes the loaded save data into the journal items once loading has finished.
            base.OnLoadGameDataCompleted();
            Debug.Log("SetQuestJournalItemSaveData");
            QuestJournal.ExecuteSetQuestJournalItemSaveData();
        }

        /// <summary>
        /// Spec : #QuestEnd 퀘스트 완료했을 때
        /// </summary>
        /// <param name="data"></param>
        protected override void OnQuestEnd(ConversationEvent data)
        {
            base.OnQuestEnd(data);

            var targetQuest =
                this.QuestJournal.ItemCollection.FirstOrDefault(item =>
                    string.Equals(item.QuestName, data.EventInfo.QuestInfo.MainName));

            if (targetQuest == null)
            {
                return;
            }

            targetQuest.IsUnlocked = true;

            var targetInfo = targetQuest.InfoCollection.FirstOrDefault(a => a.StoneNum == data.EventInfo.QuestInfo.EntryNum);

            if (targetInfo == null)
            {
                return;
            }
            
            targetInfo.IsUnlocked = true;
            
            Debug.LogFormat("Unlocked Quest Journal InfoItem Name : {0}, Stone_Order : {1}_{2}", targetInfo.Title, targetInfo.StoneNum, targetInfo.OrderNum);
        }
    }
}
