/*
 * Moves this object toward the target for a fixed duration, then succeeds. If a PolyNavAgent sits
 * on this object or a parent, OnStart sends it to the target's position at that moment, with
 * minDistance as its stopping distance. OnUpdate then waits out the duration and stops the agent,
 * and OnBehaviorComplete puts back the stopping distance saved on awake. Without an agent, each
 * tick steps the IsoObject straight toward the target's current position.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[RequireComponent(typeof(IsoObject))]
[TaskCategory("Welravia")]
public class ChaseTarget : BehaviorDesigner.Runtime.Tasks.Action
{
	public SharedGameObject target;
	public float speed;
	public float minDistance;
	public float duration;

	private GameObject _oldTarget;
	private IsoObject _targetIsoObj;
	private IsoObject _thisIsoObj;

	private float _elapsedTime;

	private PolyNav.PolyNavAgent _agent;
	private float _oriMinDistance;

	public override void OnAwake()
	{
		base.OnAwake();
		_oldTarget = target.Value;
		GetComponentsFromTarget();
		_thisIsoObj = transform.GetComponentInParent<IsoObject>();
		_agent = transform.GetComponentInParent<PolyNav.PolyNavAgent>();
		if (_agent)
			_oriMinDistance = _agent.stoppingDistance;
	}

	public override void OnStart()
	{
		if (_oldTarget != target.Value)
		{
			_oldTarget = target.Value;
			GetComponentsFromTarget();
		}

		_elapsedTime = 0f;

		if (_agent)
		{
			_agent.SetDestination(target.Value.transform.position);
			_agent.stoppingDistance = minDistance;
		}
	}

	private void GetComponentsFromTarget()
	{
		if (_oldTarget != null)
		{
			_targetIsoObj = _oldTarget.GetComponentInParent<IsoObject>();
		}
	}

	public override TaskStatus OnUpdate()
	{
		if (_agent)
		{
			_elapsedTime += Time.deltaTime;
			if (_elapsedTime < duration)
				return TaskStatus.Running;
			else
			{
				_agent.Stop();
				return TaskStatus.Success;
			}
		}
		else
		{
			var dir = (_targetIsoObj.Position - _thisIsoObj.Position).normalized;
			var distance = Vector3.Distance(_targetIsoObj.Position, _thisIsoObj.Position);
			while (_elapsedTime < duration)
			{
				_elapsedTime += Time.deltaTime;
				// For example, speed 2 and a 0.02 s frame move 0.04 units; inside minDistance the
				// object holds still until the time runs out.
				if (distance > minDistance)
					_thisIsoObj.Position += dir * speed * Time.deltaTime;

				return TaskStatus.Running;
			}
			return TaskStatus.Success;
		}
	}

	public override void OnBehaviorComplete()
	{
		base.OnBehaviorComplete();
		if (_agent)
			_agent.stoppingDistance = _oriMinDistance;
	}
}
