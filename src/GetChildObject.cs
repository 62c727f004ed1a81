/*
 * Stores the first direct child of this transform in a shared variable, and fails without changing
 * the variable when there are no children.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class GetChildObject : Action
{
    public SharedGameObject result;

    public override TaskStatus OnUpdate()
    {
        if(transform.childCount > 0)
        {
            result.Value = transform.GetChild(0).gameObject;
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
