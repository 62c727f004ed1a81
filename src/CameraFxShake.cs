/*
 * Asks the main camera's CameraMoveController to shake with the given offsets, speed and duration,
 * and succeeds at once without waiting; fails if the camera lacks that component.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Welravia/Camera")]
public class CameraFxShake : Action
{
	public float shakeX;
	public float shakeY;
	public float speed;
	public float duration;

	CameraMoveController cam;

	public override void OnAwake()
	{
		base.OnAwake();
		cam = Camera.main.GetComponent<CameraMoveController>();
	}

	public override TaskStatus OnUpdate()
	{
		if (cam == null)
		{
			return TaskStatus.Failure;
		}

		cam.CameraShaking(shakeX, shakeY, speed, duration);
		return TaskStatus.Success;
	}
} 
