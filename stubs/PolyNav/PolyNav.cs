// Stand-in for PolyNav 2D path agents and obstacles: straight-line moves on the frame loop, goals inside obstacles refused; not the vendor's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PolyNav
{
    public class PolyNavAgent : MonoBehaviour
    {
        public float maxSpeed = 3.5f;
        public float stoppingDistance = 0.1f;
        public event Action OnDestinationReached;
        public event Action OnDestinationInvalid;
        public Vector2 primeGoal { get; private set; }
        public bool hasPath { get; private set; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        Action<bool> reachedCallback;

        public bool SetDestination(Vector2 goal, Action<bool> callback = null)
        {
            foreach (var o in PolyNavObstacle.all)
                if (o.isActiveAndEnabled && !o.transform.IsChildOf(transform) && !transform.IsChildOf(o.transform) && o.Contains(goal))
                {
                    Stop();
                    OnDestinationInvalid?.Invoke();
                    callback?.Invoke(false);
                    return false;
                }
            primeGoal = goal;
            hasPath = true;
            reachedCallback = callback;
            if (Vector2.Distance(position, goal) <= stoppingDistance) Arrive();
            return true;
        }

        public void Stop() { hasPath = false; reachedCallback = null; }

        void Update()
        {
            if (!hasPath) return;
            position = Vector2.MoveTowards(position, primeGoal, maxSpeed * Time.deltaTime);
            if (Vector2.Distance(position, primeGoal) <= stoppingDistance) Arrive();
        }

        void Arrive()
        {
            var cb = reachedCallback;
            Stop();
            OnDestinationReached?.Invoke();
            cb?.Invoke(true);
        }
    }

    public class PolyNavObstacle : MonoBehaviour
    {
        internal static readonly List<PolyNavObstacle> all = new List<PolyNavObstacle>();
        public bool invertPolygon;

        public bool Contains(Vector2 point)
        {
            foreach (var c in GetComponents<Collider2D>()) if (c.OverlapPoint(point)) return !invertPolygon;
            return invertPolygon;
        }

        void OnEnable() { if (!all.Contains(this)) all.Add(this); }
        void OnDisable() => all.Remove(this);
        void OnDestroy() => all.Remove(this);
    }
}
