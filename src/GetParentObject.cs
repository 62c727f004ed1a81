/*
 * Stores this transform's parent object in a shared variable, and fails without changing it for a
 * root object.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class GetParentObject : Action
{
    public SharedGameObject result;

    public override TaskStatus OnUpdate()
    {
        if(transform.parent != null)
        {
            result.Value = transform.parent.gameObject;
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
