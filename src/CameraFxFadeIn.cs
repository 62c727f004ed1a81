/*
 * Sets the main camera's CameraFilter to gray over the duration when the task starts, then stays
 * Running until the filter's filterEnd flag is set; fails without a CameraFilter.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia/Camera")]
public class CameraFxFadeIn : Action
{
	public float duration;

	CameraFilter filter;

	public override void OnAwake()
	{
		filter = Camera.main.GetComponent<CameraFilter>();
	}

	public override void OnStart()
	{
		base.OnStart();

		if (filter != null)
		{
			filter.SetFilter(Color.gray, duration);
		}
	}

	public override TaskStatus OnUpdate()
	{
		if (filter == null)
		{
			return TaskStatus.Failure;
		}

		if (filter.filterEnd)
		{
			return TaskStatus.Success;
		}

		return TaskStatus.Running;
	}
}
