/*
 * Replaces a shared list with a new list of every active object carrying the given tag.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System.Collections.Generic;

[TaskCategory("Welravia")]
public class GetObjectsWithTag : Action
{
    public SharedGameObjectList result;
    public SharedString tag;

    public override TaskStatus OnUpdate()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag(tag.Value);
        result.Value = new List<GameObject>(objs);

        // An empty list still counts as success; only an unbound variable fails.
        if (result.IsNone)
            return TaskStatus.Failure;

        return TaskStatus.Success;
    }
}
