/*
 * Behavior tree action that sets a UI element's local position in a single tick. OnStart resolves
 * the target object and looks up its RectTransform again only when that object differs from the
 * one used on the last run.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityTransform
{
	[TaskCategory("Welravia/Action")] 
	[TaskDescription("Set RectTransform to target position. Set to localposition.")]
    public class SetRectTransformLocalPosition : Action
    {
		[Tooltip("The GameObject that the task operates on. If null the task GameObject is used.")]
		public SharedGameObject targetGameObject;

		[RequiredField]
		[Tooltip("The local position of the RectTransform")]
		public SharedVector3 targetPosition = Vector3.zero;

		[Tooltip(" x localPosition for Cursor. It'll be fixed localPosition.")]
		public SharedFloat cursorPositionX;

		/// <summary>
		/// Stays null when the resolved object has no RectTransform, and OnUpdate then fails.
		/// </summary>
		private RectTransform targetRectTransform;
		private GameObject prevGameObject;

		public override void OnStart()
		{
			var currentGameObject = GetDefaultGameObject(targetGameObject.Value);
			if (currentGameObject != prevGameObject) {
				targetRectTransform = currentGameObject.GetComponent<RectTransform>();
				prevGameObject = currentGameObject;
			}
		}
		public override TaskStatus OnUpdate()
		{
			if (targetRectTransform == null) {
				Debug.LogWarning("RectTransform is null");
				return TaskStatus.Failure;
			}
			// X is taken from cursorPositionX and z is forced to 0, so only the y of
			// targetPosition is used; for example, cursor 120 with target (5, -40, 7) gives (120,
			// -40, 0).
			targetRectTransform.localPosition = new Vector3(cursorPositionX.Value,targetPosition.Value.y,0);
			return TaskStatus.Success;
		}

		public override void OnReset()
		{
			targetGameObject = null;
			targetPosition = Vector3.zero;
		}
    }
}
