/*
 * Spawns a copy of the prefab at this object's isometric position and parents it to this object's
 * parent; a missing prefab fails.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

// 장애물을 만들어 줍니다.
[RequireComponent(typeof(IsoObject))]
[TaskCategory("Welravia")]
public class CreateObstacle : BehaviorDesigner.Runtime.Tasks.Action
{
	public GameObject prefab;

	private GameObject _obstacle;

	public override TaskStatus OnUpdate()
	{
		if (prefab == null)
		{
			return TaskStatus.Failure;
		}

		_obstacle = GameObject.Instantiate<GameObject>(prefab);
		if (_obstacle == null)
		{
			return TaskStatus.Failure;
		}
	
		// The prefab must carry an IsoObject for this assignment to work.
		_obstacle.GetComponent<IsoObject>().Position = GetComponent<IsoObject>().Position;

		// 스킬 거리에 배치되는게 부모이니 그 부모랑 형제로 해줌.
		_obstacle.transform.SetParent(transform.parent);
		
		return TaskStatus.Success;
	}
}
