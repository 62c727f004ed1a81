/*
 * Sends a named event to every BehaviorTree on this object's direct parent.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using BehaviorDesigner.Runtime;

[TaskCategory("Welravia")]
[TaskIcon("{SkinColor}SendEventIcon.png")]
public class SendEventToParent : Action
{
    public SharedString eventName;

    public override TaskStatus OnUpdate()
    {
        var behaviors = transform.parent.GetComponents<BehaviorTree>();
        if (behaviors == null)
            return TaskStatus.Failure;
        // Succeeds even when the parent has no behavior trees, since the loop then does nothing.
        for (var i = 0; i < behaviors.Length; i++)
        {
            behaviors[i].SendEvent(eventName.Value);
        }
        return TaskStatus.Success;
    }
}
