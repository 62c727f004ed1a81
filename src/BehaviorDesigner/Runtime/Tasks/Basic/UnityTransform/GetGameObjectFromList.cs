/*
 * Copies one entry of a shared GameObject list into a shared GameObject variable, picking it by a
 * shared index, and succeeds within a single tick.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityTransform
{
    [TaskCategory("Welravia/Action")]
    [TaskDescription("Get GameObject From list(variable)")]
    public class GetGameObjectFromList : Action
    {
        [Tooltip("GameObjectList. result should be derived from this.")]
        public SharedGameObjectList targetList = null;
        [Tooltip("index number for result gameobject ")]
        public SharedInt listIndex;
        [Tooltip("GameObject taht you want to store.")]
        public SharedGameObject storeResult = null;

        public override void OnAwake()
        {

        }

        public override TaskStatus OnUpdate()
        {
            // Only the shared-variable references themselves are checked here; the list contents
            // and the index are used exactly as given.
            if ((targetList == null) || (storeResult == null))
            {
                return TaskStatus.Failure;
            }

            storeResult.Value = targetList.Value[listIndex.Value];

            return TaskStatus.Success;
        }
    }
}
