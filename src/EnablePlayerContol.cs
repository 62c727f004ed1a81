/*
 * Clears the ForceBlockControl flag so the player may act again and succeeds; it does not restart
 * movement that was stopped when control was blocked.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using AlvoLin;
using static MMTools;

[TaskCategory("Welravia")]
public class EnablePlayerContol : BehaviorDesigner.Runtime.Tasks.Action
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
		Player.BasePlayer.ForceBlockControl = false;
		return TaskStatus.Success;
	}
}
