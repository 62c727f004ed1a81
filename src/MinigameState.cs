/*
 * Behavior Designer condition that stays Running until a minigame success or game-over event
 * arrives through the uFrame kernel, then succeeds or fails. Subscriptions are made once on awake
 * and disposed when the behavior completes, while OnStart resets the state and start time on each
 * run. On success it publishes an analytics event with the failure count, elapsed seconds and
 * current quest name.
 */
using System;
using UnityEngine;
using UniRx;
using uFrame.Kernel;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Welravia;

	[TaskCategory("Welravia/Minigame")]
	public class MinigameState : Conditional
	{
		public SharedBool minigameResult;

		private MinigameCondition minigameCondition;
		private IDisposable successEventHook;
		private IDisposable failureEventHook;

		DateTime _minigameStartDateTime;
		/// <summary>
		/// Counts game-over events since awake; OnStart does not reset it, so it includes failures
		/// from earlier runs of the task.
		/// </summary>
		int _failCount;
		/// <summary>
		/// One event object is reused, so GameName keeps its previous value when there is no
		/// current quest.
		/// </summary>
		AnalyticsMinigameClearEvent _analyticsMinigameClearEvent;

		public override void OnAwake()
		{
			successEventHook = uFrameKernel.Instance.OnEvent<MinigameSuccessEvent>().Subscribe(Success);
			failureEventHook = uFrameKernel.Instance.OnEvent<MinigameOverEvent>().Subscribe(Failure);

			_analyticsMinigameClearEvent = new AnalyticsMinigameClearEvent();
			_failCount = 0;
		}

		public override void OnStart()
		{
			minigameCondition = MinigameCondition.Running;
			_minigameStartDateTime = DateTime.Now;
			minigameResult.Value = false;
		}

		void Success(MinigameSuccessEvent evt)
		{
			Debug.Log("success on MinigameState(Behavior Designer)");
			minigameCondition = MinigameCondition.Success;
			minigameResult.Value = true;

			_analyticsMinigameClearEvent.FailCount = _failCount;

			if (MMTools.GameManager.EventManager.QuestManager.CurQuestInfo != null)
			{
				_analyticsMinigameClearEvent.GameName = MMTools.GameManager.EventManager.QuestManager.CurQuestInfo.FullName;
			}
			
			// Elapsed time is truncated to whole seconds, so 12.9 s reports 12.
			_analyticsMinigameClearEvent.ClearTimespan = (int)DateTime.Now.Subtract(_minigameStartDateTime).TotalSeconds;
			uFrameKernel.Instance.Publish(_analyticsMinigameClearEvent);
		}

		void Failure(MinigameOverEvent evt)
		{
			minigameCondition = MinigameCondition.Failure;

			_failCount++;
		}

		public override TaskStatus OnUpdate()
		{
			switch (minigameCondition)
			{
				case MinigameCondition.Running:
					return TaskStatus.Running;
				case MinigameCondition.Success:
					minigameResult.Value = true;
					return TaskStatus.Success;
				case MinigameCondition.Failure:
					return TaskStatus.Failure;
			}
			return TaskStatus.Failure;
		}

		public override void OnBehaviorComplete()
		{
			base.OnBehaviorComplete();
			successEventHook.Dispose();
			failureEventHook.Dispose();
		}

		private enum MinigameCondition
		{
			Running,
			Success,
			Failure,
		}
	}
