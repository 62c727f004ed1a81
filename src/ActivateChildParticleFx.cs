/*
 * Turns on and plays each particle system found on a direct child of the target, and any audio
 * source on that same child; fails only when the target is unset.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class ActivateChildParticleFx : Action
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
				// The object is activated before Play, since a system on an inactive object does
				// not play.
				pfx.gameObject.SetActive(true);
				pfx.Play();

				AudioSource au = pfx.GetComponent<AudioSource>();
				if (au != null)
				{
					au.Play();
				}
			}
		}
		return TaskStatus.Success;
	}
} 
