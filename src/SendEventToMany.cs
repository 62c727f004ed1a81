/*
 * Sends a named event to every BehaviorTree on each object in a list, then succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
[TaskDescription("Send Event to targets in GameobjectList")]
[TaskIcon("{SkinColor}SendEventIcon.png")]
public class SendEventToMany : Action
{
    public SharedGameObjectList targets;
    public SharedString eventName;
    public bool includeSelf = false;

    public override TaskStatus OnUpdate()
    {
        // Logs the list size and the event name on each run.
        Debug.Log(targets.Value.Count);
        Debug.Log(eventName.Value);
        for (var i = 0; i < targets.Value.Count; i++)
        {
            // This task's own object is skipped unless includeSelf is set; an object listed twice
            // receives the event twice.
            if (targets.Value[i] == gameObject && !includeSelf) continue;
            var behaviors = targets.Value[i].GetComponents<BehaviorTree>();
            if (behaviors == null) continue;
            for (var j = 0; j < behaviors.Length; j++)
            {
                behaviors[j].SendEvent(eventName.Value);
            }
        }
        return TaskStatus.Success;
    }
}
