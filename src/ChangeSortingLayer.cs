/*
 * Moves the target's SkinnedMeshRenderer to the given sorting layer and order, then succeeds. The
 * renderer is cached on awake and looked up again in OnStart when the target has changed or the
 * cache is empty, first on the target and then in its children.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class ChangeSortingLayer : BehaviorDesigner.Runtime.Tasks.Action
{
	public SharedGameObject target;
	public string sortingLayerName;
	public int sortingOrder;

	private SkinnedMeshRenderer _renderer;
	private GameObject _oldTarget;

	public override void OnAwake()
	{
		UpdateOldTargetAndComponent();
	}

	public override void OnStart()
	{
		if (_oldTarget != target.Value || _renderer == null)
		{
			UpdateOldTargetAndComponent();
		}
	}

	public override TaskStatus OnUpdate()
	{
		if (_renderer == null)
			return TaskStatus.Failure;

		// A null or empty layer name fails without touching the renderer.
		if (string.IsNullOrEmpty(sortingLayerName))
			return TaskStatus.Failure;
		
		_renderer.sortingLayerName = sortingLayerName;
		_renderer.sortingOrder = sortingOrder;
		return TaskStatus.Success;
	}

	private void UpdateOldTargetAndComponent()
	{
		_oldTarget = target.Value;
		_renderer = null;
		if (_oldTarget != null)
		{
			_renderer = _oldTarget.GetComponent<SkinnedMeshRenderer>();
			if (_renderer == null)
			{
				_renderer = _oldTarget.GetComponentInChildren<SkinnedMeshRenderer>();
			}
		}
	}
}
