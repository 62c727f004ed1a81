/*
 * Starts a fade to black on the main camera's CameraFilter when the task starts, then reports
 * Running each tick until the filter's filterEnd flag is set; fails without a CameraFilter.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia/Camera")]
public class CameraFxFadeOut : Action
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
			filter.SetFilter(Color.black, duration);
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
