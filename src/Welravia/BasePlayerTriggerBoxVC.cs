/*
 * Tracks which GameObjects are inside the player's trigger zone and keeps the one nearest to this
 * transform. Targets enter and leave the list only through AddTargetInTriggerBoxListCommand and
 * RemoveTargetInTriggerBoxListCommand published on the parent BasePlayerView, and the start of a
 * LevelEndReadyEvent empties it. Awake must run before Initialize, because the subscriptions read
 * View, and Initialize wires them once. Each time the nearest target changes to a non-null object,
 * a ClosestTargetInTriggerBoxChangedEvent carrying it is published on the same view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
    public class BasePlayerTriggerBoxVC : BasePlayerTriggerBoxVCBase
	{
        public TriggerBoxOffsetInfo[] triggerBoxOffsetInfos;
        [HideInInspector]
        public BoxCollider2D boxCollider2D;
        
        private GameObject _closestTargetInTriggerBox;
        /// <summary>
        /// Candidate targets. The add handler keeps out duplicates, and
        /// FindClosestTargetInTriggerBox sorts the list in place by distance, so after each check
        /// index 0 is the nearest.
        /// </summary>
        private List<GameObject> _targetInTriggerBoxList = new List<GameObject>();
        private bool _targetAdded;
        /// <summary>
        /// Makes repeated Initialize calls harmless and keeps Update idle until the subscriptions
        /// exist.
        /// </summary>
        private bool _isInitialized;

        public override void Awake()
        {
            base.Awake();
            boxCollider2D = transform.GetOrAddComponent<BoxCollider2D>();
            // Every subscription casts View to BasePlayerView, so this parent lookup must succeed
            // before Initialize is called.
            View = transform.GetComponentInParent<BasePlayerView>();
        }

        public void Initialize()
        {
            if (_isInitialized == false)
            {
                SubscribeEvent();
                _isInitialized = true;
            }
        }
        
        private void Update()
        {
            UpdateClosestTargetInTriggerBox();
        }

        private void UpdateClosestTargetInTriggerBox()
        {
            if (_isInitialized == false)
                return;

            // The per-frame recheck stops outside Normal and Minigame status, but the add and
            // remove handlers still recompute directly whatever the status.
            if ((MMTools.GameManager.GameStatus != GameStatus.Normal) &&
                (MMTools.GameManager.GameStatus != GameStatus.Minigame))
                return;

            CheckAndChangeClosetTargetTriggerBox();
        }

        private void CheckAndChangeClosetTargetTriggerBox()
        {
            var newTarget = FindClosestTargetInTriggerBox();

            // An event is published only when the nearest target becomes a different non-null
            // object. A drop to null just clears the field, so listeners get no notice when the
            // zone empties.
            if (_closestTargetInTriggerBox != newTarget)
            {
                Debug.LogFormat("Change closest target. curTarget : {0}, nextTarget : {1}",
                    _closestTargetInTriggerBox == null ? "null" : _closestTargetInTriggerBox.name,
                    newTarget == null ? "null" : newTarget.name);

                _closestTargetInTriggerBox = newTarget;
                if (_closestTargetInTriggerBox != null)
                {
                    (View as BasePlayerView).Publish(new ClosestTargetInTriggerBoxChangedEvent()
                    {
                        target = _closestTargetInTriggerBox
                    });
                }
            }
        }

        private GameObject FindClosestTargetInTriggerBox()
        {
            if (_targetInTriggerBoxList == null)
                return null;

            if (_targetInTriggerBoxList.Count > 1)
            {
                // Distance is measured in 2D, so z is ignored. For targets 1.2 and 0.5 units away,
                // the 0.5 one moves to index 0.
                _targetInTriggerBoxList.Sort((x, y) =>
                {
                    float xDistance = Vector2.Distance(transform.position, x.transform.position);
                    float yDistance = Vector2.Distance(transform.position, y.transform.position);

                    return xDistance.CompareTo(yDistance);
                });
            }

            return _targetInTriggerBoxList.Count < 1 ? null : _targetInTriggerBoxList[0].gameObject;
        }

        private void SubscribeEvent()
        {
            Debug.Log("[BasePlayerTriggerBoxVC - SubscribeEvent]");

            (View as BasePlayerView).OnEvent<LevelEndReadyEvent>()
                .Where(a =>
                    (View as BasePlayerView).isObjectInUse &&
                    a.State == LevelEndReadyEventState.Start)
                .Subscribe(_ =>
                {
                    // Only the player in use reacts. Both the nearest target and the list are
                    // cleared, so nothing from the old level carries over, and no change event is
                    // sent.
                    _closestTargetInTriggerBox = null;
                    _targetInTriggerBoxList.Clear();
                })
                .DisposeWith(View as BasePlayerView);

            (View as BasePlayerView).OnEvent<AddTargetInTriggerBoxListCommand>()
                .Subscribe(a =>
                {
                    Debug.Log("[AddTargetInTriggerBoxListCommand]" + a.target.name);
                    // Duplicate adds are ignored. A new target forces an immediate recompute
                    // instead of waiting for the next frame.
                    if (_targetInTriggerBoxList.Contains(a.target) == false)
                    {
                        _targetInTriggerBoxList.Add(a.target);
                        CheckAndChangeClosetTargetTriggerBox();
                    }

                    Debug.Log("list Count : " + _targetInTriggerBoxList.Count);
                }).DisposeWith(View as BasePlayerView);

            (View as BasePlayerView).OnEvent<RemoveTargetInTriggerBoxListCommand>()
                .Subscribe(a =>
                {
                    Debug.Log("[RemoveTargetInTriggerBoxListCommand]" + a.target.name);
                    if (_targetInTriggerBoxList.Contains(a.target) == true)
                    {
                        _targetInTriggerBoxList.Remove(a.target);

                        // The match is by name, not by reference, so removing any target whose
                        // name equals the current nearest one's name resets it.
                        bool isClosestTarget = _closestTargetInTriggerBox != null && _closestTargetInTriggerBox.name.Equals(a.target.name);
                        if (isClosestTarget == true)
                        {
                            Debug.LogFormat(transform.parent, "closestTargetInTriggerBox : {0}, target : {1}", _closestTargetInTriggerBox.name, a.target.name);
                            // Clearing first makes the recompute compare against null, so any
                            // remaining target is published as the new nearest.
                            _closestTargetInTriggerBox = null;

                            CheckAndChangeClosetTargetTriggerBox();
                        }
                    }
                }).DisposeWith(View as BasePlayerView);
        }

    }

}
