/*
 * Destroys the owning object; Unity defers this to frame end, so Success still returns.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class DestroySelf : BehaviorDesigner.Runtime.Tasks.Action
{
	public override TaskStatus OnUpdate()
	{
		Object.Destroy(gameObject);
		return TaskStatus.Success;
	}
}
