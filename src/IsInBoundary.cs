/*
 * Behavior Designer condition that succeeds while this agent's IsoObject position lies inside the
 * shared boundary rectangle and fails otherwise. The IsoObject is cached once on awake.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine.AI;

	[RequiredComponent(typeof(IsoObject))]
	[TaskCategory("Welravia")]
	public class IsInBoundary : Conditional
	{
		public SharedRect boundary;

		private IsoObject _thisIso;

		public override void OnAwake()
		{
			_thisIso = this.GetComponent<IsoObject>();
		}

		public override TaskStatus OnUpdate()
		{
			if (boundary.Value.Contains(_thisIso.Position))
			{
				return TaskStatus.Success;
			}
			
			return TaskStatus.Failure;
		}
	}
