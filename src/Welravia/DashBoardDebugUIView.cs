/*
 * Debug dashboard that fills a set of TextMeshPro labels with a snapshot of the game each time it
 * becomes active. The snapshot covers the level name and chapter from Dialogue System Lua
 * variables, the GameManager's status, the current quest and its entry states, and details of the
 * active conversation and quest info. Initialize caches the labels by looking up named children of
 * the panels assigned in the inspector, so it must run before any refresh. Values are read once
 * per activation and do not update while the panel stays open.
 */
namespace Welravia
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Serialization;
	using UnityEngine.Assertions;
	using System.Reactive;
	using System.Reactive.Linq;
	using uFrame.Kernel;
	using uFrame.MVVM;
	using uFrame.MVVM.Services;
	using uFrame.IOC;
	using uFrame.MVVM.ViewModels;
	using uFrame.MVVM.Views;
	using uFrame.MVVM.Bindings;
	using uFrame.Serialization;
	using Welravia;
	using uFrame.MVVM.Attributes;
	using TMPro;
	using PixelCrushers.DialogueSystem;

	public class DashBoardDebugUIView : Welravia.DashBoardDebugUIViewBase
	{
		
		/// <summary>
		/// Resolved by the uFrame container under the "GameManager" name. Every refresh reads game
		/// status and quest data through it, so it must be injected before the panel is activated.
		/// </summary>
		[Inject("GameManager")]
		public GameManagerViewModel gameManager;
		
		/// <summary>
		/// Panels assigned in the inspector; Initialize looks up the label inside each one by child
		/// name.
		/// </summary>
		public Transform pnlLevel;
		
		public Transform pnlChapter;
		
		public Transform pnlGameState;

		public Transform pnlPlayerState;

		/// <summary>
		/// Cached label components, set once in Initialize and rewritten on every refresh.
		/// </summary>
		private TextMeshProUGUI _textLevel;

		private TextMeshProUGUI _textChapter;

		private TextMeshProUGUI _textGameState;
		
		/// <summary>
		/// Holds both the TextQuest and TextQuestState labels.
		/// </summary>
		public Transform pnlQuestInfo;
		
		/// <summary>
		/// Must hold at least ten children, one per quest entry slot, each with a
		/// TextEventEntryState child; SetQuestEntry addresses them by index 0 to 9.
		/// </summary>
		public Transform pnlQuestEntryContainer;
		
		public Transform pnlConversationTitle;
		
		public Transform pnlDialogueID;
		
		public Transform pnlQuestType;
		
		public Transform pnlStoneSize;
		
		public Transform pnlStoneNum;
		
		public Transform pnlCompletedStoneCount;

		private TextMeshProUGUI _textQuest;

		private TextMeshProUGUI _textQuestState;
		
		private TextMeshProUGUI _textConversationTitle;

		private TextMeshProUGUI _textDialogueID;

		private TextMeshProUGUI _textQuestType;

		private TextMeshProUGUI _textStoneSize;

		private TextMeshProUGUI _textStoneNum;
		
		private TextMeshProUGUI _textCompletedStoneCount;
		
		
		protected override void Initialize()
		{
			base.Initialize();
			
			// Transform.Find returns null when the named child is missing, so a renamed or moved
			// label makes this chain throw and leaves the labels after it uncached.
			_textLevel = pnlLevel.Find("TextLevel").GetComponent<TextMeshProUGUI>();
			_textChapter = pnlChapter.Find("TextChapter").GetComponent<TextMeshProUGUI>();
			_textGameState = pnlGameState.Find("TextGameState").GetComponent<TextMeshProUGUI>();
			_textQuest = pnlQuestInfo.Find("TextQuest").GetComponent<TextMeshProUGUI>();
			_textQuestState = pnlQuestInfo.Find("TextQuestState").GetComponent<TextMeshProUGUI>();
			_textConversationTitle = pnlConversationTitle.Find("TextConversationTitle").GetComponent<TextMeshProUGUI>();
			_textDialogueID = pnlDialogueID.Find("TextDialogueID").GetComponent<TextMeshProUGUI>();
			_textQuestType = pnlQuestType.Find("TextQuestType").GetComponent<TextMeshProUGUI>();
			_textStoneSize = pnlStoneSize.Find("TextStoneSize").GetComponent<TextMeshProUGUI>();
			_textStoneNum = pnlStoneNum.Find("TextStoneNum").GetComponent<TextMeshProUGUI>();
			_textCompletedStoneCount = pnlCompletedStoneCount.Find("TextCompletedStoneCount").GetComponent<TextMeshProUGUI>();
		}

		public override void IsActiveChanged(bool value)
		{
			base.IsActiveChanged(value);

			// Only activation triggers a refresh; deactivating leaves the last values in place.
			if (value)
			{
				SetupDashBoardDebugUIData();
			}
		}

		/// <summary>
		/// Order matters: SetCurrentGameQuest must run first, since SetQuestEntry reads the quest
		/// name back from _textQuest.text.
		/// </summary>
		private void SetupDashBoardDebugUIData()
		{
			SetLevelName();
			SetChapter();
			SetGameState();
			SetCurrentGameQuest();
			SetQuestInfo();
		}

		private void SetLevelName()
		{
			_textLevel.text = DialogueLua.GetVariable("CurLevelName").AsString;
		}

		private void SetChapter()
		{
			_textChapter.text = DialogueLua.GetVariable("Chapter").AsString;
		}

		private void SetGameState()
		{
			_textGameState.text = gameManager.GameStatus.ToString();
		}

		private void SetCurrentGameQuest()
		{
			Debug.Log("SetCurrentGameQuest");

			// IsOnQuest alone decides the branch; when it is true, CurQuestInfo is read without a
			// null check.
			if (gameManager.EventManager.QuestManager.IsOnQuest)
			{
				_textQuest.text = gameManager.EventManager.QuestManager.CurQuestInfo.MainName;
				// The quest name just written to the label is reused as the key for the Lua quest
				// field lookup.
				_textQuestState.text = DialogueLua.GetQuestField(_textQuest.text, "State").AsString;
			}
			else
			{
				// Null text makes the IsNullOrEmpty test in SetQuestEntry take the hide-all
				// branch.
				_textQuest.text = null;
				_textQuestState.text = null;
			}
			
			SetQuestEntry();
		}

		private void SetQuestEntry()
		{
			Debug.Log("SetQuestEntry : " + _textQuest.text);
			
			// Uses the label's text rather than asking the quest manager, so it reflects whatever
			// SetCurrentGameQuest left there.
			if (string.IsNullOrEmpty(_textQuest.text))
			{
				for (int i = 1; i <= 10; ++i)
				{
					Transform target = pnlQuestEntryContainer.GetChild(i - 1);
					target.gameObject.SetActive(false);
				}
			}
			else
			{
				int entryCount = QuestLog.GetQuestEntryCount(_textQuest.text);

				// Slots are numbered 1 to 10 to match the Entry_N_State field names, while child
				// indices run 0 to 9. For example, with entryCount 3, slots 1 to 3 show
				// Entry_1_State to Entry_3_State and slots 4 to 10 are hidden. Entries beyond the
				// tenth are never shown.
				for (int i = 1; i <= 10; ++i)
				{
					Transform target = pnlQuestEntryContainer.GetChild(i - 1);

					if (i <= entryCount)
					{
						target.gameObject.SetActive(true);
						TextMeshProUGUI textEntryState = target.Find("TextEventEntryState").GetComponent<TextMeshProUGUI>();
						textEntryState.text = DialogueLua.GetQuestField(_textQuest.text, "Entry_" + i + "_State").AsString;
					}
					else
					{
						target.gameObject.SetActive(false);
					}
				}
			}
		}

		private void SetQuestInfo()
		{
			// Can be null. The quest-type and stone labels below then fall back to empty text;
			// this test is independent of IsOnQuest.
			EventDetailInfo eventDetailInfo = gameManager.EventManager.QuestManager.CurQuestInfo;
				
			// Title and ID need both Event status and an active conversation. The title comes from
			// looking up the current entry's conversationID in the master database.
			_textConversationTitle.text = gameManager.GameStatus != GameStatus.Event || DialogueManager.CurrentConversationState == null ? string.Empty : DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title;
			_textDialogueID.text = gameManager.GameStatus != GameStatus.Event || DialogueManager.CurrentConversationState == null ? string.Empty : DialogueManager.CurrentConversationState.subtitle.dialogueEntry.id.ToString();
			_textQuestType.text = eventDetailInfo == null ? string.Empty : eventDetailInfo.EventProgressType.ToString();
			_textStoneSize.text = eventDetailInfo == null ? string.Empty : eventDetailInfo.EntrySize.ToString();
			_textCompletedStoneCount.text = eventDetailInfo == null ? string.Empty : eventDetailInfo.GetCompletedEntryCount().ToString();
			_textStoneNum.text = eventDetailInfo == null ? string.Empty : eventDetailInfo.EntryNum.ToString();
			// Overwrites the ID set above without the GameStatus test, so the dialogue ID shows
			// whenever any conversation is active.
			_textDialogueID.text = DialogueManager.CurrentConversationState != null ? DialogueManager.CurrentConversationState.subtitle.dialogueEntry.id.ToString() : string.Empty;
		}
	}
}
