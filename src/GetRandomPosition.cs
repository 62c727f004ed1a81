/*
 * Produces a random target position from one of several bases: this object's IsoObject position, a
 * fixed shared position, a random list entry that differs from the current position, a random
 * point on the edge of a rectangle, or a random point inside it. The chosen point then gets
 * uniform jitter of up to variance on x and y. Boundary modes leave z at 0, while the self,
 * specific and list modes keep the base's z.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


[TaskDescription("Use Boundary - X : xMin, Y : yMin, X + W : xMax, Y + H : yMax")]
[RequireComponent(typeof(IsoObject))]
[TaskCategory("Welravia")]
public class GetRandomPosition : Action
{
    public enum BasePosition
    {
        useSelf,
        useSpecificPosition,
        usePositionList,
        useBoundaryLine,
        useBoundary
    }
    
    public SharedVector3 result;
    public float variance;
    public BasePosition basePosition;
    public SharedVector3 specificPosition;
    public SharedVector3List positionList;
    public SharedRect boundary;

    IsoObject _iso;

    public override void OnAwake()
    {
        _iso = GetComponent<IsoObject>();
    }

    public override TaskStatus OnUpdate()
    {
        if (_iso == null)
            return TaskStatus.Failure;
        
        Vector3 targetPos = Vector3.zero;
        switch (basePosition)
        {
            case BasePosition.useSelf:
                targetPos = _iso.Position;
                break;
            case BasePosition.useSpecificPosition:
                targetPos = specificPosition.Value;
                break;
            case BasePosition.usePositionList:
                // An empty list fails, and so does a list whose entries all equal the current
                // position. That second check also guarantees the retry loop below ends.
                if (positionList.Value.Count == 0)
                    return TaskStatus.Failure;
                if (positionList.Value.TrueForAll(p => Vector3.Distance(p, _iso.Position) < float.Epsilon))
                    return TaskStatus.Failure;

                do
                {
                    // The int overload of Random.Range excludes its upper bound, so indices run
                    // from 0 to Count - 1; rounding an int changes nothing.
                    int randomInt = Mathf.RoundToInt(Random.Range(0, positionList.Value.Count));
                    targetPos = positionList.Value[randomInt];
                } while (Vector3.Distance(targetPos, _iso.Position) < float.Epsilon);

                Debug.Log(targetPos);
                break;
            case BasePosition.useBoundaryLine:
                float rand = Random.value;
                // Half the time a vertical edge (xMin or xMax) gets a random y; otherwise a
                // horizontal edge (yMin or yMax) gets a random x. Each of the four edges has equal
                // odds regardless of its length.
                if(rand > 0.5f)         //x randomize
                {
                    rand = Random.value;
                    if(rand > 0.5f)
                        targetPos.x = boundary.Value.xMin;
                    else
                        targetPos.x = boundary.Value.xMax;

                    targetPos.y = Random.Range(boundary.Value.yMin, boundary.Value.yMax);
                }
                else                    //y randomize
                {
                    rand = Random.value;
                    if (rand > 0.5f)
                        targetPos.y = boundary.Value.yMin;
                    else
                        targetPos.y = boundary.Value.yMax;

                    targetPos.x = Random.Range(boundary.Value.xMin, boundary.Value.xMax);
                }

                break;
            case BasePosition.useBoundary:
                targetPos.x = Random.Range(boundary.Value.xMin, boundary.Value.xMax);
                targetPos.y = Random.Range(boundary.Value.yMin, boundary.Value.yMax);

                break;
        }

        // Jitter example: variance 0.5 moves x and y each by a value from -0.5 to 0.5; a variance
        // of 0 leaves the point unchanged.
        targetPos.x += Random.Range(-variance, variance);
        targetPos.y += Random.Range(-variance, variance);
        
        result.Value = targetPos;
        return TaskStatus.Success;
    }
}
