/*
 * Picks a random point at a bounded distance from this object's IsoObject position, in the
 * direction of a random point inside a shared rectangle.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Welravia;

[RequireComponent(typeof(IsoObject))]
[TaskCategory("Welravia")]
public class GetAvailablePositionNearby : Action
{
    public enum BasePosition
    {
        useSelf,
        useSpecificPosition,
        usePositionList,
        useBoundary
    }
    
    public SharedVector3 result;
    public SharedRect boundary;
    public SharedFloat maxDistance;
    public SharedFloat minDistance;

    IsoObject _iso;

    public override void OnAwake()
    {
        _iso = GetComponent<IsoObject>();
    }

    public override TaskStatus OnUpdate()
    {
        Vector3 targetPos = Vector3.zero;
        //pos randomize
        targetPos.x = Random.Range(boundary.Value.xMin, boundary.Value.xMax);
        targetPos.y = Random.Range(boundary.Value.yMin, boundary.Value.yMax);

        // Only the direction toward the sampled point matters; normalizing below discards its
        // distance.
        targetPos -= _iso.Position;

        // Distance is drawn uniformly between min and max: min 2 and max 10 give a ratio of 0.2
        // and a factor from 0.2 to 1, so 2 to 10 units.
        float _curDist = minDistance.Value / maxDistance.Value;
        result.Value = _iso.Position + targetPos.normalized * (maxDistance.Value * (Random.value * (1.0f - _curDist) + _curDist));
        
        return TaskStatus.Success;
    }
}
