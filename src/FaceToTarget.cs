/*
 * Turns the target character toward a second object's position through its CharacterAutoAction,
 * succeeding in one tick. OnUpdate looks the component up again whenever the shared target differs
 * from the cached one, first on the target and then in its children.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class FaceToTarget : BehaviorDesigner.Runtime.Tasks.Action
{
	public SharedGameObject target;
	public SharedGameObject targetsDestinationObject;

	private GameObject _oldTarget;
	private CharacterAutoAction _charAction;

	public override void OnAwake()
	{
		base.OnAwake();
		// _oldTarget is still null here, so nothing is cached until the first update sees the
		// target differ.
		GetComponentsFromTarget();
	}

	public override TaskStatus OnUpdate()
	{
		if (_oldTarget != target.Value)
		{
			_oldTarget = target.Value;
			GetComponentsFromTarget();
		}

		if (_charAction == null)
		{
			return TaskStatus.Failure;
		}

		if (targetsDestinationObject.IsNone)
		{
			return TaskStatus.Failure;
		}

		_charAction.SetDirectionTo(targetsDestinationObject.Value.transform.position);
		return TaskStatus.Success;
	}

	private void GetComponentsFromTarget()
	{
		_charAction = null;
		if (_oldTarget != null)
		{
			_charAction = _oldTarget.GetComponent<CharacterAutoAction>();
			if (_charAction == null)
				_charAction = target.Value.GetComponentInChildren<CharacterAutoAction>();
		}
	}
}
