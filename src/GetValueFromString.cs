/*
 * Parses the target string into the type that the result variable currently holds and stores it
 * there, handling int and float only; any other held type leaves result unchanged and the task
 * still succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using System;

[TaskCategory("Welravia/Action")]
[TaskDescription("Get value from target string and save it on result")]
public class GetValueFromString : BehaviorDesigner.Runtime.Tasks.Action
{
    public SharedString target;
    [BehaviorDesigner.Runtime.Tasks.Tooltip("for now, int/float is available")]
    public SharedVariable result;
    public override void OnAwake()
    {
    }
    public override TaskStatus OnUpdate()
    {
        // The type is read from the value currently stored in result, so result must already hold
        // a value of the intended type; a string that int.Parse or float.Parse can't read throws.
        string resultType = result.GetValue().GetType().ToString();
        var type = Type.GetType(resultType);
        switch (type.FullName)
        {
            case "System.Int32":
                result.SetValue(int.Parse(target.Value));
                break;
            case "System.Single":
                result.SetValue(float.Parse(target.Value));
                break;
        }
        return TaskStatus.Success;
    }
}
