/*
 * Blocks player control through the static ForceBlockControl flag and halts movement, succeeding
 * in one tick; the awake and start overrides only call the base.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using AlvoLin;
using static MMTools;

[TaskCategory("Welravia")]
public class DisablePlayerContol : BehaviorDesigner.Runtime.Tasks.Action
{
	public override void OnAwake()
	{
		base.OnAwake();
	}

	public override void OnStart()
	{
		base.OnStart();
	}

	public override TaskStatus OnUpdate()
	{
		Player.BasePlayer.ForceBlockControl = true;
		// 입력과 상관없이 즉시 멈추게
		Player.StopMove();
		return TaskStatus.Success;
	}
}
