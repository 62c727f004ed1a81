/*
 * Behavior tree action that replaces only the z of an IsoObject's Position with the fixed zPos.
 * Target handling is the same as for reading and writing the whole position: cache in OnAwake,
 * self-fallback and refresh on change in OnStart.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[RequireComponent( typeof( IsoObject ) )]
[TaskCategory("Welravia")]
public class SetIsoZ : Action
{
    public SharedGameObject target;
    public float zPos;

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

        // Position is read and reassigned as a whole; for example, (3, 4, 1) with zPos 2 becomes
        // (3, 4, 2).
        _targetIso.Position = new Vector3(_targetIso.Position.x, _targetIso.Position.y, zPos);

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
