/*
 * Behavior tree action that tints the task's own SpriteRenderer with a shared color, found once in
 * OnAwake. It fails when the object has no SpriteRenderer.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class SetSpriteColor : Action {

    public SharedColor color;
    private SpriteRenderer _sprite;

    public override void OnAwake()
    {
        _sprite = GetComponent<SpriteRenderer>();
    }

    public override TaskStatus OnUpdate()
    {
        if(_sprite == null)
            return TaskStatus.Failure;
        
        _sprite.color = color.Value;

        return TaskStatus.Success;
    }
}
