/*
 * Shows a sliding hint board whose text names the next step of play, derived from Dialogue System
 * quest data. Initialize builds a map from QuestGameOrder to quest item once.
 * GetHintExceptExperimentJournalAndIAPEvent combines that map with the LastSavedQuestFullName Lua
 * variable to pick the next entry hint. Quest-end, IAP-quest and debug events disable the board
 * and refresh its text; the toggle button or a ShowHintUICommand slides it back in.
 */
namespace Welravia
{
	using DoozyUI;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;
	using PixelCrushers.DialogueSystem;
	using System.Collections.Generic;
	using System.Linq;
	using UniRx;
	using uFrame.Kernel;
	using uFrame.MVVM.Bindings;
	
	/// <summary>
	/// Hint UIView.
	/// </summary>
	public class HintUIView : HintUIViewBase
	{
		private Transform _hintBoard;
		private TextMeshProUGUI _hintText;
		
		private UIElement _hintUIElement;
		private Button _ToggleHintButton;
		
		/// <summary>
		/// Keyed by QuestGameOrder; filled in Initialize and only read afterward.
		/// </summary>
		private Dictionary<int, Item> _questInOrderOfGameDict = new Dictionary<int, Item>();
		
		protected override void Awake()
		{
			base.Awake();
			
			_hintBoard = uiContainer.transform.Find("HintBoard");
			_hintUIElement = _hintBoard.GetComponent<UIElement>();
			_hintText = _hintBoard.Find("ImageBackground" + "/" + "TextHint").GetComponent<TextMeshProUGUI>();

			_ToggleHintButton = _hintBoard.Find("ButtonToggleHint").GetComponent<Button>();

			// The board starts inactive and marked not visible, so the first toggle takes the show
			// branch.
			_hintUIElement.gameObject.SetActive(false);
			_hintUIElement.isVisible = false;
		}

		public override void Bind()
		{
			base.Bind ();
			this.BindButtonToHandler(_ToggleHintButton, OnToggleButtonClicekd);
		}
		
		protected override void SubscribeEvent()
		{
			base.SubscribeEvent();
			
			this.OnEvent<ShowHintUICommand>().Subscribe(_ =>
			{
				ShowHintUI();
			}).DisposeWith(this);
			
			this.OnEvent<IAPQuestEventEvent>().Subscribe(OnIAPQuestEvent).DisposeWith(this);
			
			// Debug builds only: re-derives the hint when debug tooling changes event condition
			// data.
			if (Debug.isDebugBuild)
			{
				this.OnEvent<EventConditionDataChangedFromDebugEvent>()
				.Where(a => a.EventConditionType == EventConditionType.Event)
				.Subscribe(OnEventConditionDataChangedFromDebugEvent).DisposeWith(this);
			}
		}
		
		protected override void Initialize()
		{
			base.Initialize();

			BuildQuestInOrderOfGameDict();
		}
		
		private void OnShowButtonClicekd()
		{
			Debug.Log("OnShowButtonClicekd");
			
			ShowHintUI();
		}
		
		private void OnToggleButtonClicekd()
		{
			Debug.Log("OnToggleButtonClicekd");
			
			if (_hintUIElement.isVisible)
			{
				HideHintUI();
			}
			else
			{
				ShowHintUI();
			}
		}
		
		private void ShowHintUI()
		{
			Debug.Log("ShowHintUI");
			
			// Reactivates a board that HideHintUI(true) or the load handler left inactive, then
			// plays the show animation from the custom start position.
			if (!_hintBoard.gameObject.activeSelf)
			{
				Debug.Log("_hintBoard.gameObject.activeSelf : " + _hintBoard.gameObject.activeSelf);
				_hintBoard.gameObject.SetActive(true);
			}
			
			_hintUIElement.useCustomStartAnchoredPosition = true;
			_hintUIElement.Show(false);
		}

		private void HideHintUI(bool shouldDisable = false)
		{
			Debug.Log("HideHintUI");
			Debug.LogFormat("shouldDisable : {0}, gameObject.activeInHierarchy : {1}", shouldDisable, _hintBoard.gameObject.activeInHierarchy);

			// There is nothing to hide when the board is already inactive, for example after an
			// earlier HideHintUI(true).
			if (!_hintBoard.gameObject.activeInHierarchy)
			{
				return;
			}

			_hintUIElement.Hide(false, shouldDisable);
			
			// With shouldDisable true, the board's object is deactivated immediately; with false
			// it stays active.
			_hintUIElement.gameObject.SetActive(!shouldDisable);
		}
		
		private void SetHintText()
		{
			_hintText.text = GetHintExceptExperimentJournalAndIAPEvent();
		}
		
		private string GetHintExceptExperimentJournalAndIAPEvent()
		{
			Debug.Log("GetHintExceptExperimentJournalAndIAPEvent");
			
			string lastSavedQuestFullName = DialogueLua.GetVariable("LastSavedQuestFullName").AsString;
			
			Debug.Log("LastSavedQuestFullName : " + lastSavedQuestFullName);
			
			// No saved quest yet (null, empty or Lua nil) means an empty hint.
			if (MMTools.IsNullOrEmptyOrNil(lastSavedQuestFullName))
			{
				return string.Empty;
			}
			
			var lastSavedEventDetailInfo = new EventDetailInfo(lastSavedQuestFullName);
			
			string nextQuestHint = string.Empty;
			
			// For a completed quest, look ahead by QuestGameOrder. For example, if order 4 is
			// complete, keys 5, 6 and so on are tried in ascending order, skipping chapter-100
			// quests and IAP events. The first other quest supplies its Entry_1_Hint; if none
			// qualifies, the hint stays empty.
			if (lastSavedEventDetailInfo.IsCompleted())
			{
				Debug.Log("this is last entry");
				
				int nextQuestGameOrder = DialogueLua.GetQuestField(lastSavedEventDetailInfo.MainName, "QuestGameOrder").AsInt + 1;
				Debug.Log("nextQuestGameOrder : " + nextQuestGameOrder);

				string nextQuestName = null;
				
				// Keys are sorted here because dictionary enumeration order is not guaranteed, and
				// the >= filter skips any gaps in the numbering.
				foreach (int i in _questInOrderOfGameDict.Keys.Where(k => k >= nextQuestGameOrder).OrderBy(k => k))
				{
					Debug.Log("quset game order : " + i);
					
					nextQuestName = _questInOrderOfGameDict[i].Name;
					
					Debug.Log("nextQuestName : " + nextQuestName);
					
					int nextQuestChapter   = DialogueLua.GetQuestField(nextQuestName, "Chapter").AsInt;
					
					bool isNextQuestIAPEvent = DialogueLua.GetQuestField(nextQuestName, "IsIAPEvent").AsBool;
					
					Debug.Log("nextQuestChapter : " + nextQuestChapter);
					Debug.Log("isNextQuestIAPEvent : " + isNextQuestIAPEvent);
					
					if (nextQuestChapter != 100 && !isNextQuestIAPEvent)
					{
						nextQuestHint = DialogueLua.GetQuestField(nextQuestName, "Entry_1_Hint").AsString;
						break;
					}
				}
			}
			else
			{
				Debug.Log("this is not last entry");
				
				int nextEntryNum = -1;
				
				// Entries are numbered from 1. For example, if entries 1 and 2 are Success and
				// entry 3 is Unassigned, nextEntryNum is 3 and the field read is Entry_3_Hint.
				for (int i = 1; i <= lastSavedEventDetailInfo.EntrySize; ++i)
				{
					if (lastSavedEventDetailInfo.GetEventEntryState(i) == QuestState.Unassigned)
					{
						nextEntryNum = i;
						break;
					}
				}
				
				Debug.Log("nextEntryNum : " + nextEntryNum);
				
				// A quest that is not completed but has no unassigned entry logs an error and
				// returns an empty hint.
				if (nextEntryNum == -1)
				{
					Debug.LogError("Should not occur!!. nextEntryNum is -1");
					return string.Empty;
				}
				
				nextQuestHint = DialogueLua.GetQuestField(lastSavedEventDetailInfo.MainName, string.Format("Entry_{0}_Hint", nextEntryNum)).AsString;
			}
			
			Debug.Log("nextQuestHint : " + nextQuestHint);
				
			return nextQuestHint;
		}

		private void BuildQuestInOrderOfGameDict()
		{
			Debug.Log("Build quest in order of game Dictionary");
			
			List<Item> items = new List<Item>();
			
			// Any item whose name contains "Quest" is treated as a quest.
			items = DialogueManager.MasterDatabase.items.FindAll(delegate (Item Item) {
				return Item.Name.Contains("Quest");
			});
			
			items.Sort(delegate (Item a, Item b) {
				return a.LookupInt("QuestGameOrder").CompareTo (b.LookupInt("QuestGameOrder"));
			});
			
			for (int i = 0; i < items.Count; ++i)
			{
				// When several quests share a QuestGameOrder, only the first one in the sorted
				// list is stored.
				if (!_questInOrderOfGameDict.ContainsKey(items[i].LookupInt("QuestGameOrder")))
					_questInOrderOfGameDict.Add(items[i].LookupInt("QuestGameOrder"), items[i]);
			}
			
			Debug.Log("_questInOrderOfGameDict.count : " + _questInOrderOfGameDict.Count);
		}
		
		#region Event

		protected override void OnQuestEnd(ConversationEvent data)
		{
			base.OnQuestEnd(data);
			
			// Ending events leave the hint alone. IAP events refresh it only while they are not
			// completed; other quests refresh it on every end.
			if (!data.EventInfo.QuestInfo.IsEndingEvent())
			{
				if (!data.EventInfo.QuestInfo.IsIAPEvent() || !data.EventInfo.QuestInfo.IsCompleted())
				{
					Debug.Log("eventType : " + data.EventType);

					// The board is disabled before its text changes, so the new hint is seen only
					// when it is shown again.
					HideHintUI(true);

					SetHintText();
				}
			}
		}
		
		private void OnIAPQuestEvent(IAPQuestEventEvent data)
		{
			// A starting IAP event shows its own first-entry hint; any other state falls back to
			// the normal next-quest hint.
			if (data.State == IAPQuestEventState.Start)
			{
				_hintText.text = DialogueLua.GetQuestField(data.IAPQuestEventMainName, "Entry_1_Hint").AsString;
			}
			else
			{
				SetHintText();
			}
			
			Debug.Log("hintText : " + _hintText.text);
			
			HideHintUI(true);
		}
		
		protected override void OnLoadGameDataCompleted()
		{
			base.OnLoadGameDataCompleted();
			
			SetHintText();
			
			bool IsUsingTeatime = DialogueLua.GetVariable("IsUsingTeatime").AsBool;
			// The board is active only while teatime is in use. It is then placed directly at its
			// move-in custom position, without animating.
			_hintBoard.gameObject.SetActive(IsUsingTeatime);

			if (IsUsingTeatime)
			{
				_hintBoard.rectTransform().anchoredPosition3D = _hintUIElement.inAnimations.move.customPosition;
			}
		}
		
		protected override void OnGameStatusGameToMainMenuChanged( GameStatusChangedEvent data )
		{
			// This flag is cleared here, and ShowHintUI sets it again before each show.
			_hintUIElement.useCustomStartAnchoredPosition = false;
			
			bool IsUsingTeatime = DialogueLua.GetVariable("IsUsingTeatime").AsBool;

			if (IsUsingTeatime)
			{
				HideHintUI(false);
			}
		}
		
		private void OnEventConditionDataChangedFromDebugEvent(EventConditionDataChangedFromDebugEvent data)
		{
			// Changes at entry 0 are ignored; only entry-level changes re-derive the hint.
			if (data.EventDetailInfo.EntryNum == 0)
			{
				return;
			}
			
			HideHintUI(true);
			SetHintText();
		}
		
		#endregion
	}
}
