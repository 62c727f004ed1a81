/*
 * Finds an object by tag, using the name only to choose among several tagged objects, and fails
 * when no object ends up selected.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class GetObjectWithTag : Action
{
    public SharedGameObject result;
    public SharedString tag;
    public SharedString name;

    public override TaskStatus OnUpdate()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag(tag.Value);

        // With several tagged objects, the last one whose name matches wins. If none match, the
        // result is null and the task fails.
        if(objs.Length > 1)
        {
            result.Value = null;
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i].name == name.Value)
                {
                    result.Value = objs[i];
                }
            }
        }
        else if(objs.Length == 1)
        {
            // A single tagged object is taken without checking its name.
            result.Value = objs[0];
        }
        else
        {
            return TaskStatus.Failure;
        }

        if (result.IsNone || result.Value == null)
            return TaskStatus.Failure;

        return TaskStatus.Success;
    }
}
