/*
 * Moves the target's PolyNav agent to a point at a temporary maximum speed and keeps running until
 * the agent reports arrival or an invalid destination. OnStart swaps in the speed, subscribes to
 * the agent's reached and invalid events and sets the destination. The callbacks flip flags that
 * OnUpdate polls, and OnEnd unsubscribes and puts the old speed back if arrival never came. The
 * agent and IsoObject are cached from the target or its ancestors and refreshed only when the
 * target changes.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
[TaskDescription("Using iso position.")]
[RequireComponent(typeof(IsoObject))]
public class MoveFindingPathWithSpeed : Action
{
    public SharedGameObject target;
    public SharedVector3 destination;
    public SharedFloat speed;
    public moveBy moveMethod;
    private GameObject _oldTarget;
    private IsoObject _targetIso;
    private PolyNav.PolyNavAgent _agent;
    private float _oldSpeed;
    private bool _moveComplete;
    private bool _moveInvalid;

    public override void OnAwake()
    {
        base.OnAwake();
        _oldTarget = target.Value;
        RefreshTargetComponent();
    }

    public override void OnStart()
    {
        if (target.Value == null) target.Value = gameObject;
        if (_oldTarget != target.Value)
        {
            _oldTarget = target.Value;
            RefreshTargetComponent();
        }
        // Without an agent nothing is subscribed or changed; OnUpdate then fails and OnEnd returns
        // early.
        if (_agent == null) {
            return;
        }
        // save old speed and set new speed
        _oldSpeed = _agent.maxSpeed;
        _agent.maxSpeed = speed.Value;
        _agent.OnDestinationReached += DestinationCallback;
        _agent.OnDestinationInvalid += InvalidCallback;
        
        var dest = destination.Value;
        // UseDirection adds destination to the target's iso position, so (0,2,0) from (1,1,0) aims
        // at (1,3,0) before projection.
        if (moveMethod == moveBy.UseDirection) {
            dest += _targetIso.Position;
        }
        dest = IsoObject.isoProjection(dest);
        // Cleared on every start so flags left from an earlier run can't end this one at once.
        _moveComplete = false;
        _moveInvalid = false;
        _agent.SetDestination(dest);
    }

    public override TaskStatus OnUpdate()
    {
        if (_agent == null) return TaskStatus.Failure;
        // Invalid is checked first because InvalidCallback also sets _moveComplete through
        // DestinationCallback.
        if (_moveInvalid) return TaskStatus.Failure;
        if (_moveComplete) return TaskStatus.Success;
        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        if (_agent == null) return;
        // restore speed if move did not complete
        if (!_moveComplete) _agent.maxSpeed = _oldSpeed;
        // remove callback
        _agent.OnDestinationReached -= DestinationCallback;
        // if other move function is called before move complete,
        // OnDestinationReached callback can reset speed wrong.
        _agent.OnDestinationInvalid -= InvalidCallback; 
    }

    public void DestinationCallback() {
        // Restoring here means a completed move already has the original speed back, so OnEnd
        // skips its own restore.
        _agent.maxSpeed = _oldSpeed;
        _moveComplete = true;
    }

    private void InvalidCallback() {
        DestinationCallback();
        _moveInvalid = true;
    }

    private void RefreshTargetComponent() {
        if (_oldTarget != null) {
            _agent = _oldTarget.GetComponentInParent<PolyNav.PolyNavAgent>();
            _targetIso = _oldTarget.GetComponentInParent<IsoObject>();
        }
    }

    public enum moveBy {
        UsePosition,
        UseDirection
    }
}
