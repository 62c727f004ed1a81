/*
 * Behavior Designer condition that succeeds while the target's IsoObject, taken from the target
 * itself or else its children, lies inside the shared boundary. The component is cached on awake
 * and fetched again on start only when the target has changed. A missing target or IsoObject
 * fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine.AI;

	[TaskCategory("Welravia")]
	public class TargetIsInBoundary : Conditional
	{
		public SharedRect boundary;

		public SharedGameObject target;

		private GameObject _oldTarget;
		private IsoObject _iso;

		public override void OnAwake()
		{
			_oldTarget = target.Value;
			GetComponentsFromTarget();
		}

		public override void OnStart()
		{
			// If the target has changed then get the cached components on the new target.
			if (_oldTarget != target.Value)
			{
				_oldTarget = target.Value;
				GetComponentsFromTarget();
			}
		}

		public override TaskStatus OnUpdate()
		{
			if (_iso == null)
				return TaskStatus.Failure;
			if (boundary.Value.Contains(_iso.Position))
			{
				return TaskStatus.Success;
			}
			
			return TaskStatus.Failure;
		}

		private void GetComponentsFromTarget()
		{
			_iso = null;
			if (_oldTarget != null)
			{
				_iso = _oldTarget.GetComponent<IsoObject>();
				if (_iso == null)
				{
					_iso = _oldTarget.GetComponentInChildren<IsoObject>();
				}
			}
		}
	}
