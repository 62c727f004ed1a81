/*
 * Behavior tree action that assigns newSprite to the SpriteRenderer on the task object's parent.
 * The renderer is found only once in OnAwake, so a later change of parent is not seen. It fails
 * when no renderer was found.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class SetSpriteParent : Action {

    public Sprite newSprite;
    private SpriteRenderer renderer;

    public override void OnAwake()
    {
        if(transform.parent != null)
        {
            renderer = transform.parent.GetComponent<SpriteRenderer>();
        }
    }

    public override TaskStatus OnUpdate()
    {
        if(renderer == null)
            return TaskStatus.Failure;
        
        renderer.sprite = newSprite;

        return TaskStatus.Success;
    }
}
