/*
 * Shows a journal review screen: category toggles choose the quest or experiment journal, chapter
 * toggles pick a quest chapter, and a scrolling list of quest elements passes the selected one to
 * a StoneDialogueReviewInterface. Selection cascades through the toggle handlers bound in Awake,
 * from OnActive's category pick to the chapter, then to ShowQuestElementList and
 * SelectQuestElement. The first pass after activation reads the Dialogue System Lua variable
 * LastSavedQuestMainName to open the chapter and element of the last saved quest, and
 * _didShowLastQuest turns that off for later picks. _lastSelectedChapterIndex records which
 * chapter the list holds, and OnInactive clears both fields so the next opening starts afresh.
 */
namespace Welravia
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using UnityEngine.UI;
	using uFrame.MVVM.Bindings;
	using uFrame.MVVM;
	using UniRx;
	using uFrame.Kernel;
	using PixelCrushers.DialogueSystem;
	using TMPro;

    public class StoryReviewUIView : StoryReviewUIViewBase
    {
		/// <summary>
		/// The values double as indices into _categoryToggleArray, so the children of
		/// ToggleGroupCategory must be in this order.
		/// </summary>
		private enum JournalCategory
		{
			QuestJournal = 0,
			ExperimentJournal = 1
		}

		/// <summary>
		/// Chapter number that marks experiment journal entries, both in a quest's Chapter field
		/// and in the story review data.
		/// </summary>
		private const int _EXPERIMENT_JOURNAL_CHAPTER = 100;

		private ToggleGroup _categoryToggleGroup;
		private Toggle[] _categoryToggleArray;

		private ToggleGroup _chapterToggleGroup;
		private Toggle[] _chapterToggleArray;

		private ToggleGroup _questElementToggleGroup;
		private ScrollRect _questElementScrollRect;
		private QuestElement[] _questElementArray;
		private List<string> _questNameList;

		private TextMeshProUGUI _selectedChapterTitle;

		private StoneDialogueReviewInterface _stoneDialogueReviewInterface;
		private Transform _dialoguePanel;

		/// <summary>
		/// Chapter the quest list was last built for; -1 matches no chapter, so the next
		/// ShowQuestElementList call always rebuilds.
		/// </summary>
		private int _lastSelectedChapterIndex = -1;
		/// <summary>
		/// Stays false until SelectQuestElement makes its first selection after activation.
		/// </summary>
		private bool _didShowLastQuest = false;

		protected override void Awake()
		{
			base.Awake();

			_categoryToggleGroup = uiContainer.transform.Find("ToggleGroupCategory").gameObject.GetComponent<ToggleGroup>();
			_categoryToggleArray = new Toggle[_categoryToggleGroup.transform.childCount];
			for (int i = 0; i < _categoryToggleGroup.transform.childCount; i++)
			{
				_categoryToggleArray[i] = _categoryToggleGroup.transform.GetChild(i).GetComponent<Toggle>();
				// Copy of the loop index for the closure; capturing i directly would give every
				// handler the loop's final value.
				var index = i;
				this.BindToggleToHandler(_categoryToggleArray[i], (active) => 
					{
						OnCategoryToggleSelected(index, active);
					});
			}

			_selectedChapterTitle = uiContainer.transform.Find("PanelContents/PanelList/PanelTitle/TextTitle").GetComponent<TextMeshProUGUI>();

			_chapterToggleGroup = uiContainer.transform.Find("PanelContents/ToggleGroupChapter").GetComponent<ToggleGroup>();
			_chapterToggleArray = new Toggle[_chapterToggleGroup.transform.childCount];
			for (int i = 0; i < _chapterToggleGroup.transform.childCount; i++)
			{
				// Child i stands for chapter i: its handler passes the index as the chapter
				// number, and SelectQuestJournalChapter looks toggles up by chapter.
				_chapterToggleArray[i] = _chapterToggleGroup.transform.GetChild(i).GetComponent<Toggle>();
				var index = i;
				this.BindToggleToHandler(_chapterToggleArray[i], (active) =>
		            {
						OnChapterToggleSelected(index, active);
		            });
				// Hidden until a quest journal selection reveals the chapters up to the current
				// one.
				_chapterToggleArray[i].gameObject.SetActive(false);
			}

			_questElementScrollRect = uiContainer.transform.Find("PanelContents/PanelList/ScrollViewElementList").GetComponent<ScrollRect>();
			_questElementToggleGroup = _questElementScrollRect.transform.Find("Viewport/Content").GetComponent<ToggleGroup>();
			_questElementArray = new QuestElement[_questElementToggleGroup.transform.childCount];
			for (int i = 0; i < _questElementToggleGroup.transform.childCount; i++)
			{
				var toggle = _questElementToggleGroup.transform.GetChild(i).GetComponent<Toggle>();
				var index = i;
				// The handler ignores the toggle state and just hands the element to the dialogue
				// view.
				this.BindToggleToHandler(toggle, (_) =>
			        {
						OnQuestElementToggleSelected(index);
			        });

				_questElementArray[i] = new QuestElement(toggle);
			}

			_dialoguePanel = uiContainer.transform.Find("PanelContents/PanelDialogue");
			_stoneDialogueReviewInterface = new StoneDialogueReviewInterface(this._dialoguePanel.gameObject);
		}

		protected override void SubscribeEvent()
		{
			base.SubscribeEvent();
			// MVVM Event Subscribe Start

			// Intent Receive
			this.OnEvent<LanguageChangedEvent>()
				.Subscribe(_ =>
				{
					LocalizeUI();
					ExtractDialogueDataFromDialogueDB();
				})
				.DisposeWith(this);
			// MVVM Event Subscribe End
		}

		private void LocalizeUI()
		{
		}

		public override void OnActive()
		{
			base.OnActive();
			UnityEngine.Debug.Log("OnActive");

			SelectJournalCategory();
		}

		public override void OnInactive()
		{
			base.OnInactive();
			UnityEngine.Debug.Log("OnInactive");

			// Turning everything off and resetting both fields makes the next OnActive jump to the
			// last saved quest again and rebuild the list.
			_categoryToggleGroup.SetAllTogglesOff();
			_chapterToggleGroup.SetAllTogglesOff();
			_questElementToggleGroup.SetAllTogglesOff();
			_didShowLastQuest = false;
			_lastSelectedChapterIndex = -1;
			_stoneDialogueReviewInterface.Reset();
		}

		private void SelectJournalCategory()
		{
			string lastSavedQuestMainName = DialogueLua.GetVariable("LastSavedQuestMainName").AsString;
			Debug.Log("lastSavedQuestMainName : " + lastSavedQuestMainName);

			var lastQuestChapterNum = 0;

			// With no saved quest, no category is selected, so no chapter or list is shown.
			if (lastSavedQuestMainName.IsNullOrEmptyOrNil())
			{
				Debug.LogError("should not occur!!. lastSavedQuestMainName is null or empty or nil! : " + lastSavedQuestMainName);
				return;
			}

			lastQuestChapterNum = DialogueLua.GetQuestField(lastSavedQuestMainName, "Chapter").AsInt;
			Debug.Log("lastQuestChapterNum : " + lastQuestChapterNum);

			// Setting isOn reaches OnCategoryToggleSelected through the handler bound in Awake,
			// which drives the rest of the selection.
			if (lastQuestChapterNum == _EXPERIMENT_JOURNAL_CHAPTER)
			{
				_categoryToggleArray[(int)JournalCategory.ExperimentJournal].isOn = true;
			}
			else
			{
				_categoryToggleArray[(int)JournalCategory.QuestJournal].isOn = true;
			}
		}

		private void OnCategoryToggleSelected(int categoryIndex, bool active)
		{
			Debug.LogFormat("categoryIndex : {0}, active : {1}", categoryIndex, active);

			if (categoryIndex == (int)JournalCategory.QuestJournal)
			{
				OnQuestJournalToggleSelected(active);
			}
			else if (categoryIndex == (int)JournalCategory.ExperimentJournal)
			{
				OnExperimentJournalToggleSelected(active);
			}
		}

		public void OnQuestElementToggleSelected(int questElementIndex)
		{
			Debug.Log("OnQuestElementToggleSelected : " + questElementIndex);
			this._stoneDialogueReviewInterface.QuestElement = this._questElementArray[questElementIndex];
		}

		private void OnQuestJournalToggleSelected(bool active)
		{
			if (active)
			{
				SelectQuestJournalChapter();
				Debug.Log("Select QuestJournal Category");
			}
			else
			{
				// Leaving the quest journal clears and hides the chapter row; leaving the
				// experiment journal needs no cleanup here.
				_chapterToggleGroup.SetAllTogglesOff();
				SetQuestJournalChapterToggleActive(false);
				Debug.Log("Deselect QuestJournal Category");
			}
		}

		private void SetQuestJournalChapterToggleActive(bool active)
		{
			int currentChapter = DialogueLua.GetVariable("Chapter").AsInt;

			for (int i = 0; i < _chapterToggleArray.Length; i++)
			{
				_chapterToggleArray[i].gameObject.SetActive(active);
			}
		}

		private void SelectQuestJournalChapter()
		{
			var chapter = 0;
			// The first pass opens the last saved quest's chapter and falls back to the current
			// Chapter variable when none is saved; later passes always use the current chapter.
			if (_didShowLastQuest == false)
			{
				string lastSavedQuestMainName = DialogueLua.GetVariable("LastSavedQuestMainName").AsString;
				Debug.Log("lastSavedQuestMainName : " + lastSavedQuestMainName);
				if (lastSavedQuestMainName.IsNullOrEmptyOrNil())
				{
					chapter = DialogueLua.GetVariable("Chapter").AsInt;
				}
				else
				{
					chapter = DialogueLua.GetQuestField(lastSavedQuestMainName, "Chapter").AsInt;
				}
			}
			else
			{
				chapter = DialogueLua.GetVariable("Chapter").AsInt;
			}

			for (int i = 0; i < _chapterToggleArray.Length; i++)
			{
				// Chapters up to and including the chosen one are shown; for example, chapter 2
				// shows toggles 0, 1 and 2.
				_chapterToggleArray[i].gameObject.SetActive(i <= chapter);
			}

			// Turning this toggle on reaches OnChapterToggleSelected through its binding.
			_chapterToggleArray[chapter].isOn = true;
		}

		public void OnChapterToggleSelected(int chapterNum, bool active)
		{
			Debug.Log("chapterNum : " + chapterNum);
			if (active)
			{
				// The title comes from the ChapterName of the ChapterDirection_<n> data
				// (ChapterDirection_2 for chapter 2) and is then localized.
				var chapterTitle = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(AutoSingletonManager<GDEHelper>.Instance. 
				    GetData<GameDataEditor.GDEGame_ChapterDirectionData>("ChapterDirection_" + chapterNum).ChapterName);
				ShowQuestElementList(chapterNum, chapterTitle);
				SelectQuestElement();
			}
		}

		private void OnExperimentJournalToggleSelected(bool active)
		{
			if (active)
			{
				var chapterTitle = AutoSingletonManager<ResourceManager>.Instance.
					GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_StoryReview_ExperimentJournalTitle);
				ShowQuestElementList(_EXPERIMENT_JOURNAL_CHAPTER, chapterTitle);
				SelectQuestElement();
			}
		}

		private void ShowQuestElementList(int chapterNum, string chapterTitle)
		{
			Debug.LogFormat("_lastSelectedChapterIndex : {0}, chatperNum : {1}", _lastSelectedChapterIndex, chapterNum);

			// Rebuilds only when the chapter changes, so selecting the same chapter again keeps
			// the list, its toggles and its scroll position.
			if (_lastSelectedChapterIndex != chapterNum) // Refresh questElementList
			{
				Debug.Log("Refresh quest element list");
				_lastSelectedChapterIndex = chapterNum;

				var keys = AutoSingletonManager<GDEHelper>.Instance.GetAllDataKeysBySchema(GameDataEditor.GDESchemaKeys.Game_StoryReviewData);
				var questMainNameByOrderList = new List<string>();
				// Keys are walked in the order GDE returns them, and that order sets each quest's
				// slot in the list.
				for (int i = 0; i < keys.Count; i++)
				{
					var data = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_StoryReviewDataData>(keys[i]);
					if (data.chapter == chapterNum)
					{
						questMainNameByOrderList.Add(data.questMainName);
					}
				}

				// A chapter with no entry in _chapterDialogueDict leaves every slot empty.
				var questDialogueList = _chapterDialogueDict.ContainsKey(chapterNum) ? this._chapterDialogueDict[chapterNum].questDialogueList : null;

				for (int i = 0; i < _questElementArray.Length; i++)
				{
					if (questDialogueList != null && i < questMainNameByOrderList.Count)
					{
						// Slot i gets the dialogue whose questMainName equals the i-th collected
						// name, or null when Find has no match. Slots past the name count are
						// cleared.
						_questElementArray[i].QuestDialogue = questDialogueList.Find(a => 
						{
						return string.Equals(a.questMainName, questMainNameByOrderList[i]);
						});
					}
					else
					{
						_questElementArray[i].QuestDialogue = null;
					}
				}

				_questElementToggleGroup.SetAllTogglesOff();
				this._selectedChapterTitle.text = chapterTitle;
				// (0, 1) is the top-left corner, so the new list starts scrolled to the top.
				_questElementScrollRect.normalizedPosition = new Vector2(0, 1);
			}
		}

		private void SelectQuestElement()
		{
			if (_didShowLastQuest == false)
			{
				string lastSavedQuestMainName = DialogueLua.GetVariable("LastSavedQuestMainName").AsString;
				Debug.Log("lastSavedQuestMainName : " + lastSavedQuestMainName);

				// With no saved quest, the first interactable element is chosen, as in later
				// passes.
				if (lastSavedQuestMainName.IsNullOrEmptyOrNil())
				{
					for (int i = 0; i < this._questElementArray.Length; i++) // 출력할 순서인덱스가 작은것의 대사를 보여주기 위한 코드
					{
						if (this._questElementArray[i]._elementToggle.interactable)
						{
							_questElementArray[i]._elementToggle.isOn = true;
							break;
						}
					}
				}
				else
				{
					// Elements without dialogue are skipped; if no element matches the saved name,
					// nothing is selected.
					for (int i = 0; i < _questElementArray.Length; i++)
					{
						if (_questElementArray[i].QuestDialogue != null && string.Equals(_questElementArray[i].QuestDialogue.questMainName, lastSavedQuestMainName))
						{
							_questElementArray[i]._elementToggle.isOn = true;
							break;
						}
					}
				}

				// Set whether or not a match was found, so the jump to the saved quest happens
				// once per activation.
				_didShowLastQuest = true;
			}
			else
			{
				for (int i = 0; i < this._questElementArray.Length; i++)
				{
					if (this._questElementArray[i]._elementToggle.interactable)
					{
						this._questElementArray[i]._elementToggle.isOn = true;
						return;
					}
				}

				// When no element in this list is interactable, the dialogue panel is cleared
				// instead of keeping the previous content.
				this._stoneDialogueReviewInterface.Reset();
			}
		}
    }
}
