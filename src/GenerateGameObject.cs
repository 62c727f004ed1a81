/*
 * Clones an object from a shared variable under this task's transform, places it through its
 * IsoObject, and publishes the clone in another shared variable.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class GenerateGameObject : Action
{
    public SharedGameObject targetObject;
    public SharedVector3 positionToGenerate;
    public SharedGameObject generatedObject;

    public override TaskStatus OnUpdate()
    {
        if (targetObject.Value == null)
            return TaskStatus.Failure;

        generatedObject.Value = GameObject.Instantiate(targetObject.Value);
        // Passing false keeps the clone's local transform values relative to the new parent
        // instead of preserving its world position.
        generatedObject.Value.transform.SetParent(transform, false);

        IsoObject isoObj = generatedObject.Value.GetComponent<IsoObject>();

        if (isoObj == null)
        {
            // A clone without an IsoObject is destroyed and the output cleared, so the output
            // never holds an unplaced clone.
            GameObject.Destroy(generatedObject.Value);
            generatedObject.Value = null;
            return TaskStatus.Failure;
        }

        isoObj.Position = positionToGenerate.Value;
        
        return TaskStatus.Success;
    }


}
