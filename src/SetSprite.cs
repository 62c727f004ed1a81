/*
 * Behavior tree action that swaps the sprite on the task's own SpriteRenderer, which is cached in
 * OnAwake. It fails when there is no renderer, and a null newSprite leaves the renderer blank.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class SetSprite : Action {

    public Sprite newSprite;
    private SpriteRenderer renderer;

    public override void OnAwake()
    {
        renderer = GetComponent<SpriteRenderer>();
    }

    public override TaskStatus OnUpdate()
    {
        if(renderer == null)
            return TaskStatus.Failure;
        
        renderer.sprite = newSprite;

        return TaskStatus.Success;
    }
}
