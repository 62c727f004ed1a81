/*
 * Walks the object's IsoObject through a list of positions at a fixed 3 units per second,
 * optionally back again, for a set number of passes or forever. OnUpdate starts this as a
 * coroutine and succeeds at once, so movement carries on after the task has finished. Running it
 * again stops the previous loop and its current move before starting over. The pass counter is
 * reset each time the task starts.
 */
using System.Collections;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System.Collections.Generic;

[RequireComponent(typeof(IsoObject))]
[TaskCategory("Welravia")]
public class MoveSequence : Action {
    public SharedVector3List movePositions;
    public SharedInt repeat;
    public SharedBool isInfinite;
    public SharedBool backtrack;
    private IsoObject isoObj;
    private int internalCount;
    private Coroutine _loop;
    private Coroutine _move;

    public override void OnAwake() {
        isoObj = gameObject.GetComponentInParent<IsoObject>();
        internalCount = 0;
    }
    public override TaskStatus OnUpdate() {
        if (_loop != null) Owner.StopCoroutine(_loop);
        if (_move != null) Owner.StopCoroutine(_move);
        _loop = StartCoroutine(LoopSequence());
        return TaskStatus.Success;
    }

    public override void OnStart()
    {
        base.OnStart();
        internalCount = 0;
    }

    private IEnumerator LoopSequence() {
        while (isInfinite.Value || internalCount < repeat.Value) {
            for (int i = 0; i < movePositions.Value.Count; ++i) {
                // Each move is yielded so the next position starts only after the previous one is
                // reached.
                yield return _move = StartCoroutine(MoveTo(isoObj, movePositions.Value[i], 3.0f));
            }
            if (backtrack.Value) {
                // The reverse walk begins at the last position, which was just reached, so its
                // first move has zero distance and ends at once.
                for (int i = movePositions.Value.Count - 1; i >= 0; --i) {
                    yield return _move = StartCoroutine(MoveTo(isoObj, movePositions.Value[i], 3.0f));
                }
            }
            internalCount++;
        }
    }
    public IEnumerator MoveTo(IsoObject obj, Vector3 to, float speed) {
        var from = obj.Position;
        var distance = Vector3.Distance(from, to);
        var time = distance / speed;
        while (distance > float.Epsilon) {
            // Each frame moves the fraction deltaTime/time of the whole from-to vector, which is
            // speed*deltaTime units: distance 6 at speed 3 gives time 2, and a 0.1 s frame moves
            // 0.3 units.
            var presentStep = Time.deltaTime / time;
            var distanceToGo = (Vector3.Lerp(from, to, presentStep) - from);
            // Snapping to the end when a step would reach or pass it keeps the object from
            // overshooting; a zero distance skips the loop entirely.
            if (distanceToGo.magnitude >= distance) {
                obj.Position = to;
                yield break;
            }
            obj.Position += distanceToGo;
            distance -= distanceToGo.magnitude;
            
            yield return null;
        }
    }
}
