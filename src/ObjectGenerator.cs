/*
 * Spawns a fixed number of copies of a shared object under this task's transform, at random
 * positions inside a shared rectangle, and records them in a shared list. OnStart empties that
 * list, so after each run it holds only the copies that run made.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class ObjectGenerator : Action
{
    public SharedGameObject targetObject;
    public SharedRect targetZone;
    public int amount;
    public SharedGameObjectList generatedObjectList;

    public override void OnStart()
    {
        generatedObjectList.Value.Clear();
    }

    public override TaskStatus OnUpdate()
    {
        if (targetObject.Value == null)
            return TaskStatus.Failure;

        for (int i = 0; i < amount; i++)
        {
            GameObject generatedObject = GameObject.Instantiate(targetObject.Value);
            generatedObject.transform.SetParent(transform, false);

            IsoObject isoObj = generatedObject.GetComponent<IsoObject>();

            if (isoObj == null)
            {
                // Unlike GenerateGameObject, a missing IsoObject is added rather than treated as a
                // failure, so every copy can be placed.
                isoObj = generatedObject.AddComponent<IsoObject>();
            }

            Vector3 position = Vector3.zero;
            // x and y are uniform over the zone and z stays 0; an amount of 0 or less spawns
            // nothing yet still succeeds.
            position.x = Random.Range(targetZone.Value.xMin, targetZone.Value.xMax);
            position.y = Random.Range(targetZone.Value.yMin, targetZone.Value.yMax);
            
            isoObj.Position = position;

            generatedObjectList.Value.Add(generatedObject);
        }

        return TaskStatus.Success;
    }
}
