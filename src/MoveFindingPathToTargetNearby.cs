/*
 * Sends the target's PolyNav agent to a point short of another object, stopping margin units
 * before it along the line from the target. The agent comes from the target or an ancestor and is
 * looked up again when the target changes at Start; the task succeeds as soon as the destination
 * is set.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

// move to target's near point unlike MoveToTarget Task
[RequireComponent(typeof(IsoObject))]
[TaskCategory("Welravia")]
public class MoveFindingPathToTargetNearby : Action
{
    public SharedGameObject target;
    public SharedGameObject targetsDestinationObject;
    public float margin;
    private GameObject _oldTarget;
    private PolyNav.PolyNavAgent _agent;

    public override void OnAwake()
    {
        base.OnAwake();
        // Unlike OnStart, Awake doesn't fall back to this object, so a null target leaves the
        // agent unset until Start fills it in.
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
        // Example: target at (0,0,0), destination object at (4,0,0) and margin 1 give difference
        // (1,0,0) and destination (3,0,0); coinciding positions normalize to zero, so the agent
        // aims at the object itself. World positions are used directly, without iso projection.
        var difference = (targetsDestinationObject.Value.transform.position - target.Value.transform.position).normalized * margin;
        var dest = targetsDestinationObject.Value.transform.position - difference;
        _agent.SetDestination(dest);
        return TaskStatus.Success;
    }

    private void RefreshTargetComponent() {
        if (_oldTarget != null) {
            _agent = _oldTarget.GetComponentInParent<PolyNav.PolyNavAgent>();
        }
    }
}
