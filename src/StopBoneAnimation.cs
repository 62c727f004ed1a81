/*
 * Stops the animation on the CharacterAutoAction of the target or one of its children by starting
 * its StopAnimation coroutine. The component is resolved at Awake and again when the target
 * changes at Start.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class StopBoneAnimation : Action {
    public SharedGameObject target;
    private GameObject _oldTarget;
    private CharacterAutoAction _anim;

    public override void OnAwake() {
        _oldTarget = target.Value;
        GetComponentsFromTarget();
    }

    public override void OnStart() {
        if (_oldTarget != target.Value) {
            _oldTarget = target.Value;
            GetComponentsFromTarget();
        }
    }

    public override TaskStatus OnUpdate() {
        // Unlike PlayBoneAnimation, a missing component isn't looked up again here, so the task
        // fails until the target changes.
        if (_anim == null)
            return TaskStatus.Failure;
        // The stop runs as a coroutine, and the task succeeds without waiting for it to finish.
        StartCoroutine(_anim.StopAnimation());
        return TaskStatus.Success;
    }

    private void GetComponentsFromTarget() {
        _anim = null;
        if (_oldTarget != null) {
            _anim = _oldTarget.GetComponent<CharacterAutoAction>();
            if (_anim == null)
                _anim = _oldTarget.GetComponentInChildren<CharacterAutoAction>();
        }
    }
}
