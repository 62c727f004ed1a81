/*
 * Behavior tree action that writes a shared Vector3 into an IsoObject's Position. OnAwake caches
 * the component for the initial target. OnStart writes the task's own object into target when it
 * is empty, and reloads the cache only when the target changed.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[RequireComponent( typeof( IsoObject ) )]
[TaskCategory("Welravia")]
public class SetIsoPosition : Action
{
    public SharedGameObject target;
    public SharedVector3 isoPos;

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
        // When isoPos is marked None instead of holding a value, the task fails without touching
        // the object.
        if(isoPos.IsNone)
            return TaskStatus.Failure;
        
        if(_targetIso == null)
            return TaskStatus.Failure;

        _targetIso.Position = isoPos.Value;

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
