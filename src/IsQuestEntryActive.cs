/*
 * Behavior Designer condition that succeeds only while the given entry of the named quest is
 * Active in the Dialogue System quest log. An unset quest name or any other entry state fails.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using PixelCrushers.DialogueSystem;


	[TaskIcon("DialogueSystemIcon.png")]
	[TaskCategory("Dialogue System")]
	public class IsQuestEntryActive : Conditional
	{
		public SharedString questName;
		public SharedInt questEntry;

		public override TaskStatus OnUpdate()
		{
			if (questName.IsNone)
				return TaskStatus.Failure; // If there is no quest name, then this is a failure.

			if (QuestLog.GetQuestEntryState(questName.Value, questEntry.Value) == QuestState.Active)
				return TaskStatus.Success;

			return TaskStatus.Failure;
		}
	}
