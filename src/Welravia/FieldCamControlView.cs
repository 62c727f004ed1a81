/*
 * Drives the main field camera from game events. On level start it picks a skybox material from
 * level data and centers the camera on the player. On level end it fades the filter to black, and
 * game status changes adjust the far clip plane. It also owns an optional rain effect parented to
 * this view, whose emission rate a coroutine tweens toward a target. Awake caches the camera and
 * skybox that the handlers subscribed in Bind later use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.Kernel;
using UniRx;
using GameDataEditor;
using DG.Tweening;
using DG.Tweening.Core;

namespace Welravia {

public class FieldCamControlView : FieldCamControlViewBase {

	public const float timeWaitingFadeInAtFieldLoaded = 2.8f;

	private CameraFilter _cameraFilter;
	/// <summary>
	/// The lookup is cached only when it succeeds; if the camera lacks a CameraFilter, every access
	/// repeats the search, logs the error again and returns null.
	/// </summary>
	public CameraFilter CameraFilter
	{
		get {
			if (_cameraFilter == null)
			{
				_cameraFilter = _camera.GetComponent<CameraFilter>();
				if (_cameraFilter == null)
				{
					Debug.LogError ("could not find CameraFilter");
				}
			}
			return _cameraFilter;
		}
	}
	private Camera _camera;
	private Skybox _skybox; 
	private Vector3 _camPosMin;
	private Vector3 _camPosMax;
	private Vector3 _backPosMin;
	private Vector3 _backPosMax;
	private Vector2 _step;
	private GameObject _rainFx = null;
	private ParticleSystem _rainParticle;
	private ParticleSystem.EmissionModule _rainParticleEmitModule;
	private Coroutine _rainEmitCoroutine;

	private void Awake()
	{
		// The skybox material is cleared so that no background shows until SetupSkyBox runs for a
		// loaded level.
		_camera = Camera.main;
		_skybox = _camera.GetComponent<Skybox>();
		_skybox.material = null;
	}

	public override void Bind()
	{
		base.Bind();
		OnEvent<LevelStartReadyEvent>().Where(a => a.State == LevelStartReadyEventState.Start).Subscribe(e => OnFieldLoaded(e)).DisposeWith(this);
		OnEvent<LevelEndReadyEvent>().Where(a => a.State == LevelEndReadyEventState.End).Subscribe(e => OnFieldUnloaded()).DisposeWith(this);
		OnEvent<CameraFilterCommand>().Subscribe(a => CameraFilter.SetFilter(a.Color, a.Duration)).DisposeWith(this);
	
		// Leaving a NewScreen popup or reaching the main menu sets the far clip plane back to
		// 1000. Going to the main menu sets it to 0 and disables the skybox, so the field camera
		// then renders nothing.
		OnEvent<GameStatusChangedEvent>().Where(a => a.PrevStatus == GameStatus.Popup && a.PrevPopupType == PopupType.NewScreen).Subscribe(_ => {
			_camera.farClipPlane = 1000f;
		}).DisposeWith(this);
		
		OnEvent<GameStatusChangedEvent>().Where(a => a.Status == GameStatus.GameToMainMenu).Subscribe(_ => {
			_camera.farClipPlane = 0f;
			_skybox.enabled = false;
		}).DisposeWith(this);

		OnEvent<GameStatusChangedEvent>().Where(a => a.Status == GameStatus.MainMenu).Subscribe(_ => {
			_camera.farClipPlane = 1000f;
		}).DisposeWith(this);
	}

	private void OnFieldLoaded(LevelStartReadyEvent e)
	{
		Debug.Log ("[OnFieldLoaded]");
		string currentField = e.LevelScene.levelName;
		Debug.Log("currentField : " + currentField);

		SetupSkyBox(currentField);

		Debug.Log("Cam Background Init End");
		//Field Loaded Position Setting
		GameObject player = MMTools.GetObject(ObjectType.Character, "Player");
		if (player)
		{
			Debug.Log("Cam Set To Player Position");
			// Only x and y follow the player; the camera keeps its own z, so its distance from the
			// scene does not change.
			Vector3 camPos = new Vector3(player.transform.position.x, player.transform.position.y, _camera.transform.position.z);
			_camera.transform.position = camPos;
		}
	}
	
	private void SetupSkyBox(string levelName)
	{
	//Background setting
		List<string> datas;
		GDEDataManager.GetAllDataKeysBySchema(GDESchemaKeys.Game_LevelInfo, out datas);
	
		// The loop does not stop at the first match. If several level entries share the name, the
		// last one decides the material. If none matches, the material is left as it was and the
		// skybox is still enabled.
		for (int i = 0; i < datas.Count; i++)
		{
			GDEGame_LevelInfoData gdeObj = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_LevelInfoData>(datas[i]);
			if (gdeObj == null)
				continue;

			if (gdeObj.levelName != levelName)
				continue;
				
			// The substring checks run in this order. A name containing "Black" wins over every
			// other match, and one containing both "Funeral" and "Lanyon" gets the funeral
			// background. A name that matches nothing clears the material.
			if (gdeObj.backgroundImage.Contains("Black"))
			{
				_skybox.material = Resources.Load<Material>("SpriteSheet/Field/Field_Background/Background_Black");
			}
			else if (gdeObj.backgroundImage.Contains("Hyde"))
			{
				_skybox.material = Resources.Load<Material>("SpriteSheet/Field/Field_Background/HydesHouse/HydesHouse_Background");
			}
			else if (gdeObj.backgroundImage.Contains("Utterson"))
			{
				_skybox.material = Resources.Load<Material>("SpriteSheet/Field/Field_Background/UttersonsMansion/UttersonsMansion_Background");
			}
			else if (gdeObj.backgroundImage.Contains("Lab"))
			{
				_skybox.material = Resources.Load<Material>("SpriteSheet/Field/Field_Background/JekyllsLab/JekyllsLab_Background");
			}
			else if (gdeObj.backgroundImage.Contains("Bolton"))
			{
				_skybox.material = Resources.Load<Material>("SpriteSheet/Field/Field_Background/BoltonStreet/BoltonStreet_Background");
			}
			else if (gdeObj.backgroundImage.Contains("Funeral"))
			{
				_skybox.material = Resources.Load<Material>("SpriteSheet/Field/Field_Background/LanyonsFuneral/LanyonsFuneral_Background");
			}
			else if (gdeObj.backgroundImage.Contains("Lanyon"))
			{
				_skybox.material = Resources.Load<Material>("SpriteSheet/Field/Field_Background/LanyonsMansion/LanyonsMansion_Background");
			}
			else if (gdeObj.backgroundImage.Contains("Pub"))
			{
				_skybox.material = Resources.Load<Material>("SpriteSheet/Field/Field_Background/Pub/Pub_Background");
			}
			else if (gdeObj.backgroundImage.Contains("Day"))
			{
				_skybox.material = Resources.Load<Material>("SpriteSheet/Field/Field_Background/ByStreetInABusyQuarter/Day_Background");
			}
			else if (gdeObj.backgroundImage.Contains("Night"))
			{
				_skybox.material = Resources.Load<Material>("SpriteSheet/Field/Field_Background/ByStreetInABusyQuarter/Night_Background");
			}
			else
			{
				_skybox.material = null;
			}
		}

		_skybox.enabled = true;
	}

	private void FieldOpenSequence()
	{
		Debug.Log("FieldOpenSequence");
		CameraFilter.SetFilter(Color.black);
		CameraFilter.SetFilter(Color.gray, 1f);
	}

	private void OnFieldUnloaded()
	{
		Debug.Log("OnFieldUnloaded");
		// Fades the filter to black over 0.5 seconds once the level has finished ending.
		CameraFilter.SetFilter(Color.black, 0.5f);
	}

	/// <summary>
	/// Maps x and y of value separately to the 0–1 range between min and max, and ignores z. For
	/// example, min.x 0, max.x 10 and value.x 5 give 0.5.
	/// </summary>
	private Vector2 InverseLerp(Vector3 min, Vector3 max, Vector3 value)
	{
		Vector2 vector = new Vector2();
		vector.x = Mathf.InverseLerp(min.x, max.x, value.x);
		vector.y = Mathf.InverseLerp(min.y, max.y, value.y);
		return vector;
	}

	public void SetRainFxToCamera()
	{
		// Returns early when both the effect and its particle system already exist, so repeated
		// calls create at most one instance.
		if (_rainFx != null&& _rainParticle != null)
		{
			return;
		}

		var prefab = Resources.Load<GameObject>("DirectionFx/FieldFx_Rain_TinStory");
		if(prefab == null)
		{
			Debug.LogError ("CannotFound RainFx");
			return;
		}

		_rainFx = GameObject.Instantiate(prefab);
		_rainFx.transform.SetParent (transform);
		_rainFx.transform.localPosition = Vector3.zero;
		// Expects the prefab to have a child named "Rain" holding a ParticleSystem. Emission
		// starts at rate 0, so rain appears only after RainControl raises it.
		_rainParticle = _rainFx.transform.Find ("Rain").GetComponent<ParticleSystem> () ;
		_rainParticleEmitModule = _rainParticle.emission;
		_rainParticleEmitModule.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
	}

	public void ClearRainFx()
	{
		// Clearing _rainParticle makes the next RainControl call build a new effect.
		_rainParticle = null;
		Destroy (_rainFx);
	}

	public void RainControl(int emitCount, float duration)
	{
		if (_rainParticle == null)
		{
			SetRainFxToCamera();
		}

		if (_rainParticle == null)
		{
			return;
		}

		// The current rate, truncated to an int, becomes the start value. Stopping any running
		// tween lets the new one continue from wherever the old one stopped.
		int fromEmitCount =  (int)_rainParticleEmitModule.rateOverTime.constant;
		if (_rainEmitCoroutine != null)
		{
			StopCoroutine (_rainEmitCoroutine);
		}
		_rainEmitCoroutine = StartCoroutine (RainEmitControl (fromEmitCount, emitCount, duration));
	}

	IEnumerator RainEmitControl(int from , int to , float duration)
	{
		float elapsedTime = 0;
		if(duration == 0)
		{
			// A zero duration becomes float.Epsilon, so the loop runs once with the ratio clamped
			// to 1 and jumps straight to the target.
			duration = float.Epsilon;
		}
		while(elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;
			// For example, tweening from 0 to 100 over 2 seconds gives a rate of 25 after 0.5
			// seconds. Writes go through the emission module to the particle system.
			_rainParticleEmitModule.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(from, to, Mathf.Clamp01(elapsedTime / duration)));
			yield return null;
		}

		// Sets the exact target rate once the elapsed time has reached the duration.
		_rainParticleEmitModule.rateOverTime = new ParticleSystem.MinMaxCurve(to);
	}

}
}
