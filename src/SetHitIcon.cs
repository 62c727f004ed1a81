/*
 * Shows or hides the sprite on a direct child named HitIcon, and hides it when the behavior tree
 * completes.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("Welravia")]
[RequireComponent(typeof(PolyNav.PolyNavObstacle))]
public class SetHitIcon : Action {
    public SharedBool enable;
    private SpriteRenderer renderer;
    public override void OnAwake() {
        // Looked up once at Awake; later updates only toggle the cached renderer.
        renderer = transform.Find("HitIcon").GetComponent<SpriteRenderer>();
    }
    public override TaskStatus OnUpdate() {
        if (renderer == null) return TaskStatus.Failure;
        renderer.enabled = enable.Value;
        return TaskStatus.Success;
        
    }
    public override void OnBehaviorComplete() {
        base.OnBehaviorComplete();
        if (renderer != null) renderer.enabled = false;
    }

}
