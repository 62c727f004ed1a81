/*
 * Behavior tree action that shows or hides the task's own object by toggling its SpriteRenderer
 * and BoxCollider2D together, so the icon and its collider stay in step.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class SetIconStatus : Action {

    public SharedBool active;

    private SpriteRenderer _sprite;
    private BoxCollider2D _collider;

    public override void OnAwake()
    {
        _sprite = GetComponent<SpriteRenderer>();
        _collider = GetComponent<BoxCollider2D>();
    }

    public override TaskStatus OnUpdate()
    {
        // If either component is missing, neither is changed and the task fails.
        if(_sprite != null && _collider != null)
        {
            _sprite.enabled = active.Value;
            _collider.enabled = active.Value;
            return TaskStatus.Success;
        }
        else
            return TaskStatus.Failure;
    }
}
