/*
 * Sends a named event to every BehaviorTree on each active object carrying a tag, failing only
 * when the tag or event name variable is unset.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("Welravia")]
[TaskDescription("Send Event to gameobjects with tag.")]
[TaskIcon("{SkinColor}SendEventIcon.png")]
public class SendEventToTag : Action
{
    public SharedString targetTag;
    public SharedString eventName;

    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        if (targetTag.IsNone || eventName.IsNone)
        {
            return TaskStatus.Failure;
        }

        // FindGameObjectsWithTag returns only active objects, and an empty result still ends in
        // Success.
        var targets = GameObject.FindGameObjectsWithTag(targetTag.Value);
        foreach (var target in targets)
        {
            var behaviors = target.GetComponents<BehaviorTree>();
            if (behaviors == null) continue;
            for (var i = 0; i < behaviors.Length; i++)
            {
                behaviors[i].SendEvent(eventName.Value);
            }
        }
        return TaskStatus.Success;
    }

    public override void OnReset()
    {
        // Resetting clears the tag variable and sets the event name through the shared string's
        // conversion from an empty string.
        targetTag = null;
        eventName = string.Empty;
    }
}
