/*
 * Computes a flee vector for this object as the sum of a push away from its nearest tagged
 * obstacle and a push away from the player. Each push applies only inside its detection range. The
 * player's IsoObject and the obstacle list are gathered in OnAwake, and again in OnStart only when
 * the shared player reference changes. Between those refreshes, OnUpdate works from the cached set
 * and writes the vector to a shared variable.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System.Collections.Generic;

[RequireComponent(typeof(IsoObject))]
[TaskCategory("Welravia")]
public class GetPositionAwayFromPlayerAndObstacles : Action
{
    public SharedVector3 resultDirection;
    
    public SharedString obstacleTagName;
    public SharedFloat obstacleDetectRange;
    public SharedFloat distanceToMoveFromObstacle;

    public SharedGameObject player;
    public SharedFloat playerDetectRange;
    public SharedFloat distanceToMoveFromPlayer;

    /// <summary>
    /// The player reference used for the last lookup; comparing against it decides whether the
    /// cached components are stale.
    /// </summary>
    private GameObject _oldTarget;

    IsoObject _iso;
    IsoObject _playerIso;
    List<IsoObject> _obstacleIsoList;

    public override void OnAwake()
    {
        base.OnAwake();

        _oldTarget = player.Value;
        GetComponentsFromTarget();
        _iso = GetComponent<IsoObject>();
        // Falls back to an IsoObject on an ancestor when this object has none.
        if (_iso == null)
            _iso = transform.GetComponentInParent<IsoObject>();
    }

    public override void OnStart()
    {
        if (_oldTarget != player.Value)
        {
            _oldTarget = player.Value;
            GetComponentsFromTarget();
        }
    }

    void GetComponentsFromTarget()
    {
        if (_oldTarget != null)
        {
            _playerIso = _oldTarget.GetComponent<IsoObject>();

            if (_playerIso == null)
                _playerIso = _oldTarget.GetComponentInChildren<IsoObject>();

            // Rebuilt from scratch on each lookup; only tagged objects with an IsoObject on
            // themselves are kept.
            _obstacleIsoList = new List<IsoObject>();

            GameObject[] objs = GameObject.FindGameObjectsWithTag(obstacleTagName.Value);

            for (int i = 0; i < objs.Length; i++)
            {
                if (!objs[i].activeSelf)
                    continue;
                
                IsoObject obj = objs[i].GetComponent<IsoObject>();
                if (obj != null)
                    _obstacleIsoList.Add(obj);
            }
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (_iso == null)
        {
            return TaskStatus.Failure;
        }

        if(_playerIso == null)
        {
            return TaskStatus.Failure;
        }

        if(_obstacleIsoList.Count == 0)
        {
            return TaskStatus.Failure;
        }

        //find nearest obstacle
        IsoObject nearestObstacle = null;
        // Starting from float.MaxValue lets the first obstacle always become the nearest.
        float nearestDistance = float.MaxValue;

        for (int i = 0; i < _obstacleIsoList.Count;i++ )
        {
            float dist = Vector3.Distance(_iso.Position, _obstacleIsoList[i].Position);
            if(dist < nearestDistance)
            {
                nearestDistance = dist;
                nearestObstacle = _obstacleIsoList[i];
            }
        }


        Vector3 avoidDirection = Vector3.zero;
        // Example: self at (0,0) and nearest obstacle at (3,4) are 5 apart. With range 6 and move
        // distance 2, the push is (-0.6,-0.8) times 2, which is (-1.2,-1.6).
        if (nearestDistance < obstacleDetectRange.Value)
        {
            avoidDirection = _iso.Position - nearestObstacle.Position;
            avoidDirection = avoidDirection.normalized * distanceToMoveFromObstacle.Value;
            // z is zeroed after scaling, so the planar push can be shorter than the configured
            // distance when the positions differ in z.
            avoidDirection.z = 0.0f;
        }

        Vector3 avoidPlayerDirection = Vector3.zero;
        float playerDist = Vector3.Distance(_iso.Position, _playerIso.Position);
        if (playerDist < playerDetectRange.Value)
        {
            avoidPlayerDirection = (_iso.Position - _playerIso.Position).normalized * distanceToMoveFromPlayer.Value;
            avoidPlayerDirection.z = 0.0f;
        }

        // When both pushes apply they simply add, so opposite pushes can cancel; outside both
        // ranges the result is zero.
        resultDirection.Value = avoidDirection + avoidPlayerDirection;

        return TaskStatus.Success;
    }
}
