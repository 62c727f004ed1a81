/*
 * Behavior tree action that turns the PolyNavObstacle on the task's own object on or off from a
 * shared bool. The component is looked up on every run instead of being cached.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PolyNav;

[RequireComponent( typeof( PolyNavObstacle ) )]
[TaskCategory("Welravia")]
public class SetObstacleStatus : Action {

    public SharedBool enable;

    public override TaskStatus OnUpdate()
    {
        PolyNavObstacle obstacle = GetComponent<PolyNavObstacle>();
        if(obstacle == null)
            return TaskStatus.Failure;
        obstacle.enabled = enable.Value;
        return TaskStatus.Success;
    }
}
