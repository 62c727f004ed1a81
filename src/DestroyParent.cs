/*
 * Destroys the parent object, taking this object with it; Unity defers the destruction, so Success
 * is still returned.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class DestroyParent : BehaviorDesigner.Runtime.Tasks.Action
{
	public override TaskStatus OnUpdate()
	{
		Object.Destroy(transform.parent.gameObject);
		return TaskStatus.Success;
	}
} 
