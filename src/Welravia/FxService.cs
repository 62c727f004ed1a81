namespace Welravia
{
    using System;
    using System.Collections.Generic;
    using uFrame.Kernel;
    using UniRx;
    using UnityEngine;

    public class FxService : FxServiceBase
    {

        private GameObject _fxRoot;

        private List<GameObject> _fxList;

        public FxService()
        {
        }
        
        public override void Setup()
        {
 	        base.Setup();

            _fxRoot = new GameObject("FxRoot");
            _fxRoot.transform.position = Vector3.zero;
            GameObject.DontDestroyOnLoad(_fxRoot);

            _fxList = new List<GameObject>();

            OnEvent<LevelEndReadyEvent>()
                .Where(a => a.State == LevelEndReadyEventState.End)
                .Subscribe(_ =>
                    {
                        ClearFxCommandHandler(default);
                    })
                .DisposeWith(this);
        }

        public override void ControlFxCommandHandler(ControlFxCommand data)
        {
            base.ControlFxCommandHandler(data);

            Debug.Log("[ControlFxCommandHandler]");

            for (int i = 0; i < _fxList.Count; i++)
            {
                GameObject go = _fxList[i];

                if (go == null)
                    continue;

				#if DEBUG_ON
                Debug.Log(go.name + "," + data.ObjectName);
				#endif

                if (go.name.Equals(data.ObjectName))
                {
                    ParticleLooper looper = go.GetComponent<ParticleLooper>();
                    AudioSource audioSource = go.GetComponent<AudioSource>();

                    if (data.ControlCommand == "play")
                    {
                        go.SetActive(true);

                        if (looper != null)
                            looper.Play();

                        if (audioSource != null)
                            audioSource.Play();
                    }
                    else if (data.ControlCommand == "stop")
                    {
                        go.SetActive(false);

                        if (looper != null)
                            looper.Stop();
                    }
                    else
                    {
                        Debug.LogError("no such command : " + data.ControlCommand);
                    }
                }
            }
        }

        public override void GenerateFxCommandHandler(GenerateFxCommand data)
        {
            base.GenerateFxCommandHandler(data);

			#if DEBUG_ON
            Debug.Log("[GenerateFxCommandHandler]");
            Debug.Log("fxName : " + data.FxName);
			#endif

            GameObject fx = Resources.Load<GameObject>("DirectionFx/" + data.FxName);
            if (fx == null)
                return;

            fx = GameObject.Instantiate(fx) as GameObject;

            if (data.PlayOnAwake)
                fx.SetActive(true);
            else
                fx.SetActive(false);

            fx.name = data.Name;

            Vector3 localPosison = Vector3.zero;
            localPosison.x = data.Position.x - data.Position.y;
            localPosison.y = (data.Position.x + data.Position.y) / 2.0f;
            localPosison.z = data.Position.x + data.Position.y - 0.01f;  // ui 기준 - 어느 이상 없어야 잘보임.
            fx.transform.position += localPosison;

            ParticleLooper looper = fx.GetComponent<ParticleLooper>();

            if (looper != null)
            {
                looper.loopDelay = data.LoopDelay;
            }
            else
            {
                Debug.LogWarning("fail to set loop delay. no ParticleLooper Script.");
            }

            fx.transform.SetParent(_fxRoot.transform);

            _fxList.Add(fx);

            Debug.Log("GenerateFxCommandHandler End");
        }
        
        public override void GenerateFxToTargetCommandHandler(GenerateFxToTargetCommand data)
        {
            base.GenerateFxToTargetCommandHandler(data);

			#if DEBUG_ON
            Debug.Log("[GenerateFxToTargetCommandHandler]");
            Debug.Log("fxName : " + data.FxName);
			#endif

            GameObject fx = Resources.Load<GameObject>("DirectionFx/" + data.FxName);
            if (fx == null)
                return;

            fx = GameObject.Instantiate(fx) as GameObject;

            if (data.PlayOnAwake)
                fx.SetActive(true);
            else
                fx.SetActive(false);

            fx.name = data.Name;

            ParticleLooper looper = fx.GetComponent<ParticleLooper>();
            ParticleSystem system = fx.GetComponent<ParticleSystem>();

            if (system != null && system.loop)
            {

            }
            else if (looper != null)
            {
                looper.loopDelay = data.LoopDelay;
            }
            else
            {
                Debug.LogError("fail to set loop delay. no ParticleLooper Script or loop property set false. cancel generate procedure");
                GameObject.Destroy(fx);
                return;
            }

            fx.transform.SetParent(data.TargetObject.transform, false);
            _fxList.Add(fx);

            Debug.Log("GenerateFxToTargetCommandHandler End");
        }

        public override void ClearFxCommandHandler(ClearFxCommand data)
        {
            base.ClearFxCommandHandler(data);

            Debug.Log("ClearFxCommandHandler");

            for (int i = 0; i < _fxList.Count; i++)
            {
                if (_fxList[i] != null)
                {
                    GameObject.Destroy(_fxList[i]);
                }
            }
            _fxList.Clear();

            Debug.Log("ClearFxCommandHandler End");
        }
    }
}
