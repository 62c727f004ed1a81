/*
 * Handles one chapter icon on a timeline. The constructor reads the chapter number from the node's
 * name, finds the matching experiment journal item in the Dialogue System master database to get
 * the chapter's main quest name, and wires the icon button. A click then opens a modal popup. Its
 * content depends on whether that quest was completed at least once, whether the first ending was
 * seen, or whether the quest is still unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;
using DG.Tweening;
using uFrame.Kernel;
using TMPro;
using GameDataEditor;

namespace Welravia
{
	public class ChapterNode
	{
		private Transform _chapterNode;
		private Button _iconButton;

		private int _chapterNum;
		private string _questMainName;

		public ChapterNode(Transform chapterNode)
		{
			_chapterNode = chapterNode;
			// This child path is fixed; Find returns null when the prefab lacks it, and
			// GetComponent then throws.
			_iconButton = _chapterNode.Find("Icon/ButtonFrame").GetComponent<Button>();

			// The name must hold an integer after the first underscore, e.g. "Chapter_2" gives 2;
			// a name with no underscore or a non-number there throws.
			string[] nameSplit = chapterNode.name.Split('_');
			_chapterNum = int.Parse(nameSplit[1]);

			_iconButton.onClick.AddListener(OnIconButtonClicked);

			SetQuestMainName();
		}

		void SetQuestMainName()
		{
			// The first item flagged IsExperimentJournal with this chapter number is used; with no
			// match, Find yields null and reading Name throws.
			Item journalItem = DialogueManager.MasterDatabase.items.Find(delegate (Item Item) {
				return Item.LookupBool("IsExperimentJournal") && Item.LookupInt("Chapter") == _chapterNum;
			});
			_questMainName = journalItem.Name;
		}

		void OnIconButtonClicked()
		{
			Debug.Log("OnIconButtonClicked");
			if(DialogueLua.GetQuestField(_questMainName, "IsCompletedAtLeastOnce").AsBool)
			{
				if(MMTools.DidSeeFirstEnding())
				{
					// The description receives _chapterNum + 1, so chapter 2 is shown as 3; Yes
					// publishes a time shift to this chapter's quest.
					uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand()
					{
						Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Guide),
						Description = string.Format(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_DoYouMoveToThisChapter_Description), _chapterNum + 1),
						YesCallback = () => uFrameKernel.Instance.Publish(new RunTimeShiftCommand(){QuestMainName = _questMainName}),
						YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Move),
						NoDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
					});
					
				}
				else
				{
					uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand()
					{
						Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Guide),
						Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_CanMoveToThisChapterAfterFirstEnding_Description),
						YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
					});
				}
			}
			else if(QuestLog.GetQuestState(_questMainName) == QuestState.Unassigned)
			{
				// Reached only for quests never completed; a quest that is started but not
				// completed gets no popup at all.
				uFrameKernel.Instance.Publish(new ShowModalPopupCommand()
				{
					Header = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Guide),
					Description = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Timeline_Popup_ThisChapterHasNotBeenStarted_Description),
					YesDescription = ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Close)
				});
			}
		}
	}
}
