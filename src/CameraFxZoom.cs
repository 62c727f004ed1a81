/*
 * Starts a zoom on the main camera's CameraMoveController in OnStart. Unless told not to wait, the
 * task stays Running until a coroutine sees the controller's zoomEnd flag and sets the task's own
 * _zoomEnd.
 */
using UnityEngine;
using System.Collections;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia/Camera")]
public class CameraFxZoom : Action
{
	public float duration;
	public float ratio;

	[BehaviorDesigner.Runtime.Tasks.Tooltip("Should wait for fx end?")]
	public bool shouldWaitFxEnd = true;

	private CameraMoveController _camMover;
	private bool _zoomEnd;

	public override void OnAwake()
	{
		_camMover = Camera.main.GetComponent<CameraMoveController>();
		_zoomEnd = false;
	}

	public override void OnStart()
	{
		base.OnStart();
		_zoomEnd = false;
		if (_camMover == null)
			return;
		_camMover.CameraZoom(ratio, duration);
		StartCoroutine(WaitFxEnd());
	}

	public override TaskStatus OnUpdate()
	{
		if (_camMover == null)
		{
			return TaskStatus.Failure;
		}

		// With waiting off, the task succeeds at once while the zoom and the coroutine keep going.
		if (!shouldWaitFxEnd)
			return TaskStatus.Success;

		return _zoomEnd ? TaskStatus.Success : TaskStatus.Running;
	}

	public override void OnBehaviorComplete()
	{
		_zoomEnd = false;
	}

	System.Collections.IEnumerator WaitFxEnd()
	{
		while (!_camMover.zoomEnd)
		{
			yield return null;
		}

		_zoomEnd = true;
	}
} 
