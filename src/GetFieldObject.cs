/*
 * Looks up an object by name through MMTools, deriving the object type from the same name. It
 * fails when the result variable is unbound or nothing was found.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class GetFieldObject : Action
{
    public SharedString objectName;
    public SharedGameObject result;

    public override TaskStatus OnUpdate()
    {
        result.Value = MMTools.GetObject(MMTools.GetObjectType(objectName.Value), objectName.Value);
        
        if (result.IsNone || result.Value == null)
            return TaskStatus.Failure;

        return TaskStatus.Success;
    }
}
