/*
 * Task that returns Running on every update, so it never finishes on its own and holds its branch
 * until interrupted or aborted.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Returns a TaskStatus of running. Will only stop when interrupted or a conditional abort is triggered.")]
    [TaskIcon("{SkinColor}IdleIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=112")]
    public class Idle : Action
    {
        // Returns a TaskStatus of running
        public override TaskStatus OnUpdate()
        {
            return TaskStatus.Running;
        }
    }
}
