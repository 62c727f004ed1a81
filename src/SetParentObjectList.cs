/*
 * Behavior tree action that moves every object in a shared list under one parent. It fails when
 * the parent or the list is unset, and an empty list succeeds without changing anything.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class SetParentObjectList : Action {

    public SharedGameObject parent;
    public SharedGameObjectList objectList;

    public override TaskStatus OnUpdate()
    {
        if(parent.Value == null)
            return TaskStatus.Failure;
        
        if(objectList.Value == null)
            return TaskStatus.Failure;

        for(int i = 0; i < objectList.Value.Count; ++i)
        {
            // Passing false keeps each child's local position, rotation and scale instead of its
            // world placement.
            objectList.Value[i].transform.SetParent(parent.Value.transform, false);
        }
        return TaskStatus.Success;
    }
}
