using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using PixelCrushers.DialogueSystem;


	[TaskIcon("DialogueSystemIcon.png")]
	[TaskCategory("Dialogue System")]
	public class IsQuestActive : Conditional
	{
		public SharedString questName;

		public override TaskStatus OnUpdate()
		{
			if (questName.IsNone)
				return TaskStatus.Failure; // If there is no quest name, then this is a failure.

			if (QuestLog.GetQuestState(questName.Value) == QuestState.Active)
				return TaskStatus.Success;

			return TaskStatus.Failure;
		}
	}
