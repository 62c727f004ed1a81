/*
 * Task that finds one Behavior on a GameObject once in OnAwake and, on each update, restarts it by
 * disabling and re-enabling it. It fails when no Behavior was found.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Restarts a behavior tree, returns success after it has been restarted.")]
    [TaskIcon("{SkinColor}RestartBehaviorTreeIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=66")]
    public class RestartBehaviorTree : Action
    {
        [Tooltip("The GameObject of the behavior tree that should be restarted. If null use the current behavior")]
        public SharedGameObject behaviorGameObject;
        [Tooltip("The group of the behavior tree that should be restarted")]
        public SharedInt group;

        private Behavior behavior;

        public override void OnAwake()
        {
            var behaviors = GetDefaultGameObject(behaviorGameObject.Value).GetComponents<Behavior>();
            // A single Behavior is used whatever its group. With several, the first whose Group
            // equals group wins, or else the first one. Example: groups 0, 2, 2 with group 2 picks
            // the second. With none, behavior stays null.
            if (behaviors.Length == 1) {
                behavior = behaviors[0];
            } else if (behaviors.Length > 1) {
                for (int i = 0; i < behaviors.Length; ++i) {
                    if (behaviors[i].Group == group.Value) {
                        behavior = behaviors[i];
                        break;
                    }
                }
                if (behavior == null) {
                    behavior = behaviors[0];
                }
            }
        }

        // Restart the behavior
        public override TaskStatus OnUpdate()
        {
            if (behavior == null) {
                return TaskStatus.Failure;
            }
            // Disable comes before Enable so the tree ends up enabled again; in the reverse order
            // it would be left disabled.
            behavior.DisableBehavior();
            behavior.EnableBehavior();

            return TaskStatus.Success;
        }

        // Reset the fields back to their original values
        public override void OnReset()
        {
            behavior = null;
        }
    }
}
