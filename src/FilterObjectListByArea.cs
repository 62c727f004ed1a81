/*
 * Shrinks a shared GameObject list in place, keeping only objects with an IsoObject whose position
 * lies inside a shared rectangle, and logs the count before and after.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia")]
public class FilterObjectListByArea : Action
{

    public SharedGameObjectList objectList;
    public SharedRect filterArea;

    public override TaskStatus OnUpdate()
    {
        if (objectList.Value == null)
            return TaskStatus.Failure;

        Debug.Log(objectList.Value.Count);

        for (int i = 0; i < objectList.Value.Count; i++)
        {
            IsoObject isoObj = objectList.Value[i].GetComponent<IsoObject>();

            if (isoObj == null)
            {
                // Stepping i back after RemoveAt revisits the index that now holds the next
                // element: removing B from [A, B, C] at i = 1 leaves C at 1, which is checked
                // next.
                objectList.Value.RemoveAt(i);
                i--;
                continue;
            }

            if (!filterArea.Value.Contains(isoObj.Position))
            {
                objectList.Value.RemoveAt(i);
                i--;
                continue;
            }
        }

        Debug.Log(objectList.Value.Count);
        return TaskStatus.Success;
    }
}
