/*
 * Behavior tree action that hides the task object's direct child named HitIcon, found once in
 * OnAwake; it fails when no such child exists.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class DisableHitIcon : Action {

    private GameObject hitIcon;

    public override void OnAwake()
    {
        Transform trHit = transform.Find("HitIcon");
        if(trHit != null)
        {
            hitIcon = trHit.gameObject;
        }
    }

    public override TaskStatus OnUpdate()
    {
        if(hitIcon == null)
            return TaskStatus.Failure;

        hitIcon.SetActive(false);
        return TaskStatus.Success;
    }
}
