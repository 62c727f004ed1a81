/*
 * Behavior tree action that stops a target object's movement, preferring
 * BaseCharacterView.StopMove and falling back to PolyNavAgent.Stop. OnAwake caches both components
 * for the initial target. OnStart writes the task's own object into target when it is empty, and
 * refreshes the components only when the target changed.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PolyNav;

[RequireComponent( typeof( IsoObject ) )]
[TaskCategory("Welravia")]
public class StopFindingPath : Action 
{
    public SharedGameObject target;

    private GameObject _oldTarget;
    private PolyNavAgent _agent;
    private Welravia.BaseCharacterView _charView;

    public override void OnAwake()
    {
        base.OnAwake();
        _oldTarget = target.Value;
        RefreshComponent();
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
            RefreshComponent();
        }
    }

    public override TaskStatus OnUpdate()
    {
        // Success is returned even when neither component is found, so this task never fails.
        if(_charView != null)
            _charView.StopMove();
        else if(_agent != null)
            _agent.Stop();

        return TaskStatus.Success;
    }

    /// <summary>
    /// A null target keeps both previously cached components.
    /// </summary>
    private void RefreshComponent()
    {
        if (_oldTarget != null)
        {
            _charView = _oldTarget.GetComponent<Welravia.BaseCharacterView>();
            _agent = _oldTarget.GetComponent<PolyNavAgent>();
        }
    }
}
