/*
 * Drives the achievement screen: Awake caches UI references by hierarchy path, and RefreshUI
 * redraws 25 slot buttons from AchievementUI.AchievementItemCollection, using each item's
 * GDEData.order as the slot index. Unlocked items that are not yet verified get a notice badge.
 * Opening a popup for such an item marks it verified and defers GDEDataManager.Save until
 * OnInactive. The popup layout depends on achievementType: "Normal" shows one localized
 * description, while "LondonJournal" shows up to five item buttons that close this screen and
 * publish OpenLondonJournalUICommand. A flag set during refresh makes the view publish
 * ShowAchievementUINewNoticeCommand on the next game-status change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UniRx;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PixelCrushers.DialogueSystem;
using DoozyUI;
using TMPro;
using GameDataEditor;

namespace Welravia
{
    public class AchievementUIView : AchievementUIViewBase
    {
        #region Private Variables
        /// <summary>
        /// Passed to DoozyUI UIManager together with the element name "Popup"; ShowPopup and
        /// OnPopupCloseClicked must use the same pair so the hide matches the show.
        /// </summary>
        private const string ACHIEVEMENT_DOOZY_CATEGORY = "Achievement";
        /// <summary>
        /// Number of slots looked up in Awake, so every GDEData.order used as an index into the
        /// slot arrays must lie in 0..24.
        /// </summary>
        private const int MAX_ACHIEVEMENT_COUNT = 25;

        /// <summary>
        /// Reused for building hierarchy paths; it is cleared before each path.
        /// </summary>
        private StringBuilder _sb;

        // Button
        private Button _showAllAchievementButton;
        /// <summary>
        /// Hides slots of unlocked achievements; its child ImageNotice becomes _illustNotice.
        /// </summary>
        private Button _hideUnlockedAchievement;
        private Button _closeAchievementButton;

        private TextMeshProUGUI _header;

        /// <summary>
        /// These four arrays are parallel and indexed by GDEData.order, not by position in the item
        /// collection.
        /// </summary>
        private Button[] _achievementButtons;
        private TextMeshProUGUI[] _achievementTitles;
        private Image[] _trophyImages;
        private GameObject[] _notices;
        /// <summary>
        /// Badge on the hide-completion button, shown once the Lua variable AllAchievementUnlocked
        /// is true and hidden when that button is clicked.
        /// </summary>
        private GameObject _illustNotice;

        // Popup Board
        private GameObject _popup;
        /// <summary>
        /// Also clicked from code by the depth-stack callback in ShowPopup, so a back action closes
        /// the popup through OnPopupCloseClicked.
        /// </summary>
        private Button _closePopupButton;
        private TextMeshProUGUI _popupAchievementTitle;

        // London Journal Type Achievement Popup
        // 런던 다이어리타입 업적 팝업 
        private Button[] _londonJournalItemButtons;

        // 런던 다이어리 아이템 버튼 리스너들
        // LondonjournalItem buttons listeners
        private IDisposable _firstButtonOpenLondonJournalStream;
        /// <summary>
        /// With the first-slot field above, these hold the current click subscription for each of
        /// the five journal slots; SetPopupContent disposes and replaces one before rebinding so a
        /// button never keeps a handler from an earlier popup.
        /// </summary>
        private IDisposable _secondButtonOpenLondonJournalStream;
        private IDisposable _thirdButtonOpenLondonJournalStream;
        private IDisposable _fourthButtonOpenLondonJournalStream;
        private IDisposable _fifthButtonOpenLondonJournalStream;

        /// <summary>
        /// Parallel to _londonJournalItemButtons; index j is journal slot j in the popup.
        /// </summary>
        private TextMeshProUGUI[] _londonJournalItemTitles;
        private Image[] _decoImages;

        // Normal Type Achievement Popup
        // 일반 업적 타입 팝업 
        private TextMeshProUGUI _normalAchievementDescription;

        /// <summary>
        /// Set when a popup verifies an item and consumed in OnInactive, so several verifications
        /// in one visit lead to a single save.
        /// </summary>
        private bool _shouldSaveVerifiedData;
        /// <summary>
        /// Set by RefreshUI when any unlocked item is unverified, and consumed by
        /// OnGameStatusNormalChanged.
        /// </summary>
        private bool _shouldShowHUDNoti;
        #endregion

        /// <summary>
        /// Each Find chain assumes the named child exists; if a path is missing, the following
        /// GetComponent call throws a NullReferenceException.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _sb = new StringBuilder();

            _showAllAchievementButton = uiContainer.transform.Find("ButtonShowAll").GetComponent<Button>();
            _hideUnlockedAchievement = uiContainer.transform.Find("ButtonHideCompletion").GetComponent<Button>();
            _closeAchievementButton = uiContainer.transform.Find("ButtonCloseAchievement").GetComponent<Button>();

            _header = uiContainer.transform.Find("ImageHeader/TextHeader").GetComponent<TextMeshProUGUI>();

            _achievementButtons = new Button[MAX_ACHIEVEMENT_COUNT];
            _achievementTitles = new TextMeshProUGUI[MAX_ACHIEVEMENT_COUNT];
            _trophyImages = new Image[MAX_ACHIEVEMENT_COUNT];
            _notices = new GameObject[MAX_ACHIEVEMENT_COUNT];

            for (int i = 0; i < MAX_ACHIEVEMENT_COUNT; i++)
            {
                // Button names are 1-based while indices are 0-based: i = 0 builds
                // "Buttons/Button1" and i = 24 builds "Buttons/Button25".
                _sb.Clear().Append("Buttons/Button").Append(i + 1);

                _achievementButtons[i] = uiContainer.transform.Find(_sb.ToString()).GetComponent<Button>();
                _achievementTitles[i] = _achievementButtons[i].transform.Find("Title").GetComponent<TextMeshProUGUI>();
                _trophyImages[i] = _achievementButtons[i].transform.Find("Trophy").GetComponent<Image>();
                _notices[i] = _achievementButtons[i].transform.Find("ImageNotice").gameObject;
            }
            _illustNotice = _hideUnlockedAchievement.transform.Find("ImageNotice").gameObject;

            _popup = uiContainer.transform.Find("PnlPopup").gameObject;
            _closePopupButton = _popup.transform.Find("PnlBoard/ButtonClosePopup").GetComponent<Button>();
            _popupAchievementTitle = _popup.transform.Find("PnlBoard/TextAchievementTitle").GetComponent<TextMeshProUGUI>();

            // There are five journal slots, so a LondonJournal achievement may list at most five
            // popupContents entries.
            _londonJournalItemButtons = new Button[5];
            _londonJournalItemTitles = new TextMeshProUGUI[5];
            _decoImages = new Image[5];

            // London Journal Popup
            for (int i = 0; i < 5; i++)
            {
                _sb.Clear().Append("PnlBoard/Contents/Button").Append(i + 1);

                _londonJournalItemButtons[i] = _popup.transform.Find(_sb.ToString()).GetComponent<Button>();
                _londonJournalItemTitles[i] = _londonJournalItemButtons[i].transform.Find("TextTitle").GetComponent<TextMeshProUGUI>();
                _decoImages[i] = _londonJournalItemButtons[i].transform.Find("ImageDeco").GetComponent<Image>();
            }

            // Normal Type Popup
            _normalAchievementDescription = _popup.transform.Find("PnlBoard/Contents/TextDescription").GetComponent<TextMeshProUGUI>();
            _shouldSaveVerifiedData = false;
        }

        /// <summary>
        /// SetIllustNotice must run first, because CheckAndShowNotice only animates _illustNotice
        /// when it is already active in the hierarchy.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();

            SetIllustNotice();
            CheckAndShowNotice();
        }

        public override void OnInactive()
        {
            base.OnInactive();

            // 팝업 열어서 이미 보았던 업적은 확인한 처리로 수정한 경우에 true 가 되고 DB에 저장
            if (_shouldSaveVerifiedData)
            {
                // Saves once for all items verified while the screen was open; the flag reset
                // means the next close saves only if another popup verifies something.
                GDEDataManager.Save();
                _shouldSaveVerifiedData = false;
            }
        }

        /// <summary>
        /// Slot buttons are not bound here; ShowPopup is public and takes the slot order from its
        /// caller.
        /// </summary>
        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_showAllAchievementButton, OnShowAllAchievementClicked);
            this.BindButtonToHandler(_hideUnlockedAchievement, OnHideUnlockedAchivementClicked);
            this.BindButtonToHandler(_closeAchievementButton, ExecuteClose);

            this.BindButtonToHandler(_closePopupButton, OnPopupCloseClicked);

        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // The screen opens only in response to this event; the command payload is ignored.
            this.OnEvent<OpenAchievementUICommand>()
                .Subscribe((OpenAchievementUICommand _) =>
                {
                    this.ExecuteShow();
                })
                .DisposeWith(this);

            // Unlock requests go to the base-class handler and are not processed in this view.
            this.OnEvent<UnlockWelraviaAchievementCommand>()
                .Subscribe(this.ExecuteUnlockWelraviaAchievement)
                .DisposeWith(this);
        }

        protected override void Initialize()
        {
            base.Initialize();

            // 뉴스크린으로 푸쉬할때의 팝업타입을 설정
            AchievementUI.PopupType = PopupType.NewScreen;

            Localize();

            // Cleared before the first RefreshUI, which may set it again.
            _shouldShowHUDNoti = false;

            // Initial UpdateUI Force For ViewModel To Initialize
            this.RefreshUI(isFromInitialize: true);
        }

        #region Initializing

        private void Localize()
        {
            _header.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Achievement);
        }

        #endregion

        #region Achievement Constructor

        /// <summary>
        /// Refreshes only after uFrame binding is done and the new value is true. RefreshUI sets
        /// ShouldRefreshUI back to false, so each later change to true triggers exactly one redraw.
        /// </summary>
        public override void ShouldRefreshUIChanged(bool shouldRefresh)
        {
            base.ShouldRefreshUIChanged(shouldRefresh);

            if (!AchievementUI.IsUFrameBindingFinished || !shouldRefresh)
            {
                return;
            }

            this.RefreshUI();
        }

        #endregion

        #region UI Events

        /// <summary>
		/// 현재 업적창이 열려있다면 처음 언락된 업적 중 팝업을 열지 않아 Notice 이미지가 보이는 것이 있는 지 확인 후 인터랙션 후 채워줌
        /// </summary>
        private void CheckAndShowNotice()
        {
            // Only badges already visible are animated: the item must be unlocked, unverified, and
            // its notice must be active in the hierarchy.
            for (int i = 0; i < AchievementUI.AchievementItemCollection.Count; i++)
            {
                if (!AchievementUI.AchievementItemCollection[i].GDEData.isUnlocked)
                {
                    continue;
                }
                if (!AchievementUI.AchievementItemCollection[i].GDEData.isVerified && _notices[AchievementUI.AchievementItemCollection[i].GDEData.order].activeInHierarchy)
                {
                    // Punch of 0.6 on x and y over 0.5 s with vibrato 6 and elasticity 1; the
                    // badge swells and springs back to its original scale.
                    _notices[AchievementUI.AchievementItemCollection[i].GDEData.order].transform.DOPunchScale(new Vector3(0.6f, 0.6f, 0), 0.5f, 6, 1f);
                }
            }

            if (_illustNotice.activeInHierarchy)
                _illustNotice.transform.DOPunchScale(new Vector3(0.6f, 0.6f, 0), 0.5f, 6, 1f);
        }

        private void SetIllustNotice()
        {
            // This method only turns the badge on; in this view it is turned off only by the
            // hide-completion button.
            if (DialogueLua.GetVariable("AllAchievementUnlocked").AsBool)
            {
                _illustNotice.SetActive(true);
            }
        }

        #region Refresh UI

        private void RefreshUI(bool isFromInitialize = false)
        {
            // Cleared first so ShouldRefreshUIChanged reacts again the next time the view model
            // sets it true.
            AchievementUI.ShouldRefreshUI = false;

            for (int i = 0; i < AchievementUI.AchievementItemCollection.Count; i++)
            {
                // Titles are re-localized on every refresh, so a language change is picked up on
                // the next redraw.
                _achievementTitles[AchievementUI.AchievementItemCollection[i].GDEData.order].text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(AchievementUI.AchievementItemCollection[i].GDEData.localizedTitleKey);

                // 업적 완료 후 아직 팝업 확인한 적이 없다면 noti 이미지 보여주기
                if (!AchievementUI.AchievementItemCollection[i].GDEData.isVerified && AchievementUI.AchievementItemCollection[i].GDEData.isUnlocked)
                {
                    Debug.LogFormat("{0} should show noti", AchievementUI.AchievementItemCollection[i].GDEData.name);
                    // Refresh only turns badges on. The badge is turned off in SetPopupContent
                    // when the item is verified.
                    _notices[AchievementUI.AchievementItemCollection[i].GDEData.order].SetActive(true);
                    _shouldShowHUDNoti = true;
                }

                // Applied to every item, so a slot's dimming always follows the current unlocked
                // state.
                SetAchievementButtons(AchievementUI.AchievementItemCollection[i].GDEData.isUnlocked, AchievementUI.AchievementItemCollection[i].GDEData.order);
            }
        }

        private void SetAchievementButtons(bool isUnlocked, int order)
        {
            // Color is a struct, so the copy is edited and then assigned back; changing .a on the
            // copy alone would not affect the UI.
            var colorOfTrophyImage = _trophyImages[order].color;
            var colorOfTextTitle = _achievementTitles[order].color;

            // Locked slots use alpha 0.5 and unlocked slots use 1. RGB is kept, so only the
            // transparency changes.
            colorOfTrophyImage.a = !isUnlocked ? 0.5f : 1f;
            colorOfTextTitle.a = !isUnlocked ? 0.5f : 1f;
            _trophyImages[order].color = colorOfTrophyImage;
            _achievementTitles[order].color = colorOfTextTitle;
        }

        public void ShowPopup(int order)
        {
            // Content is filled before the element is shown, so the popup does not briefly show
            // the previous achievement.
            SetPopupContent(order);

            UIManager.ShowUiElement("Popup", ACHIEVEMENT_DOOZY_CATEGORY);
            // Pushes a depth entry whose back callback clicks the close button;
            // OnPopupCloseClicked then publishes the matching Pop.
            this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Push, () =>
            {
                _closePopupButton.onClick.Invoke();
            }));
        }

        private void SetPopupContent(int order)
        {
            // All five journal slots are hidden first, so a Normal popup shows none and a
            // LondonJournal popup shows only as many slots as it has entries.
            for (int j = 0; j < 5; j++)
            {
                _londonJournalItemButtons[j].gameObject.SetActive(false);
            }

            // The achievement is matched by order, the same value the slot arrays use; without a
            // match, an error is logged and nothing else is filled.
            var achievementItemViewModel = AchievementUI.AchievementItemCollection.FirstOrDefault(item => item.GDEData.order == order);
            if (achievementItemViewModel == null)
            {
                Debug.LogError("No achievement item ! Plz check button OnClick event");
                return;
            }

            // 업적 팝업을 아직 딱 한번도 확인한 적 없는 업적은 verify처리 후 notice 이미지 끄기 & 데이터 저장
            if (!achievementItemViewModel.GDEData.isVerified)
            {
                // Verification happens on first view whether or not the achievement is unlocked;
                // saving is deferred through the flag.
                _shouldSaveVerifiedData = true;
                achievementItemViewModel.GDEData.isVerified = true;
                _notices[order].SetActive(false);
            }

            // For Normal achievements, entry 0 is a localization key. For LondonJournal
            // achievements, each entry is an item id that is combined into a name key and a data
            // key.
            List<string> popupContents = achievementItemViewModel.GDEData.popupContents;

            if (achievementItemViewModel.GDEData.achievementType.Equals("Normal"))
            {
                _normalAchievementDescription.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(popupContents[0]);
            }
            else if (achievementItemViewModel.GDEData.achievementType.Equals("LondonJournal"))
            {
                for (int j = 0; j < popupContents.Count; j++)
                {
                    _londonJournalItemButtons[j].gameObject.SetActive(true);
                    // An entry "X" produces the text key "Local_LondonJournalItem_Name_X" and the
                    // data key "LondonJournalItem_X".
                    _londonJournalItemTitles[j].text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(string.Format("Local_LondonJournalItem_Name_{0}", popupContents[j]));
                    GameDataEditor.GDEUser_LondonJournalItemData gdeData = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEUser_LondonJournalItemData>(string.Format("LondonJournalItem_{0}", popupContents[j]));
                    Debug.LogFormat("LondonJournalItem : {0}, IsUnlocked : {1}", gdeData.name, gdeData.isUnlocked);
                    // Locked journal items are dimmed and made non-interactable, so their click
                    // subscriptions cannot fire.
                    SetLondonJournalButtonView(gdeData.isUnlocked, j);

                    // Each lambda captures this call's popupContents and a fixed index; disposing
                    // the old subscription first stops handlers from stacking across popups.
                    if (j == 0)
                    {
                        if (_firstButtonOpenLondonJournalStream != null)
                        {
                            _firstButtonOpenLondonJournalStream.Dispose();
                        }

                        // 버튼에 이벤트 등록 & 이벤트에서 아이템 이름 보냄
                        _firstButtonOpenLondonJournalStream = _londonJournalItemButtons[0].OnClickAsObservable()
                            .Subscribe(_ =>
                            {
                                // The achievement screen is closed before the journal command is
                                // published, so the journal opens without this screen underneath.
                                ExecuteClose();
                                this.Publish(new OpenLondonJournalUICommand() { ItemName = popupContents[0] });
                            });
                    }

                    if (j == 1)
                    {
                        if (_secondButtonOpenLondonJournalStream != null)
                        {
                            _secondButtonOpenLondonJournalStream.Dispose();
                        }
                        _secondButtonOpenLondonJournalStream = _londonJournalItemButtons[1].OnClickAsObservable()
                            .Subscribe(_ =>
                            {
                                ExecuteClose();
                                this.Publish(new OpenLondonJournalUICommand() { ItemName = popupContents[1] });
                            });
                    }

                    if (j == 2)
                    {
                        if (_thirdButtonOpenLondonJournalStream != null)
                        {
                            _thirdButtonOpenLondonJournalStream.Dispose();
                        }
                        _thirdButtonOpenLondonJournalStream = _londonJournalItemButtons[2].OnClickAsObservable()
                            .Subscribe(_ =>
                            {
                                ExecuteClose();
                                this.Publish(new OpenLondonJournalUICommand() { ItemName = popupContents[2] });
                            });
                    }

                    if (j == 3)
                    {
                        if (_fourthButtonOpenLondonJournalStream != null)
                        {
                            _fourthButtonOpenLondonJournalStream.Dispose();
                        }
                        _fourthButtonOpenLondonJournalStream = _londonJournalItemButtons[3].OnClickAsObservable()
                            .Subscribe(_ =>
                            {
                                ExecuteClose();
                                this.Publish(new OpenLondonJournalUICommand() { ItemName = popupContents[3] });
                            });
                    }

                    if (j == 4)
                    {
                        if (_fifthButtonOpenLondonJournalStream != null)
                        {
                            _fifthButtonOpenLondonJournalStream.Dispose();
                        }
                        _fifthButtonOpenLondonJournalStream = _londonJournalItemButtons[4].OnClickAsObservable()
                            .Subscribe(_ =>
                            {
                                ExecuteClose();
                                this.Publish(new OpenLondonJournalUICommand() { ItemName = popupContents[4] });
                            });
                    }
                }

                // In the journal layout, the description field shows a shared acquisition notice
                // instead of per-item text.
                _normalAchievementDescription.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Achievement_Acquirement_NoticeText);
            }

            // The title is set for every type, including types that match neither branch and fill
            // no content.
            _popupAchievementTitle.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(achievementItemViewModel.GDEData.localizedTitleKey);
        }

        /// <summary>
        /// Uses the same alpha scheme as the slot buttons, and also blocks clicks on locked items.
        /// </summary>
        private void SetLondonJournalButtonView(bool isUnlocked, int buttonNumber)
        {
            var colorOfDecoImage = _decoImages[buttonNumber].color;
            var colorOfTextTitle = _londonJournalItemTitles[buttonNumber].color;

            colorOfDecoImage.a = !isUnlocked ? 0.5f : 1f;
            colorOfTextTitle.a = !isUnlocked ? 0.5f : 1f;
            _decoImages[buttonNumber].color = colorOfDecoImage;
            _londonJournalItemTitles[buttonNumber].color = colorOfTextTitle;
            _londonJournalItemButtons[buttonNumber].interactable = isUnlocked;
        }

        #endregion

        #region Button Events

        private void OnShowAllAchievementClicked()
        {
            // Reactivates all 25 slots regardless of how many items the collection holds.
            for (int i = 0; i < MAX_ACHIEVEMENT_COUNT; i++)
            {
                _achievementButtons[i].gameObject.SetActive(true);
            }
        }

        private void OnHideUnlockedAchivementClicked()
        {
            // Only unlocked slots are hidden; locked ones stay visible, and only the show-all
            // button brings the hidden ones back.
            for (int i = 0; i < AchievementUI.AchievementItemCollection.Count; i++)
            {
                if (AchievementUI.AchievementItemCollection[i].GDEData.isUnlocked)
                {
                    _achievementButtons[AchievementUI.AchievementItemCollection[i].GDEData.order].gameObject.SetActive(false);
                }
            }
            _illustNotice.SetActive(false);
        }

        private void OnPopupCloseClicked()
        {
            // Each close pops exactly one depth entry, matching the single push made in ShowPopup.
            UIManager.HideUiElement("Popup", ACHIEVEMENT_DOOZY_CATEGORY);
            this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Pop, null));
        }

        #endregion

        #endregion


        #region Event Triggered

        // 게임 데이터를 리셋합니다
        protected override void OnResetGDEData(ResetGDEDataCommand command)
        {
            List<string> keys;
            // Every item of the User_AchievementItem schema is reset; nothing is saved here.
            GDEDataManager.GetAllDataKeysBySchema(GDESchemaKeys.User_AchievementItem, out keys);

            GameDataEditor.GDEUser_AchievementItemData data;

            for (int i = 0; i < keys.Count; i++)
            {
                data = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEUser_AchievementItemData>(keys[i]);
                data.ResetAll();
            }
        }

        protected override void OnGameStatusNormalChanged(GameStatusChangedEvent data)
        {
            if (_shouldShowHUDNoti)
            {
                // Cleared before publishing, so one refresh that found unverified items leads to
                // at most one HUD notice.
                _shouldShowHUDNoti = false;
                this.Publish(new ShowAchievementUINewNoticeCommand());
            }
        }

        protected override void OnLoadGameDataCompleted()
        {
            base.OnLoadGameDataCompleted();
            Debug.Log("OnLoadGameDataCompleted");
            // Restoring achievement items waits for the load to complete, because it relies on the
            // loaded game data.
            AchievementUI.ExecuteRestoreAchievementItem();
        }

        #endregion

    }
}
