/*
 * Moves the target's IsoObject in a straight line to an absolute destination over time, at
 * characterSpeed units per second. OnStart records the start point and duration; OnUpdate
 * interpolates by elapsed time and returns Running until the duration is used up, then succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[RequireComponent(typeof(IsoObject))]
[TaskDescription("Teleports to position")]
[TaskCategory("Welravia")]
public class MoveToPosition : Action
{
    public SharedGameObject target;
    public SharedVector3 destination;
    public float characterSpeed;
    private GameObject _oldTarget;
    private IsoObject _isoObj;
    private Vector3 _from, _to;
    private float _duration;
    private float _elapsedTime;

    public override void OnAwake()
    {
        base.OnAwake();
        _oldTarget = target.Value;
        RefreshComponent();
    }

    public override void OnStart()
    {
        if (_oldTarget != target.Value)
        {
            _oldTarget = target.Value;
            RefreshComponent();
        }

        _from = _isoObj.Position;
        _to = destination.Value;
        // From (0,0,0) to (3,4,0) at speed 5, the distance is 5 and the duration 1 s.
        _duration = Vector3.Distance(_from, _to) / characterSpeed;
        _elapsedTime = 0f;
    }
    public override TaskStatus OnUpdate() {
        if (destination.IsNone)
        {
            return TaskStatus.Failure;
        }
        if (_isoObj == null)
        {
            return TaskStatus.Failure;
        }

        if (_elapsedTime < _duration)
        {
            _elapsedTime += Time.deltaTime;
            // Lerp clamps the fraction at 1, so the tick that passes the duration puts the object
            // exactly on the destination.
            _isoObj.Position = Vector3.Lerp(_from, _to, _elapsedTime / _duration);
            return TaskStatus.Running;
        }
        return TaskStatus.Success;        
    }

    private void RefreshComponent() {
        // A null target falls back to this object and stores it in _oldTarget, so while the shared
        // target stays null every OnStart sees a change and looks the component up again.
        if (_oldTarget == null) _oldTarget = gameObject;
        _isoObj = _oldTarget.GetComponentInParent<IsoObject>();
    }
}
