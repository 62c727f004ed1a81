/*
 * Drives a paged illustration gallery: four slots per page, each with a thumbnail, a title and one
 * of three lock states, plus page indicator circles and a full-screen popup that fades an
 * illustration in. Awake caches child UI elements by hierarchy path, Initialize derives the page
 * count from the view model's item collection, and OnActive opens page 1; the page buttons wrap
 * around and redraw the slots. A view request, from a slot or from a ShowIllustCommand, starts one
 * fade coroutine at a time, guarded by _animCoroutine, and the popup close handler clears that
 * guard. Gold illustrations are unlocked here once their condition quest has succeeded and they
 * are purchased, a rule fed by purchases, quest completion, loading and debug events.
 */
using DG.Tweening;
using static Welravia.EncryptedStorage;
using GameDataEditor;
using static MMTools;
using PixelCrushers.DialogueSystem;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using uFrame.Kernel;
using uFrame.Serialization;

namespace Welravia
{   
    public class IllustGalleryUIView : IllustGalleryUIViewBase
    {
        /// <summary>
        /// Reused buffer for building the page-circle hierarchy paths in Awake.
        /// </summary>
        private StringBuilder _sb;
        /// <summary>
        /// Sizes every per-slot array; Bind also wires exactly four shop buttons, slots 0 to 3.
        /// </summary>
        private const int _ILLUST_COUNT_PER_PAGE = 4;

        /// <summary>
        /// Per-slot arrays are indexed by slot on the current page, not by position in the item
        /// collection.
        /// </summary>
        private Image[] _frameImages;
        private TextMeshProUGUI[] _questName;
        private Image[] _thumbnailImages;
        private GameObject[] _normalLocks;
        private Button[] _shopLockButton;
        private TextMeshProUGUI[] _costText;
        private Button _leftPageButton;
        private Button _rightPageButton;
        private Button _closeButton;
        /// <summary>
        /// Page count, ceil(items / slots): 10 items over 4 slots gives ceil(2.5) = 3.
        /// </summary>
        private int _pageMax;
        /// <summary>
        /// One-based page number once ShowIllustPages has run; Awake leaves it at 0 until then.
        /// </summary>
        private int _currentPage;

        /// <summary>
        /// Indicator circles; pages beyond the fifth have no circle of their own.
        /// </summary>
        private Image[] _pageCircles;
        private const int _MAX_CIRCLE_COUNT = 5;
        /// <summary>
        /// Collection indices of illustrations whose full sprite was loaded with Temp cache
        /// lifetime; a set, so viewing the same one twice counts once toward the release threshold.
        /// </summary>
        private HashSet<int> _loadedIllustIndexSet = new HashSet<int>();

        /// <summary>
        /// The thumbnail tint multiplies the sprite: white shows it unchanged, black turns a locked
        /// thumbnail into a silhouette.
        /// </summary>
        private Color _colorEnable = Color.white;
        private Color _colorDisable = Color.black;

        private GameObject _illustPopup;
        private Button _illustPopupCloseButton;
        private Image _illustImage;
        /// <summary>
        /// Non-null while PlaySequence runs, so a second view request cannot start a parallel fade.
        /// </summary>
        private Coroutine _animCoroutine;
        /// <summary>
        /// The external command that opened the popup; when the game is in event status its
        /// sequence is told to end once the popup closes.
        /// </summary>
        private ShowIllustCommand _commandSender;

        protected override void Awake()
        {
            base.Awake();
            _sb = new StringBuilder();

            // Each child of this container is one slot frame.
            Transform illustList = uiContainer.transform.Find("IllustList");
            _frameImages = new Image[_ILLUST_COUNT_PER_PAGE];
            _questName = new TextMeshProUGUI[_ILLUST_COUNT_PER_PAGE];
            _thumbnailImages = new Image[_ILLUST_COUNT_PER_PAGE];
            _normalLocks = new GameObject[_ILLUST_COUNT_PER_PAGE];
            _shopLockButton = new Button[_ILLUST_COUNT_PER_PAGE];
            _costText = new TextMeshProUGUI[_ILLUST_COUNT_PER_PAGE];

            _illustPopup = transform.Find("IllustPopup").gameObject;
            _illustPopupCloseButton = _illustPopup.transform.Find("CloseButton").GetComponent<Button>();
            _illustImage = _illustPopup.transform.Find("ImagePanel").GetComponent<Image>();
            float targetRatio = 1.5f;
            // Canvas aspect ratio; a canvas narrower than 3:2, such as 4:3 = 1.33, gets the title
            // nudged up below.
            float curRatio = _illustImage.canvas.rectTransform().GetWidth() / _illustImage.canvas.rectTransform().GetHeight();

            // 일러스트갤러리 내부 컴포넌트 정보를 가져온다. 
            for (int i = 0; i < illustList.childCount; i++)
            {
                // Arrays are sized to four, so the slot container must have no more than four
                // children.
                _frameImages[i] = illustList.GetChild(i).GetComponent<Image>();
                _questName[i] = _frameImages[i].transform.Find("TextQuestName").GetComponent<TextMeshProUGUI>();
                _thumbnailImages[i] = _frameImages[i].transform.Find("ImageThumbnail").GetComponent<Image>();
                _normalLocks[i] = _thumbnailImages[i].transform.Find("ImageLock").gameObject;
                _shopLockButton[i] = _thumbnailImages[i].transform.Find("ButtonShopLock").GetComponent<Button>();
                _costText[i] = _shopLockButton[i].transform.Find("PnlCost/TextCost").GetComponent<TextMeshProUGUI>();

                if (curRatio < targetRatio) {
                    //내부 텍스트 조정.
                    var anchorPos = _questName[i].rectTransform.anchoredPosition;
                    // Raises the title by 13 units on narrow screens.
                    _questName[i].rectTransform.anchoredPosition = new Vector2(anchorPos.x, anchorPos.y + 13f);
                }

            }
            _leftPageButton = uiContainer.transform.Find("Buttons/BtnLeft").GetComponent<Button>();
            _rightPageButton= uiContainer.transform.Find("Buttons/BtnRight").GetComponent<Button>();
            _closeButton = uiContainer.transform.Find("Buttons/BtnClose").GetComponent<Button>();

            _currentPage = 0;

            _pageCircles = new Image[_MAX_CIRCLE_COUNT];
            for(int i = 0; i < _MAX_CIRCLE_COUNT; i++)
            {
                // Builds "PageCircle/ImagePageCircle1" through "...5"; the child names are
                // one-based while the array is zero-based.
                _sb.Clear().Append("PageCircle/ImagePageCircle").Append(i + 1);
                _pageCircles[i] = uiContainer.transform.Find(_sb.ToString()).GetComponent<Image>();
            }

            _animCoroutine = null;
            _commandSender = null;
        }

        public override void OnActive()
        {
            base.OnActive();
            // Each activation restarts at page 1 and asks for the currency UI to be shown.
            ShowIllustPages(1);
            this.Publish(new ShowCurrencyUICommand());
        }

        public override void OnInactive()
        {
            base.OnInactive();
            // Gives the cached full-size sprites a chance to be released when the gallery closes.
            CheckAndReleaseIllustResources();
        }

        /// <summary>
        /// 메시지 처리 목록을 정의하는 곳
        /// </summary>
        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();

            // Every subscription is disposed together with this view.
            uFrame.Kernel.DisposableContainerExtensions.DisposeWith(
                this.OnEvent<LanguageChangedEvent>()
                .Subscribe(_ =>
                {
                    LocalizeUI();
                }), this);

            uFrame.Kernel.DisposableContainerExtensions.DisposeWith(
                this.OnEvent<OpenIllustGalleryUICommand>()
                .Subscribe(_ =>
                {
                    IllustGalleryUI.ExecuteShow();
                }), this);

            uFrame.Kernel.DisposableContainerExtensions.DisposeWith(
                this.OnEvent<ShowIllustCommand>()
                .Subscribe(OnShowIllustCommandSended), this);

            uFrame.Kernel.DisposableContainerExtensions.DisposeWith(
                this.OnEvent<UnlockIllustCommand>()
                .Subscribe(ExecuteUnlockIllust), this);

            // A matching non-consumable purchase marks every gold illustration as purchased;
            // unlocking still waits for each quest.
            uFrame.Kernel.DisposableContainerExtensions.DisposeWith(
                this.OnEvent<IAPPurchasedNonConsumableProductEvent>()
                .Where(a => string.Equals(a.productID, "dorvivex.jekyllandhyde.package1"))
                .Subscribe(_ => {
                    SetAllIAPIllustPurchased();
                }), this);


            // These two handlers exist only in debug builds.
            if (Debug.isDebugBuild)
            {
                uFrame.Kernel.DisposableContainerExtensions.DisposeWith(
                this.OnEvent<EventConditionDataChangedFromDebugEvent>()
                .Where(a => a.EventConditionType == EventConditionType.Event)
                .Subscribe(OnEventConditionDataChangedFromDebugEvent), this);

                uFrame.Kernel.DisposableContainerExtensions.DisposeWith(
                this.OnEvent<EncryptedStorageResetedEvent>()
                    .Subscribe(_ =>
                    {
                        // A storage reset is handled like a game data reset, which also resets the
                        // illustrations.
                        this.OnResetGDEData(new ResetGDEDataCommand());
                    }), this);
            }
        }

        /// <summary>
        /// 뷰모델과 데이터 바인딩을 하는 곳
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            // 예시. 버튼에 클릭조건 설정
            this.BindButtonToHandler(_leftPageButton, PrevPage);

            this.BindButtonToHandler(_rightPageButton, NextPage);

            this.BindButtonToHandler(_closeButton, () =>
            {
                ExecuteClose();
            });

            this.BindButtonToHandler(_illustPopupCloseButton, OnIllustPopupCloseButtonClicked);

            // Each shop button passes its slot number; OnShopButtonClicked turns it into a
            // collection index using the current page.
            this.BindButtonToHandler(_shopLockButton[0], () =>
            {
                OnShopButtonClicked(0);
            });
            this.BindButtonToHandler(_shopLockButton[1], () =>
            {
                OnShopButtonClicked(1);
            });
            this.BindButtonToHandler(_shopLockButton[2], () =>
            {
                OnShopButtonClicked(2);
            });
            this.BindButtonToHandler(_shopLockButton[3], () =>
            {
                OnShopButtonClicked(3);
            });
        }
        #region User Code

        protected override void Initialize()
        {
            base.Initialize();
            IllustGalleryUI.PopupType = PopupType.NewScreen;
            // Computed once here, so items added to the collection later do not change the page
            // count.
            _pageMax = Mathf.CeilToInt((float)IllustGalleryUI.IllustItemCollection.Count / (float)_frameImages.Length);
            LocalizeUI();
        }

        private void LocalizeUI()
        {
        }

        /// <summary>
        /// 해당 페이지로 일러스트 갤러리를 초기화한다.
        /// </summary>
        /// <param name="pageNo"></param>
        public void ShowIllustPages(int pageNo)
        {
            // pageNo is one-based.
            Debug.Log("pageNo :" + pageNo);
            // The page is stored before the range check, so a page above _pageMax is remembered
            // but leaves the slots unchanged.
            _currentPage = pageNo;
            if (pageNo > _pageMax)
                return;
            
            SetPageCircle(pageNo);
            for (int i = 0; i < _ILLUST_COUNT_PER_PAGE; i++)
            {
                // Slot to collection index: page 2, slot 3 gives 4 × 1 + 3 = 7.
                int illustIndex = _ILLUST_COUNT_PER_PAGE * (pageNo - 1) + i;
                // Slots past the end of the collection are hidden: with 10 items, page 3 shows
                // slots 0 and 1 and hides 2 and 3.
                if (illustIndex < IllustGalleryUI.IllustItemCollection.Count)
                {
                    BaseIllustItemViewModel illustItem = IllustGalleryUI.IllustItemCollection[illustIndex];

                    Debug.Log("illustID : " + illustItem.GDEIllustData.illustID);
                    Debug.Log("illustID.isUnlocked : " + illustItem.GDEIllustData.isUnlocked);
                    Debug.Log("illustID.isPurchased : " + illustItem.IsPurchased);

                    if (illustItem != null)
                    {
                        // 이미지 설정
                        _thumbnailImages[i].sprite = ResourceManager.Instance.GetSpriteByGDEKey(illustItem.GDEIllustData.thumbnailSpriteKey, ResourceManager.CacheLifeTime.Scene);
                        // Achievement illustrations use one fixed localized title; all others show
                        // the condition quest's localized EventName.
                        if(illustItem.AcquisitionType == AcquisitionType.Achievement)
                        {
                            _questName[i].text = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Illust_JekyllAndHyde);
                        }
                        else
                        {
                            _questName[i].text = DialogueLua.GetLocalizedQuestField(illustItem.GDEIllustData.openConditionEventMainName, "EventName").AsString;
                        }

                        /// case 1 : 이미 잠금 해제된 일러스트인 경우.
                        if (illustItem.GDEIllustData.isUnlocked)
                        {
                            _thumbnailImages[i].color = _colorEnable;
                            _shopLockButton[i].gameObject.SetActive(false);
                            _normalLocks[i].SetActive(false);
                        }
                        /// case 2 : 잠겨있는 일러스트인 경우. (조건의 완료 여부는 미정)
                        else
                        {
                            _thumbnailImages[i].color = _colorDisable;

                            // 업적 일러스트 or 엔딩 일러스트인 경우. 클리어하면 무조건 풀리는 일러스트 => simple clear condition
                            if (illustItem.AcquisitionType == AcquisitionType.Achievement || illustItem.AcquisitionType == AcquisitionType.Ending)
                            {
                                _shopLockButton[i].gameObject.SetActive(false);
                                _normalLocks[i].SetActive(true);
                            }
                            // 골드 구입 일러스트인 경우. 전체 클리어 필요
                            else
                            {
                                // 모든 ending을 본 경우 => 미구매인 경우 구매버튼 활성화
                                if (QuestLog.IsQuestSuccessful(illustItem.GDEIllustData.openConditionEventMainName))
                                {
                                    _shopLockButton[i].gameObject.SetActive(!illustItem.IsPurchased);
                                    _normalLocks[i].SetActive(false);
                                    _costText[i].text = illustItem.Price.ToString();
                                }
                                // 모든 ending을 못본 경우 => 비활성화 
                                else
                                {
                                    _normalLocks[i].SetActive(true);
                                    _shopLockButton[i].gameObject.SetActive(false);
                                }
                            }

                        }
                    }

                    // Turns the slot back on in case an earlier, shorter last page hid it.
                    _questName[i].enabled = true;
                    _frameImages[i].enabled = true;

                    _thumbnailImages[i].gameObject.SetActive(true);

                }  //[END] index 안전성 조건                                 
                else
                {
                    _questName[i].enabled = false;
                    _frameImages[i].enabled = false;

                    _thumbnailImages[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 일러스트를 보여준다.
        /// </summary>
        /// <param name="index"></param>
        public void ShowIllust(int index)
        {
            // Same slot-to-index formula as ShowIllustPages, based on the page currently
            // displayed.
            int realIndex = _ILLUST_COUNT_PER_PAGE * (_currentPage - 1) + index;
            Debug.Log("realIndex : " + realIndex);
            
            BaseIllustItemViewModel illustItem = IllustGalleryUI.IllustItemCollection[realIndex];            

            // case 1 : 잠금 해제가 된 경우
            if (illustItem != null && illustItem.GDEIllustData.isUnlocked == true)
            {
                // A request made while a fade is running is logged and dropped, though its index
                // is still recorded below.
                if (_animCoroutine == null)
                {
                    _animCoroutine = StartCoroutine(PlaySequence(illustItem));
                }
                else
                {
                    Debug.Log("Coroutine Animation is running try later");
                }
                // Counted toward the Temp-cache release in CheckAndReleaseIllustResources.
                _loadedIllustIndexSet.Add(realIndex);
                Debug.LogFormat("illust index : {0}, loadedIllustCount : {1} ", realIndex, _loadedIllustIndexSet.Count);
            }
            // case 2 : 잠금 해제가 안된 경우 => 안내 팝업 띄우기
            else
            {
                // Locked items get a one-button guide popup whose text depends on how the
                // illustration is obtained.
                ShowGuidePopup(illustItem);
            }
         }

        public void OnShowIllustCommandSended(ShowIllustCommand command)
        {
            Debug.Log("[PlayIllustFx]");
            // Looks up by illustID across the whole collection, independent of the page shown, and
            // does not check the unlock flag.
            BaseIllustItemViewModel illustItem = IllustGalleryUI.IllustItemCollection.FirstOrDefault(item => string.Equals(item.GDEIllustData.illustID, command.IllustID));
            // Kept so OnIllustPopupCloseButtonClicked can signal the end of the command's sequence
            // in event status.
            _commandSender = command;
            if (illustItem == null)
            {
                Debug.LogError("no illust item. Check Illust item collection");
                return;
            }
            if (_animCoroutine == null)
            {
                _animCoroutine = StartCoroutine(PlaySequence(illustItem));
            }
            else
            {
                Debug.Log("Coroutine Animation is running try later");
            }
        }

        IEnumerator PlaySequence(BaseIllustItemViewModel illustItem)
        {
            // Hides the currency UI and pushes a UI depth level whose back action is the popup
            // close handler.
            this.Publish<CloseCurrencyUICommand>(new CloseCurrencyUICommand());
            this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Push, OnIllustPopupCloseButtonClicked));
            // Outside event status the illustration's own music point is played on the Stone
            // layer.
            if (GameManager.GameStatus != GameStatus.Event)
            {
                this.Publish(new SetMusicCommand() { SoundLayer = SoundLayer.Stone, PlayPoint = illustItem.GDEIllustData.IllustSoundPlaypoint });
                this.Publish(new RefreshMusicCommand(1, 1.5f));
            }
            // Temp lifetime keeps the full sprite only until the next release of Temp resources.
            _illustImage.sprite = ResourceManager.Instance.GetSpriteByGDEKey(illustItem.GDEIllustData.spriteKey, ResourceManager.CacheLifeTime.Temp);
            // Stretches the image to the full canvas size.
            _illustImage.rectTransform.SetWidth(_illustImage.canvas.rectTransform().GetWidth());
            _illustImage.rectTransform.SetHeight(_illustImage.canvas.rectTransform().GetHeight());

            //fadeIn
            yield return _illustImage.DOFade(0, 0.01f).WaitForCompletion();
            //begin 
            _illustPopup.SetActive(true);

            // Two-second fade in, then a one-second pause, so the close button appears about three
            // seconds after the start.
            yield return _illustImage.DOFade(1, 2).WaitForCompletion();            
            yield return new WaitForSeconds(1);
            _illustPopupCloseButton.gameObject.SetActive(true);
            // Clearing the guard here lets the next view request start.
            _animCoroutine = null;

        }

        /// <summary>
        /// Any type other than achievement or ending, such as gold, falls to the
        /// not-completed-quest text.
        /// </summary>
        private void ShowGuidePopup(BaseIllustItemViewModel illustItem)
        {
            //achievement
            if (illustItem.AcquisitionType == AcquisitionType.Achievement)
            {
                this.Publish(new ShowModalPopupCommand()
                {
                    Header = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Notification_Header),
                    Description = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Illust_AchievementWarning),
                    NoDescription = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close),
                    NoCallback = null
                });
            }
            else if (illustItem.AcquisitionType == AcquisitionType.Ending)
            {
                this.Publish(new ShowModalPopupCommand()
                {
                    Header = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Notification_Header),
                    Description = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Illust_UttersonIllustGuide),
                    NoDescription = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close),
                    NoCallback = null
                });
            }
            else
            {
                this.Publish(new ShowModalPopupCommand()
                {
                    Header = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Notification_Header),
                    Description = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Illust_NotCompletedQuest),
                    NoDescription = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close),
                    NoCallback = null
                });
            }
        }

        private void OnShopButtonClicked(int index)
        {
            // Page 2, slot 1 gives 4 × 1 + 1 = 5.
            int illustDataIndex = _ILLUST_COUNT_PER_PAGE * (_currentPage- 1) + index;
            Debug.Log("illustDataIndex : " + illustDataIndex);
            BaseIllustItemViewModel illustItemToPurchase = IllustGalleryUI.IllustItemCollection[illustDataIndex];            

            string descriptionFormat = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Illust_PurchaseQuestion);
            // The purchase question is a format string filled with the condition quest's localized
            // name.
            string description = string.Format(descriptionFormat, DialogueLua.GetLocalizedQuestField(IllustGalleryUI.IllustItemCollection[illustDataIndex].GDEIllustData.openConditionEventMainName, "EventName").AsString);
            
            this.Publish(new ShowModalPopupCommand()
            {
                Header = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Notification_Header), 
                Description = description,
                Footer1 = string.Format(ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_PriceWithGoldIcon), illustItemToPurchase.Price.ToString()),
                YesDescription = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Yes),
                NoDescription = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_No),
                YesCallback = () =>
                {
                    // The item was captured when the button was clicked, so the confirmation buys
                    // that item even if the page changes before Yes is pressed.
                    PurchaseIllust(illustItemToPurchase);
                },
                NoCallback = null
            });            
        }

        private void PurchaseIllust(BaseIllustItemViewModel illustItem)
        {
            Debug.LogFormat("unlock {0} illust", illustItem.GDEIllustData.illustID);

            // Affordability is checked before any purchase is attempted.
            if (AutoSingletonManager<EncryptedStorage>.Instance.IsCurrencyPayble(illustItem.Price))
            {
                // Purchase reports success as a bool; on failure nothing changes on the item.
                if (AutoSingletonManager<EncryptedStorage>.Instance.Purchase(illustItem.IAPProductKey))
                {
                    // Marks purchased, unlocks, then redraws the page so the slot shows the
                    // unlocked thumbnail.
                    illustItem.IsPurchased = true;
                    ExecuteUnlockIllust(new UnlockIllustCommand() { IllustID = illustItem.GDEIllustData.illustID });
                    ShowIllustPages(_currentPage);
                }
                else
                {
                    Debug.LogError("Failed Purchasing IAPProduct. productKey is : " + illustItem.IAPProductKey);
                    return;
                }
            }
            else
            {
                // Too little currency opens the predefined popup that points to the shop instead.
                this.Publish(new ShowPredefinedPopupCommand() { PredefinedPopupType = PredefinedPopupType.NoEnoughGoToIAPShop });
            }
        }

        /// <summary>
        /// 일러스트 갤러리 페이지 인덱스를 설정한다.
        /// </summary>
        /// <param name="pageNo"></param>
        private void SetPageCircle(int pageNo)
        {
            for (int i = 0; i < _MAX_CIRCLE_COUNT; i++)
            {
                // Only the first _pageMax circles are shown, up to five; circle i stands for page
                // i + 1 and is filled when that page is current.
                if (i < _pageMax)
                {
                    _pageCircles[i].gameObject.SetActive(true);
                    _pageCircles[i].sprite = pageNo == (i + 1) ?
                        ResourceManager.Instance.GetSpriteByGDEKey(GDEItemKeys.Game_Sprite_Sprite_UI_IllustGallery_FilledPageCircle, ResourceManager.CacheLifeTime.None) :
                        ResourceManager.Instance.GetSpriteByGDEKey(GDEItemKeys.Game_Sprite_Sprite_UI_IllustGallery_EmptyPageCircle, ResourceManager.CacheLifeTime.None);
                }
                else
                {
                    _pageCircles[i].gameObject.SetActive(false);
                }
            }
        }

        private void OnIllustPopupCloseButtonClicked()
        {
            // In event status the popup fades out over two seconds and is torn down only once the
            // fade completes.
            if(GameManager.GameStatus == GameStatus.Event)
            {
                _illustImage.DOFade(0, 2).OnComplete(() =>
                {
                    if (_commandSender != null)
                    {
                        // Notifies the command that opened this popup, then forgets it so it is
                        // notified just once.
                        _commandSender.Command.OnSequenceEnd();
                        _commandSender = null;
                    }
                    _illustPopup.SetActive(false);
                    _illustImage.sprite = null;
                    _illustPopupCloseButton.gameObject.SetActive(false);
                    // Resetting the guard lets a later view request start a new sequence.
                    _animCoroutine = null;
                    this.Publish(new ShowCurrencyUICommand());
                    // Pops the depth level pushed at the start of PlaySequence.
                    this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Pop, null));
                });
            }
            else
            {
                // Outside event status the popup closes at once and the illustration music on the
                // Stone layer is cleared.
                _illustPopup.SetActive(false);
                _illustImage.sprite = null;
                _illustPopupCloseButton.gameObject.SetActive(false);
                _animCoroutine = null;
                this.Publish(new ShowCurrencyUICommand());
                if (GameManager.GameStatus != GameStatus.Event)
                {
                    this.Publish(new ClearMusicCommand() { SoundLayer = SoundLayer.Stone });
                    this.Publish(new RefreshMusicCommand(1, 1.5f));
                    this.Publish(new UIDepthChangeEvent(UIDepthChangeType.Pop, null));
                }
            }            
        }
        private void PrevPage()
        {
            CheckAndReleaseIllustResources();
            // Wraps backwards: leaving page 1 goes to page _pageMax.
            _currentPage--;
            if (_currentPage <= 0)
            {
                _currentPage = _pageMax;
            }
            SetPageCircle(_currentPage);
            ShowIllustPages(_currentPage);
        }

        private void NextPage()
        {
            CheckAndReleaseIllustResources();
            // Wraps forwards: leaving page _pageMax returns to page 1.
            _currentPage++;
            if (_currentPage > _pageMax)
            {
                _currentPage = 1;
            }
            SetPageCircle(_currentPage);
            ShowIllustPages(_currentPage);
        }

        private void CheckAndReleaseIllustResources()
        {
            // Once six or more distinct illustrations have been viewed, every Temp-lifetime
            // resource is cleared and counting restarts; this runs only on page changes and
            // deactivation, never while an illustration is shown.
            if (_loadedIllustIndexSet.Count >= 6)
            {
                ResourceManager.Instance.ClearResources(ResourceManager.CacheLifeTime.Temp);
                _loadedIllustIndexSet.Clear();
            }
        }

        private void SetAllIAPIllustPurchased()
        {
            // Sets only the purchased flag; unlocking still follows quest success in OnQuestEnd or
            // on load.
            for(int i = 0; i < BaseIllustGalleryUI.IllustItemCollection.Count; i++)
            {
                BaseIllustItemViewModel illustItemModel = BaseIllustGalleryUI.IllustItemCollection[i];
                if (illustItemModel.AcquisitionType == AcquisitionType.Gold)
                {
                    illustItemModel.IsPurchased = true;
                }
            }
        }

        #endregion

        #region [EVENT METHOD]

        protected override void OnResetGDEData(ResetGDEDataCommand command)
        {
            base.OnResetGDEData(command);
            // After the base reset, the illustration state is reset as well.
            ExecuteResetIllust();
        }

        /// <summary>
        /// 조건 성공시 이벤트 처리
        /// </summary>
        /// <param name="data"></param>
        protected override void OnQuestEnd(ConversationEvent data)
        {
            base.OnQuestEnd(data);
            // Only successful quest endings matter.
            if (data.EventInfo.QuestInfo.GetEventState() == QuestState.Success)
            {
                // The first still-locked gold illustration whose condition quest has just ended
                // successfully.
                var model = IllustGalleryUI.IllustItemCollection.FirstOrDefault(item => item.GDEIllustData.isUnlocked == false
                    && item.AcquisitionType == AcquisitionType.Gold && string.Equals(item.GDEIllustData.openConditionEventMainName, data.EventInfo.QuestInfo.MainName));
                if (model != null)
                {
                    // A pre-purchased item unlocks right away; either way a notification about the
                    // illustration is queued.
                    if (model.IsPurchased)
                    {
                        ExecuteUnlockIllust(new UnlockIllustCommand() { IllustID = model.GDEIllustData.illustID });                        
                    }                    

                    // The Yes button reopens the gallery through OpenIllustGalleryUICommand.
                    ShowModalPopupCommand command = new ShowModalPopupCommand()
                    {
                        Header = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Unlock_Header),
                        Description = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_IllustOpen_Description),
                        YesCallback = () => { this.Publish(new OpenIllustGalleryUICommand()); },
                        YesDescription = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Move),
                        NoDescription = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close),
                    };

                    // The popup is not shown now; it is wrapped in a normal-status action and
                    // handed on through AddActionToNormalStatusActionCommand.
                    NormalStatusActionInfo info = new NormalStatusActionInfo()
                    {
                        NormalStatusActionType = NormalStatusActionType.IllustOpen,
                        Action = () => { this.Publish(command); }
                    };
                    this.Publish<AddActionToNormalStatusActionCommand>(new AddActionToNormalStatusActionCommand()
                    {
                        NormalStatusActionInfo = info
                    });

                }
            }
        }

        /// <summary>
        /// 로딩 끝나고 세이브 파일에서 일러스트 정보 가져와서 일러스트 갤러리에 표시해주는곳
        /// </summary>
        protected override void OnLoadGameDataCompleted()
        {
            base.OnLoadGameDataCompleted();

            /// 골드로 얻는 처리
            for (int i = 0; i < BaseIllustGalleryUI.IllustItemCollection.Count; i++)
            {
                BaseIllustItemViewModel item = BaseIllustGalleryUI.IllustItemCollection[i];

                if (item.AcquisitionType == AcquisitionType.Gold)
                {
                    // Recomputed on every load: a quest completed at least once but not purchased
                    // gives false; items of other types keep their saved state.
                    item.GDEIllustData.isUnlocked = DialogueLua.GetQuestField(item.GDEIllustData.openConditionEventMainName, "IsCompletedAtLeastOnce").AsBool && item.IsPurchased;
                }
            }
        }

        private void OnEventConditionDataChangedFromDebugEvent(EventConditionDataChangedFromDebugEvent data)
        {
            Debug.Log("eventMainName : " + data.EventDetailInfo.MainName);
            // Mirrors OnQuestEnd for debug changes to event conditions, but queues no
            // notification.
            if (data.EventDetailInfo.GetEventState() == QuestState.Success)
            {
                var model = IllustGalleryUI.IllustItemCollection.FirstOrDefault(item => item.GDEIllustData.isUnlocked == false
                    && item.AcquisitionType == AcquisitionType.Gold && string.Equals(item.GDEIllustData.openConditionEventMainName, data.EventDetailInfo.MainName));
                if (model != null)
                {
                    if (model.IsPurchased)
                    {
                        ExecuteUnlockIllust(new UnlockIllustCommand() { IllustID = model.GDEIllustData.illustID });
                    }
                }
            }
        }
        #endregion
    }
}
