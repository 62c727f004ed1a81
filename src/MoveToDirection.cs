/*
 * Moves the target's IsoObject by a fixed offset at a given speed, interpolating across frames.
 * OnStart fixes the start point, end point and duration from the current position. Each OnUpdate
 * advances elapsed time and returns Running until the duration has passed, then succeeds. The
 * IsoObject comes from the target or an ancestor, with this task's object used when the target is
 * unset.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[RequireComponent(typeof(IsoObject))]
[TaskCategory("Welravia")]
public class MoveToDirection : Action
{
    public SharedGameObject target;
    public SharedVector3 direction;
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
        GetComponentsFromTarget();
    }

    public override void OnStart()
    {
        if (target.Value == null)
        {
            target.Value = gameObject;
        }
        if (_oldTarget != target.Value)
        {
            _oldTarget = target.Value;
            GetComponentsFromTarget();
        }
        _from = _isoObj.Position;
        _to = _from + direction.Value;
        // Duration is distance over speed: direction (2,0,0) at speed 4 gives 0.5 s; a zero
        // direction gives zero duration, and the first update succeeds.
        _duration = Vector3.Distance(_from, _to) / characterSpeed;
        _elapsedTime = 0f;
    }

    void GetComponentsFromTarget()
    {
        if (_oldTarget != null)
        {
            _isoObj = _oldTarget.GetComponentInParent<IsoObject>();
        }
    }
    public override TaskStatus OnUpdate() {
        if (direction.IsNone)
        {
            return TaskStatus.Failure;
        }
        if (_isoObj == null)
        {
            return TaskStatus.Failure;
        }
        // The body always returns, so this runs at most once per update, like an if.
        while (_elapsedTime < _duration)
        {
            _elapsedTime += Time.deltaTime;
            // Adding the difference to the current position sets it to the interpolated point;
            // Lerp clamps the fraction at 1, so the last step lands on _to.
            _isoObj.Position += Vector3.Lerp(_from, _to, _elapsedTime / _duration) - _isoObj.Position;
            return TaskStatus.Running;
        }
        return TaskStatus.Success;
    }
}
