/*
 * Pushes this object's IsoObject straight away from the target's for a fixed time, then succeeds.
 * The target's IsoObject is cached on awake and fetched again in OnStart only when the shared
 * target has changed. OnStart also fixes the direction and duration for the run, and each OnUpdate
 * takes one step.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[RequireComponent(typeof(IsoObject))]
[TaskCategory("Welravia")]
public class AwayFromTarget : BehaviorDesigner.Runtime.Tasks.Action
{
	public SharedGameObject target;
	public float speed;
	public float runDistance;

	private GameObject _oldTarget;
	private IsoObject _targetIsoObj;
	private IsoObject _thisIsoObj;

	private Vector3 _direction;
	private float _duration;
	private float _elapsedTime;

	public override void OnAwake()
	{
		base.OnAwake();
		_oldTarget = target.Value;
		GetComponentFromTarget();

		_thisIsoObj = GetComponent<IsoObject>();
	}

	public override void OnStart()
	{
		if (_oldTarget != target.Value)
		{
			_oldTarget = target.Value;
			GetComponentFromTarget();
		}

		if (_targetIsoObj == null)
			return;

		_direction = (_thisIsoObj.Position - _targetIsoObj.Position).normalized;
		// For example, runDistance 3 and speed 6 give 0.5 s; with runDistance above zero, a speed
		// of zero makes this infinite and the task keeps running.
		_duration = runDistance / speed;
		_elapsedTime = 0;
	}

	public override TaskStatus OnUpdate()
	{
		if (_targetIsoObj == null)
			return TaskStatus.Failure;
		
		while (_elapsedTime < _duration)
		{
			_elapsedTime += Time.deltaTime;
			_thisIsoObj.Position += _direction * speed * Time.deltaTime;
			return TaskStatus.Running;
		}
		return TaskStatus.Success;
	}

	private void GetComponentFromTarget()
	{
		_targetIsoObj = _oldTarget != null ? _oldTarget.GetComponent<IsoObject>() : null;
	}
}
