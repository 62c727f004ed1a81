/*
 * Fades the target character in by one of two paths. If a BoneAnimation is on the target or its
 * children, its CharacterAutoAction runs a FadeIn coroutine, or SetVisible at once for a near-zero
 * duration, and the task waits for fadeEnd. Otherwise a SpriteRenderer on the target has its alpha
 * raised from 0 to 1 over the duration. OnEnd forces full visibility on either path, also when the
 * task is cut short.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using SmoothMoves;

[TaskCategory("Welravia")]
public class FadeIn : BehaviorDesigner.Runtime.Tasks.Action
{
	public SharedGameObject target;
	public float duration;

	private GameObject _oldTarget;
	private BoneAnimation boneAnim;
	private CharacterAutoAction charAction;
	private SpriteRenderer renderer;
	Color _color;
	float _elapsedTime;

	public override void OnAwake()
	{
		base.OnAwake();
		_oldTarget = target.Value;
		GetComponentsFromTarget();
	}

	public override void OnStart()
	{
		if (_oldTarget != target.Value)
		{
			_oldTarget = target.Value;
			GetComponentsFromTarget();
		}

		if (boneAnim == null && renderer == null)
		{
			GetComponentsFromTarget();
		}

		if (boneAnim)
		{
			if (duration < float.Epsilon)
				charAction.SetVisible();
			else
				StartCoroutine(charAction.FadeIn(duration));
		}
		
		if (renderer)
		{
			// The renderer's colour is kept, so only its alpha changes.
			_color = renderer.color;
		}

		_elapsedTime = 0;
	}

	public override void OnEnd()
	{
		if (boneAnim)
			charAction.SetVisible();

		if (renderer)
		{
			_color.a = 1;
			renderer.color = _color;
		}
	}

	private void GetComponentsFromTarget()
	{
		boneAnim = null;
		renderer = null;
		if (_oldTarget != null)
		{
			boneAnim = target.Value.GetComponent<BoneAnimation>();
			if (boneAnim == null)
				boneAnim = target.Value.GetComponentInChildren<BoneAnimation>();
			renderer = target.Value.GetComponent<SpriteRenderer>();

			if (boneAnim)
			{
				charAction = boneAnim.GetComponent<CharacterAutoAction>();
			}
		}
	}

	public override TaskStatus OnUpdate()
	{
		if (boneAnim == null && renderer == null)
			return TaskStatus.Failure;

		if (boneAnim)
		{
			if (!charAction.fadeEnd)
				return TaskStatus.Running;

			return TaskStatus.Success;
		}

		if (renderer)
		{
			if (_elapsedTime < duration)
			{
				_elapsedTime += Time.deltaTime;
				// For example, a duration of 0.5 and 0.1 s frames give alpha 0.2 on the first
				// tick; Lerp clamps, so any overshoot stays at 1.
				_color.a = Mathf.Lerp(0, 1, _elapsedTime / duration);
				if (renderer)
					renderer.color = _color;
				return TaskStatus.Running;
			}
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}
}
