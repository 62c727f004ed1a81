/*
 * Fills a shared list with this transform's direct children in sibling order.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class GetChildObjectList : Action
{
    public SharedGameObjectList result;

    public override TaskStatus OnUpdate()
    {
        // The existing list object is cleared and reused rather than replaced, so it must already
        // exist.
        result.Value.Clear();
        
        for (int i = 0; i < transform.childCount; i++)
        {
            result.Value.Add(transform.GetChild(i).gameObject);
        }
        return TaskStatus.Success;
    }
}
