/*
 * Enables or disables the target's CharacterAutoAction and succeeds, failing when none is found.
 * The component is cached on awake and looked up again in OnStart when the target has changed or
 * the cache is empty.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class ChangeSAutoActionState : BehaviorDesigner.Runtime.Tasks.Action
{
	public SharedGameObject target;
	public bool enable;

	private CharacterAutoAction _autoAction;
	private GameObject _oldTarget;

	public override void OnAwake()
	{
		UpdateOldTargetAndComponent();
	}

	public override void OnStart()
	{
		if (_oldTarget != target.Value || _autoAction == null)
		{
			UpdateOldTargetAndComponent();
		}
	}

	public override TaskStatus OnUpdate()
	{
		if (_autoAction == null)
			return TaskStatus.Failure;

		_autoAction.enabled = enable;
		return TaskStatus.Success;
	}

	private void UpdateOldTargetAndComponent()
	{
		_oldTarget = target.Value;
		_autoAction = null;
		if (_oldTarget != null)
		{
			_autoAction = _oldTarget.GetComponent<CharacterAutoAction>();
			if (_autoAction == null)
			{
				// The target itself is checked first, then its children.
				_autoAction = _oldTarget.GetComponentInChildren<CharacterAutoAction>();
			}
		}
	}
}
