/*
 * Enables and restarts every behaviour tree in Group 0 on this object or its children, inactive
 * ones included, and succeeds in the same tick.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class ActivateAllChildBehaviorTree : Action
{
	BehaviorTree[] btList;

	public override void OnAwake()
	{
		base.OnAwake();
		btList = gameObject.GetComponentsInChildren<BehaviorTree>(true);
	}

	public override TaskStatus OnUpdate()
	{
		for (int i = 0; i < btList.Length; i++)
		{
			if (btList[i].Group == 0)
			{
				btList[i].enabled = true;
				btList[i].Start();
			}
		}
		return TaskStatus.Success;
	}
}
