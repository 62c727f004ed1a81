/*
 * Stores the GameObject running this task in a shared variable, failing only when that variable is
 * unbound.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class GetSelfObject : Action
{
    public SharedGameObject result;

    public override TaskStatus OnUpdate()
    {
        result.Value = gameObject;
        if (result.IsNone)
            return TaskStatus.Failure;
        
        return TaskStatus.Success;
    }
}
