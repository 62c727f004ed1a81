/*
 * Looks up an object of a configured type by name through MMTools and stores it, reporting success
 * even when the lookup yields null.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Welravia;

[TaskCategory("Welravia")]
public class GetObjectWithName : Action
{
    public ObjectType objType;
    public SharedGameObject result;
    public SharedString name;

    public override TaskStatus OnUpdate()
    {
        result.Value = MMTools.GetObject(objType, name.Value);

        return TaskStatus.Success;
    }

    /// <summary>
    /// Reset clears both the output and the name.
    /// </summary>
    public override void OnReset()
    {
        result.Value = null;
        name.Value = string.Empty;
    }
}
