/*
 * Behavior tree action that copies an IsoObject's Position into a shared Vector3. OnAwake caches
 * the component for the initial target. OnStart writes the task's own object into target when it
 * is empty, and reloads the cache only when the target changed.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[RequireComponent( typeof( IsoObject ) )]
[TaskCategory("Welravia")]
public class GetIsoPosition : Action
{
    public SharedGameObject target;
    public SharedVector3 result;

    private GameObject _oldTarget;
    private IsoObject _targetIso;

    public override void OnAwake()
    {
        _oldTarget = target.Value;
        GetComponentFromTarget();
    }
    public override void OnStart()
    {
        if(target.Value == null)
        {
            target.Value = gameObject;
        }

        if (_oldTarget != target.Value)
        {
            _oldTarget = target.Value;
            GetComponentFromTarget();
        }
    }
    public override TaskStatus OnUpdate()
    {
        if(_targetIso == null)
            return TaskStatus.Failure;

        // The value is copied at run time, so result keeps this snapshot until the task runs
        // again.
        result.Value = _targetIso.Position;

        return TaskStatus.Success;
    }


    /// <summary>
    /// A null target leaves the previous component in place rather than clearing the cache.
    /// </summary>
    private void GetComponentFromTarget()
    {
        if (_oldTarget != null)
        {
            _targetIso = _oldTarget.GetComponent<IsoObject>();
        }
    }
}
