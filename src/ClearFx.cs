/*
 * Stops every active particle system on this object and its children and logs how many it found;
 * the stopped systems stay active.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class ClearFx : Action
{
	public override TaskStatus OnUpdate()
	{
		ParticleSystem[] pfxList = transform.GetComponentsInChildren<ParticleSystem>();
		Debug.Log(pfxList.Length.ToString());
		foreach (var pfx in pfxList)
		{
			pfx.Stop();
		}

		return TaskStatus.Success;
	}
}
