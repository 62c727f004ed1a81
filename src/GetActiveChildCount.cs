/*
 * Counts the direct children of this transform whose own active flag is set, and stores the count
 * in a shared int.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class GetActiveChildCount : Action
{
    public SharedInt result;

    public override TaskStatus OnUpdate()
    {
        // Reset first so that repeated runs don't add to an earlier count.
        result.Value = 0;

        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
                result.Value++;
        }
        
        return TaskStatus.Success;
    }
}
