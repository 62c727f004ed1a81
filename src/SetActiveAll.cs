/*
 * Sets every object in a list to the same active state.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("Welravia")]
public class SetActiveAll : Action {
    public SharedGameObjectList targetList;
    public SharedBool active;
    public override TaskStatus OnUpdate() {
        // Only a null list fails; an empty list succeeds with nothing changed.
        if (targetList.Value == null) return TaskStatus.Failure;
        for (int i = 0; i < targetList.Value.Count; i++) {
            targetList.Value[i].SetActive(active.Value);
        }
        return TaskStatus.Success;
    }
}
