/*
 * Disables every active behaviour tree below this object, skipping trees on the object itself so
 * the one running this task keeps going, then succeeds at once.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class DeactivateAllChildBehaviorTree : Action
{
	BehaviorTree[] currentBt;
	BehaviorTree[] btList;

	public override void OnAwake()
	{
		base.OnAwake();
		currentBt = gameObject.GetComponents<BehaviorTree>();
		// Passing false leaves out inactive children, and the list is taken only once, on awake.
		btList = gameObject.GetComponentsInChildren<BehaviorTree>(false);
	}

	public override TaskStatus OnUpdate()
	{
		for (int i = 0; i < btList.Length; i++)
		{
			bool isCurrentBt = false;
			for (int j = 0; j < currentBt.Length; j++)
			{
				if (btList[i] == currentBt[j])
				{
					isCurrentBt = true;
				}
			}

			if (isCurrentBt)
				continue;

			btList[i].StopAllCoroutines();
			btList[i].enabled = false;
		}
		return TaskStatus.Success;
	}
}
