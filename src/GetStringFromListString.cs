/*
 * Copies the string at a shared index of a shared string list into a shared string.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("Get string from List<string> and set sharedstring with that")]
[TaskCategory("Welravia/Action")]
public class GetStringFromListString : Action
{
    public SharedStringList seed;
    public SharedInt index;
    public SharedString result;

    public override TaskStatus OnUpdate()
    {
        // Only unbound variables are rejected; the index is applied directly.
        if (seed.IsNone || result.IsNone)
            return TaskStatus.Failure;

        result.Value = seed.Value[index.Value];
        return TaskStatus.Success;
    }
}
