/*
 * Starts a focus fade on the main camera's CameraFilter and succeeds immediately; the component is
 * fetched once on awake, and the task fails if it is absent.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia/Camera")]
public class CameraFocusFade : Action
{
	public float focusSize;
	public float duration;

	CameraFilter cam;

	public override void OnAwake()
	{
		base.OnAwake();
		cam = Camera.main.GetComponent<CameraFilter>();
	}

	public override TaskStatus OnUpdate()
	{
		if (cam == null)
		{
			return TaskStatus.Failure;
		}

		cam.FocusFade(focusSize, duration);
		return TaskStatus.Success;
	}
}
