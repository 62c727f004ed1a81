/*
 * Shows journal items grouped into four categories, four per page, with a description panel for
 * the selected item. Awake looks up the UI children and Bind wires the page buttons, the four list
 * buttons and the four category toggles. SelectedItemChanged and OpenWithNewUnlockedItem turn an
 * item's position in LondonJournal.ItemIndexByChapter into a category, page and slot, then call
 * ChangePage, which fills the slots and calls ShowSelectedItem. _currentCategory, _currentPage and
 * _maxPage are shared by all of these. _openThroughAchievement and _didOpenWithNewItem make toggle
 * callbacks fired during a programmatic jump return early instead of resetting to page 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.Kernel;
using UniRx;
using System.Text;
using GameDataEditor;
using PixelCrushers.DialogueSystem;

namespace Welravia
{
    public class LondonJournalUIView : LondonJournalUIViewBase
    {
        /// <summary>
        /// Number of list buttons per page, and the size of the four slot arrays built in Awake.
        /// The literal 4 used in OpenWithNewUnlockedItem and SelectedItemChanged for page and slot
        /// math must stay equal to this.
        /// </summary>
        private const int MAX_ITEM_PER_PAGE = 4;
        /// <summary>
        /// Hex strings parsed by MMTools.HexToColorRGBA for the title text of locked items; the
        /// next constant is used for unlocked items.
        /// </summary>
        private const string DISABLED_BUTTON_TEXT_COLOR = "9F846BFF";
        private const string ENABLED_BUTTON_TEXT_COLOR = "DEBFA3FF";

        /// <summary>
        /// Reused to build child paths in Awake and the page index text in ChangePage.
        /// </summary>
        private StringBuilder _sb;

        private TextMeshProUGUI _textHeader;

        private ToggleGroup _categoryToggleGroup;
        private Toggle _toggleCategory1;
        private Toggle _toggleCategory2;
        private Toggle _toggleCategory3;
        private Toggle _toggleCategory4;

        private Button[] _itemListButtons;
        private Image[] _itemListButtonImages;
        private Image[] _selectedImages;
        private TextMeshProUGUI[] _textItemListTitles;

        private Button _leftPageButton;
        private Button _rightPageButton;
        private TextMeshProUGUI _textPageIndex;

        private TextMeshProUGUI _textDescription;

        /// <summary>
        /// Page count of the current category. It is recomputed by SetCategoryAndMaxPage before any
        /// page is drawn and is 0 for an empty category.
        /// </summary>
        private int _maxPage;
        /// <summary>
        /// One-based page number.
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// Zero-based category, used both as an index into ItemIndexByChapter and to pick a toggle.
        /// </summary>
        private int _currentCategory;
        /// <summary>
        /// Set by OpenWithItemName so that OnActive keeps that selection and the next category
        /// toggle callback returns early.
        /// </summary>
        private bool _openThroughAchievement;
        /// <summary>
        /// Set before OpenWithNewUnlockedItem turns a toggle on, so the category handler does not
        /// jump back to page 1. OnActive clears it afterwards.
        /// </summary>
        private bool _didOpenWithNewItem;
        /// <summary>
        /// Set by unlock commands so that OnInactive saves once instead of saving on every unlock.
        /// </summary>
        private bool _shouldSave;

        protected override void Awake()
        {
            base.Awake();
            _sb = new StringBuilder();

            // Paths are relative to uiContainer. If a child is renamed, Transform.Find returns
            // null and Awake throws on GetComponent.
            _textHeader  = uiContainer.transform.Find("TextHeader").GetComponent<TextMeshProUGUI>();

            _categoryToggleGroup    = uiContainer.transform.Find("UpperCategory").GetComponent<ToggleGroup>();
            _toggleCategory1        = uiContainer.transform.Find("UpperCategory/ToggleCategory1").GetComponent<Toggle>();
            _toggleCategory2        = uiContainer.transform.Find("UpperCategory/ToggleCategory2").GetComponent<Toggle>();
            _toggleCategory3        = uiContainer.transform.Find("UpperCategory/ToggleCategory3").GetComponent<Toggle>();
            _toggleCategory4        = uiContainer.transform.Find("UpperCategory/ToggleCategory4").GetComponent<Toggle>();
            
            _itemListButtons        = new Button[MAX_ITEM_PER_PAGE];
            _itemListButtonImages   = new Image[MAX_ITEM_PER_PAGE];
            _selectedImages         = new Image[MAX_ITEM_PER_PAGE];
            _textItemListTitles     = new TextMeshProUGUI[MAX_ITEM_PER_PAGE];
            for (int i = 0; i < MAX_ITEM_PER_PAGE; ++i)
            {
                // Builds "ItemList/Button1" through "ItemList/Button4", so slot i maps to child
                // i+1.
                _sb.Clear().Append("ItemList/Button").Append(i + 1);

                _itemListButtons[i]         = uiContainer.transform.Find(_sb.ToString()).GetComponent<Button>();
                _itemListButtonImages[i]    = _itemListButtons[i].transform.GetComponent<Image>();
                _selectedImages[i]          = _itemListButtons[i].transform.Find("ImageSelected").GetComponent<Image>();
                _textItemListTitles[i]      = _itemListButtons[i].transform.Find("TextTitle").GetComponent<TextMeshProUGUI>();
            }

            _textPageIndex          = uiContainer.transform.Find("ItemList/PageButtons/TextPageIndex").GetComponent<TextMeshProUGUI>();
            _leftPageButton         = uiContainer.transform.Find("ItemList/PageButtons/ButtonLeft").GetComponent<Button>();
            _rightPageButton        = uiContainer.transform.Find("ItemList/PageButtons/ButtonRight").GetComponent<Button>();

            _textDescription        = uiContainer.transform.Find("PnlDescription/ImageFrame/Mask/TextDescription").GetComponent<TextMeshProUGUI>();

            _currentPage            = 1;
            _currentCategory        = 0;
            // Placeholder only; SetCategoryAndMaxPage replaces it before any page is drawn.
            _maxPage                = MAX_ITEM_PER_PAGE;
            _openThroughAchievement = false;
            _didOpenWithNewItem     = false;
            _shouldSave             = false;
        }

        protected override void SubscribeEvent()
        {
            base.SubscribeEvent();
            
            // Only the header is re-read here. List titles and the description are localized again
            // on the next ChangePage.
            this.OnEvent<LanguageChangedEvent>()
                .Subscribe(_ => Localize())
                .DisposeWith(this);

            // The unlock goes to the view model right away, but the write to disk waits until
            // OnInactive.
            this.OnEvent<UnlockLondonJournalItemCommand>()
                .Subscribe(cmd =>
                {
                    LondonJournal.Execute(cmd);
                    _shouldSave = true;
                })
                .DisposeWith(this);

            this.OnEvent<OpenLondonJournalUICommand>()
                .Subscribe(a => OpenWithItemName(a.ItemName))
                .DisposeWith(this);
        }

        /// <summary>
        /// SetCategoryToggle runs first so the toggle for the target category is active before it
        /// is turned on.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            SetCategoryToggle();
            if(!_openThroughAchievement)
            {
                // Jumps to the view model's SelectedItem within the current category. The flag is
                // then cleared, so it only silences toggle callbacks fired during this call.
                OpenWithNewUnlockedItem();
                _didOpenWithNewItem = false;
            }
            _openThroughAchievement = false;
        }

        public override void OnInactive()
        {
            base.OnInactive();
            // Handlers fire with false here and return at once, so the category and page stay as
            // they were.
            _categoryToggleGroup.SetAllTogglesOff();

            if(_shouldSave)
            {
                GDEDataManager.Save();
                _shouldSave = false;
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
            // SelectedItemChanged does nothing until LondonJournal.IsUFrameBindingFinished is
            // true.
            Localize(true);
            SelectedItemChanged(LondonJournal.SelectedItem);
        }

        public override void Bind()
        {
            base.Bind();

            this.BindButtonToHandler(_leftPageButton, OnLeftPageButtonClicked);
            this.BindButtonToHandler(_rightPageButton, OnRightPageButtonClicked);

            // Slot i shows the item at position i on the current page. Toggles 1 to 4 below map to
            // categories 0 to 3.
            this.BindButtonToHandler(_itemListButtons[0], () => ShowSelectedItem(0));
            this.BindButtonToHandler(_itemListButtons[1], () => ShowSelectedItem(1));
            this.BindButtonToHandler(_itemListButtons[2], () => ShowSelectedItem(2));
            this.BindButtonToHandler(_itemListButtons[3], () => ShowSelectedItem(3));

            this.BindToggleToHandler(_toggleCategory1, Category1Selected);
            this.BindToggleToHandler(_toggleCategory2, Category2Selected);
            this.BindToggleToHandler(_toggleCategory3, Category3Selected);
            this.BindToggleToHandler(_toggleCategory4, Category4Selected);
        }

        private void Localize(bool isFromInitialize = false)
        {
            _textHeader.text = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_LondonJournal_Title);
        }

        /// <summary>
        /// Rejects pages outside 1.._maxPage. Otherwise it clears the description, writes
        /// "page/max", fills every slot and selects one. For example, a category with 10 items and
        /// page 3 shows positions 8 and 9 in slots 0 and 1 and hides slots 2 and 3.
        /// </summary>
        public void ChangePage(int page, int itemListIndex = 0, bool fromPageButton = false)
        {
            Debug.LogFormat("Change Page : {0}, Button Index: {1}", page, itemListIndex);
            
            if(page < 1 || page > _maxPage)
            {
                Debug.Log("page wrong : " + page);
                return;
            }
            _currentPage = page;

            _textDescription.text = string.Empty; // reset description textarea

            _sb = _sb.Clear().Append(_currentPage).Append("/").Append(_maxPage);
            _textPageIndex.text = _sb.ToString(); // set page index

            int unlockedItemIndex = -1;
            // find itemIndex which is in the page and matches the category
            for (int i = 0; i < MAX_ITEM_PER_PAGE; ++i)
            {
                int itemIndex = GetItemIndex(_currentCategory, page, i);
                
                if(itemIndex != -1)
                {
                    // Order matters: SetUnlockedItemListButton then clears the highlight and sets
                    // interactable from the unlock state, so locked items stay visible but cannot
                    // be clicked.
                    SetItemListButtonActive(true, i);
                    _textItemListTitles[i].text = ResourceManager.Instance.GetLocalizedText(LondonJournal.ItemCollection[itemIndex].GDEData.localizedName);
                    SetUnlockedItemListButton(LondonJournal.ItemCollection[itemIndex].GDEData.isUnlocked, i);
                    if(unlockedItemIndex == -1 && LondonJournal.ItemCollection[itemIndex].GDEData.isUnlocked)
                    {
                        unlockedItemIndex = i;
                    }
                }
                else
                {
                    SetItemListButtonActive(false, i);
                }
            }

            // Page buttons select the first unlocked slot on the page. If none is unlocked,
            // ShowSelectedItem(-1) returns and the description stays empty.
            if(fromPageButton)
            {
                ShowSelectedItem(unlockedItemIndex);
            }
            else
            {
                ShowSelectedItem(itemListIndex);
            }
        }
        
        // called from itemListButton
        private void ShowSelectedItem(int buttonIndex)
        {
            // GetItemIndex gives -1 for a negative slot or a position past the category's end. The
            // check also guards against indices beyond ItemCollection.
            int itemIndex = GetItemIndex(_currentCategory, _currentPage, buttonIndex);

            if(itemIndex >= LondonJournal.ItemCollection.Count || itemIndex == -1)
            {
                // Clicked unavailable button
                return;
            }

            LondonJournalItemViewModel item = LondonJournal.ItemCollection[itemIndex];
            Debug.LogFormat("selectedItem : {0}, unlocked : {1}", item.GDEData.name, item.GDEData.isUnlocked);

            if(item.GDEData.isUnlocked)
            {
                _textDescription.text = ResourceManager.Instance.GetLocalizedText(item.GDEData.localizedDescriptionKey);
            }
            else
            {
                // A locked item gets the placeholder description and returns before the highlight
                // moves.
                _textDescription.text = ResourceManager.Instance.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_LondonJournalItem_Desc_Empty);
                return;
            }

            // show selection image only on the selected button.
            for (int i = 0; i < MAX_ITEM_PER_PAGE; ++i)
            {
                _selectedImages[i].enabled = i == buttonIndex ? true : false;
            }
        }

        private void OpenWithNewUnlockedItem()
        {
            Debug.Log("----------OpenWithNewUnlockedItem-----------");

            // Position of SelectedItem in the current category. For position 5, this gives slot 1
            // on page 2. If the item is not in the category, FindIndex gives -1, so the slot is -1
            // and the page is -1/4+1 = 1, and ShowSelectedItem then does nothing.
            int buttonIndex         = LondonJournal.ItemIndexByChapter[_currentCategory].FindIndex(a => a == LondonJournal.SelectedItem) % 4;
            _currentPage            = (LondonJournal.ItemIndexByChapter[_currentCategory].FindIndex(a => a == LondonJournal.SelectedItem) / 4) + 1; // page from index selected item of chapter.
            Debug.LogFormat("current category : {0}, buttonIndex : {1}, SelectecedItem : {2}", _currentCategory, buttonIndex, LondonJournal.SelectedItem);
            // Must be set before isOn changes so the toggle callback returns early and this page
            // and slot are kept.
            _didOpenWithNewItem = true;

            // SetCategoryAndMaxPage runs before ChangePage so the range check uses this category's
            // page count. A category outside 0..3 draws nothing.
            switch(_currentCategory)
            {
                case 0:
                    SetCategoryAndMaxPage(true, 0);
                    _toggleCategory1.isOn = true;
                    ChangePage(_currentPage, buttonIndex);
                    break;

                case 1:
                    SetCategoryAndMaxPage(true, 1);
                    _toggleCategory2.isOn = true;
                    ChangePage(_currentPage, buttonIndex);
                    break;

                case 2:
                    SetCategoryAndMaxPage(true, 2);
                    _toggleCategory3.isOn = true;
                    ChangePage(_currentPage, buttonIndex);
                    break;

                case 3:
                    SetCategoryAndMaxPage(true, 3);
                    _toggleCategory4.isOn = true;
                    ChangePage(_currentPage, buttonIndex);
                    break;
            }
        }

        private void OpenWithItemName(string itemName)
        {
            Debug.LogFormat("OpenWithItemName : {0}", itemName);
            _openThroughAchievement = true;
            // Looks for an exact match on GDEData.name and passes -1 on when no item has that
            // name.
            int itemIndex = LondonJournal.ItemCollection.AsEnumerable().ToList().FindIndex(item => string.Equals(itemName, item.GDEData.name));
            SelectedItemChanged(itemIndex);
        }

        /// <summary>
        /// Hides a slot completely when it has no item.
        /// </summary>
        private void SetItemListButtonActive(bool active, int index)
        {
            _itemListButtonImages[index].enabled        = active;
            _itemListButtons[index].interactable        = active;
            _selectedImages[index].enabled              = active;
            _textItemListTitles[index].enabled          = active;
        }

        private void SetUnlockedItemListButton(bool active, int index)
        {
            // Recolours the title, clears the highlight and makes a locked slot unclickable.
            _textItemListTitles[index].color = active ? MMTools.HexToColorRGBA(ENABLED_BUTTON_TEXT_COLOR) : MMTools.HexToColorRGBA(DISABLED_BUTTON_TEXT_COLOR);
            _selectedImages[index].enabled = false;
            _itemListButtons[index].interactable = active;
        }

        /// <summary>
        /// Maps (category, page, slot) to an index into ItemCollection. Page 2, slot 1 gives
        /// position 4*(2-1)+1 = 5 in that category's list, or -1 when the slot is negative or the
        /// position is past the end.
        /// </summary>
        private int GetItemIndex(int categoryNumber, int page, int selectedButtonNumber)
        {
            int index = -1;
            var categoryBasedIndex = MAX_ITEM_PER_PAGE * (page - 1) + selectedButtonNumber; // index number.

            if(selectedButtonNumber < 0 || categoryBasedIndex >= LondonJournal.ItemIndexByChapter[categoryNumber].Count)
            {
                index = -1;
                return index;
            }

            index = LondonJournal.ItemIndexByChapter[categoryNumber].ElementAtOrDefault(categoryBasedIndex);

            return index;
        }

        /// <summary>
        /// Finds every chapter list that holds the item and redraws at its page and slot. If the
        /// item appears in several chapters, the last one wins. For example, position 6 in chapter
        /// 1 gives category 1, page 2, slot 2.
        /// </summary>
        public override void SelectedItemChanged(int selectedItem)
        {
            if(!LondonJournal.IsUFrameBindingFinished)
            {
                return;
            }
            Debug.Log("SelectedItem From Changed : " + selectedItem);

            for (int i = 0; i < LondonJournal.ItemIndexByChapter.Count; i++)
            {
                var indexInItemIndexByChapter = LondonJournal.ItemIndexByChapter[i].FindIndex(a => a == selectedItem);
                
                // item not in this chapter
                if(indexInItemIndexByChapter == -1)
                {
                    continue; 
                }
                Debug.LogFormat("indexInItemIndexByChapter : {0}, item Name : {1}", indexInItemIndexByChapter, LondonJournal.ItemCollection[selectedItem].GDEData.name);

                _currentPage        = (indexInItemIndexByChapter / 4) + 1; // page from index selected item of chapter.
                if(_currentPage == 0){
                    _currentPage    = 1;
                }
                _currentCategory    = i;

                SetCategoryAndMaxPage(true, _currentCategory);
                Debug.LogFormat("Category : {0}, Page : {1}, Index : {2}", _currentCategory, _currentPage, LondonJournal.ItemIndexByChapter[i].FindIndex(a => a == selectedItem));
                ChangePage(_currentPage, (LondonJournal.ItemIndexByChapter[i].FindIndex(a => a == selectedItem)) % 4);
            }
        }

        private void SetCategoryToggle()
        {
            // Reads the Chapter variable from the Dialogue System Lua state. Chapter n shows
            // toggles 1 to n+1, so chapter 2 shows three, chapter 3 or higher shows all four, and
            // a negative value hides them all.
            var currentChapter = DialogueLua.GetVariable("Chapter").AsInt;
            Debug.Log("Current Chapter : " + currentChapter);

            _toggleCategory1.gameObject.SetActive(false);
            _toggleCategory2.gameObject.SetActive(false);
            _toggleCategory3.gameObject.SetActive(false);
            _toggleCategory4.gameObject.SetActive(false);

            if (currentChapter >= 0)
            {
                _toggleCategory1.gameObject.SetActive(true);
                if(currentChapter >= 1)
                {
                    _toggleCategory2.gameObject.SetActive(true);
                    if(currentChapter >= 2)
                    {
                        _toggleCategory3.gameObject.SetActive(true);
                        if(currentChapter >= 3)
                        {
                            _toggleCategory4.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Wraps from page 1 to the last page, and asks ChangePage to select the first unlocked
        /// slot. For an empty category, _maxPage is 0, the page becomes 0 and ChangePage rejects
        /// it.
        /// </summary>
        private void OnLeftPageButtonClicked()
        {
            Debug.Log("Cur Page : " + _currentPage);

            _currentPage--;

            if(_currentPage <= 0)
            {
                _currentPage = _maxPage;
            }

            ChangePage(_currentPage, 0, true);
        }

        /// <summary>
        /// Wraps from the last page back to 1. For an empty category, page 1 exceeds _maxPage 0 and
        /// ChangePage rejects it.
        /// </summary>
        private void OnRightPageButtonClicked()
        {
            Debug.Log("Cur Page : " + _currentPage);

            _currentPage++;

            if(_currentPage > _maxPage)
            {
                _currentPage = 1;
            }
            
            ChangePage(_currentPage, 0, true);
        }

        /// <summary>
        /// Ignores toggles turning off. During a programmatic jump it returns early, clearing only
        /// _openThroughAchievement because OnActive clears the other flag. Otherwise it shows
        /// category 0 from page 1, slot 0.
        /// </summary>
        private void Category1Selected(bool active)
        {
            if(!active){return;}

            if(_openThroughAchievement || _didOpenWithNewItem) {
                _openThroughAchievement = false;
                return;
            }

            SetCategoryAndMaxPage(active, 0);
            ChangePage(1);
        }

        /// <summary>
        /// Same flow as Category1Selected, for category 1.
        /// </summary>
        private void Category2Selected(bool active)
        {
            if(!active){return;}

            if(_openThroughAchievement || _didOpenWithNewItem) {
                _openThroughAchievement = false;
                return;
            }

            SetCategoryAndMaxPage(active, 1);
            ChangePage(1);
        }

        /// <summary>
        /// Same flow as Category1Selected, for category 2.
        /// </summary>
        private void Category3Selected(bool active)
        {
            if(!active){return;}

            if(_openThroughAchievement || _didOpenWithNewItem) {
                _openThroughAchievement = false;
                return;
            }

            SetCategoryAndMaxPage(active, 2);
            ChangePage(1);
        }

        /// <summary>
        /// Same flow as Category1Selected, for category 3.
        /// </summary>
        private void Category4Selected(bool active)
        {
            if(!active){return;}

            if(_openThroughAchievement || _didOpenWithNewItem) {
                _openThroughAchievement = false;
                return;
            }

            SetCategoryAndMaxPage(active, 3);
            ChangePage(1);

        }

        /// <summary>
        /// Page count is the ceiling of the item count over four: 10 items give 3 pages, 8 give 2
        /// and 0 give 0. When active is false, the category is kept, but _maxPage is still taken
        /// from categoryNumber.
        /// </summary>
        private void SetCategoryAndMaxPage(bool active, int categoryNumber)
        {
            _currentCategory = active == true ? categoryNumber : _currentCategory;
            _maxPage = (int) Math.Ceiling(LondonJournal.ItemIndexByChapter[categoryNumber].Count / (MAX_ITEM_PER_PAGE * 1.0f));
            Debug.LogFormat("MaxPage : {0}, Current Category : {1}", _maxPage, _currentCategory);
        }


        protected override void OnResetAllDataReady()
        {
            base.OnResetAllDataReady();
            // Re-reads the Chapter variable after a full reset so the visible toggles match it.
            SetCategoryToggle();
        }

        protected override void OnResetGDEData(ResetGDEDataCommand command)
        {
            base.OnResetGDEData(command);

            List<String> journalKeyList;
            // Resets every stored User_LondonJournalItem record, then reloads the view model so
            // the list shows the reset state.
            GDEDataManager.GetAllDataKeysBySchema(GDESchemaKeys.User_LondonJournalItem, out journalKeyList);
            for(int i = 0; i < journalKeyList.Count; i++)
            {
                GDEUser_LondonJournalItemData journalData = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEUser_LondonJournalItemData>(journalKeyList[i]);
                journalData.ResetAll();
            }

            LondonJournal.ExecuteReload();
        }

        protected override void OnQuestEnd(ConversationEvent data){
            // Re-reads the Chapter variable so the visible toggles follow it after a conversation
            // ends.
            SetCategoryToggle();
        }

        protected override void OnLoadGameDataCompleted()
        {
            base.OnLoadGameDataCompleted();
            Debug.Log("OnLoadGameDataCompleted");
            // Rebuilds the view model's journal items from the loaded game data.
            LondonJournal.ExecuteRestoreLondonJournalItem();
        }
    }
}
