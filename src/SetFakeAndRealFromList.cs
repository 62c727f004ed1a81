/*
 * Gives each object in a list a BoxCollider2D and a new BehaviorTree, with one randomly chosen
 * object getting trueBehavior and the rest fakeBehavior.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("Welravia")]
public class SetFakeAndRealFromList : Action {
    public SharedGameObjectList inputList;
    public ExternalBehavior fakeBehavior;
    public ExternalBehavior trueBehavior;
    public override TaskStatus OnUpdate() {
        if (inputList.IsNone || inputList.Value == null) return TaskStatus.Failure;
        // The int overload of Random.Range excludes its maximum, so the index is 0 to Count-1, and
        // rounding leaves it unchanged.
        var randomIdx = Mathf.RoundToInt(Random.Range(0, inputList.Value.Count));
        for (int i = 0;  i< inputList.Value.Count; i++) {
            // Components are added on every run, so running twice leaves two trees per object.
            inputList.Value[i].AddComponent<BoxCollider2D>();
            var t = inputList.Value[i].AddComponent<BehaviorTree>();
            if (i == randomIdx) {
                t.BehaviorName = trueBehavior.name;
                t.ExternalBehavior = trueBehavior;
            }
            else {
                t.BehaviorName = fakeBehavior.name;
                t.ExternalBehavior = fakeBehavior;
            }
        }

        return TaskStatus.Success;
    }
}
