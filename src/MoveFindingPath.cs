/*
 * Sends a PolyNav agent toward a point. The agent and IsoObject are looked up from the target
 * object or its ancestors at Awake, and again at Start whenever the target has changed; an unset
 * target means this task's own object. Each update projects the destination through
 * IsoObject.isoProjection, hands it to the agent and succeeds at once without waiting for arrival.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[RequireComponent(typeof(IsoObject))]
[TaskCategory("Welravia")]
[TaskDescription("Use this, compatiable with poly nav agent.")]
public class MoveFindingPath : Action
{
    public SharedGameObject target;
    public SharedVector3 destination;
    public moveBy moveMethod;
    private GameObject _oldTarget;
    private PolyNav.PolyNavAgent _agent;
    private IsoObject _targetIso;

    public override void OnAwake()
    {
        base.OnAwake();
        if (target.Value == null)
        {
            target.Value = gameObject;
        }
        // Remembering the target lets OnStart skip the component lookup unless the shared variable
        // now points elsewhere.
        _oldTarget = target.Value;
        RefreshTargetComponent();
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
            RefreshTargetComponent();
        }
    }

    public override TaskStatus OnUpdate() {
        if (_agent == null) return TaskStatus.Failure;
        var dest = destination.Value;
        // UseDirection treats destination as an offset from the target's iso position: offset
        // (1,0,0) from (2,3,0) gives (3,3,0) before projection.
        if (moveMethod == moveBy.UseDirection) {
            dest += _targetIso.Position;
        }
        dest = IsoObject.isoProjection(dest);
        _agent.SetDestination(dest);
        return TaskStatus.Success;
    }

    private void RefreshTargetComponent() {
        // A null target keeps whatever agent and IsoObject were cached before.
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
