/*
 * Succeeds only when the target is set, the name to load is not null and the target carries a
 * BoneAnimation on itself; otherwise it fails.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using SmoothMoves;

[RequireComponent(typeof(IsoObject))]
[TaskCategory("Welravia")]
public class ChangeCharacter : BehaviorDesigner.Runtime.Tasks.Action
{
	public SharedGameObject target;
	public SharedString characterNameToLoad;

	public override TaskStatus OnUpdate()
	{
		if (target.Value == null)
		{
			return TaskStatus.Failure;
		}

		// An empty name passes this check.
		if (characterNameToLoad.Value == null)
		{
			return TaskStatus.Failure;
		}

		BoneAnimation bt = target.Value.GetComponent<BoneAnimation>();
		if (bt == null)
		{
			return TaskStatus.Failure;
		}

		return TaskStatus.Success;
	}
}
