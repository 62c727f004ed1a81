/*
 * Stops and hides each particle system on a direct child of the target; deeper descendants are not
 * searched, audio is left alone, and a missing target fails.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class DeactivateChildParticleFx : Action
{
	public SharedGameObject target;

	public override TaskStatus OnUpdate()
	{
		if (target.Value == null)
		{
			return TaskStatus.Failure;
		}

		for (int i = 0; i < target.Value.transform.childCount; i++)
		{
			ParticleSystem pfx = target.Value.transform.GetChild(i).GetComponent<ParticleSystem>();

			if (pfx != null)
			{
				pfx.Stop();
				pfx.gameObject.SetActive(false);
			}
		}

		return TaskStatus.Success;
	}
} 
