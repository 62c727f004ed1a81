/*
 * Runs a scene change in two halves joined by the event bus. A SceneTransitionCommand arriving on
 * the bus starts the TransitionScene coroutine. That coroutine checks both scene names and stores
 * the command and its transition type in this service's fields. It then announces the level and
 * scene ending, optionally fades to black, and asks for the old scene to unload. When a
 * SceneLoaderEvent later reports that scene as Destructed, OnUnloadSceneCommandFinished uses the
 * stored type to free resources and opens the loading scene with the stored names and settings. It
 * then resets the stored command so later Destructed events are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using uFrame.Kernel;
using uFrame.Json;
using uFrame.MVVM;
using UnityEngine;
using uFrame.IOC;
using UniRx;
using System;
using System.Linq;

namespace Welravia
{
    /// <summary>
    /// 씬 전환을 요청함. 먼저 씬 데이터를 확보 한 후 기존 씬을 제거하는 명령임.
    /// </summary>
    public class SceneTransitionService : SceneTransitionServiceBase
    {
        /// <summary>
        /// Kind of move worked out for the pending command, read after the unload to choose which
        /// resources ClearResources frees.
        /// </summary>
        private SceneTransitionType _sceneTransitionType;
        /// <summary>
        /// Command being carried out, shared between the coroutine and the Destructed handler;
        /// while it equals default no transition is pending and the Destructed filter matches
        /// nothing. For example, after a command unloading "Level_A" is stored, a Destructed event
        /// whose SceneRoot.Name is "Level_A" passes the filter.
        /// </summary>
        private SceneTransitionCommand _sceneTarnsitionCommandData;

        public SceneTransitionService()
        {
        }

        public override void Setup()
        {
            base.Setup();

            // Every published command starts its own coroutine, and both coroutines write the same
            // two fields; DisposeWith ties each subscription to this service's lifetime.
            this.OnEvent<SceneTransitionCommand>().Subscribe(x =>
            {
                StartCoroutine(TransitionScene(x));
            }).DisposeWith(this);

            this.OnEvent<SceneTransitionCommand>().Subscribe(_ =>
            {
                Debug.Log("Published SceneTransitionCommand");
            }).DisposeWith(this);

            // 기존의 씬이 완전히 Destructed 된 다음에 Unload 된 씬의 자원을 정리하고 Load 씬을 불러옴.
            this.OnEvent<SceneLoaderEvent>()
                .Where(a => a.State == SceneState.Destructed && !_sceneTarnsitionCommandData.Equals(default(SceneTransitionCommand)) && string.Equals(a.SceneRoot.Name, _sceneTarnsitionCommandData.UnloadSceneName))
                .Subscribe(_ => OnUnloadSceneCommandFinished(_sceneTarnsitionCommandData)).DisposeWith(this);

        }

        /// <summary>
        /// Publishes the end-of-scene steps in a fixed order: the optional LevelLoading status,
        /// LevelEndReadyEvent Start, the optional fade and wait, LevelEndReadyEvent End,
        /// SceneEndReadyEvent, then UnloadSceneCommand. Without a fade, every step runs in the same
        /// frame the command arrived.
        /// </summary>
        IEnumerator TransitionScene(SceneTransitionCommand data)
        {
            Debug.Log("[TransitionScene]");
            Debug.LogFormat("UnloadScene : {0}, LoadScene : {1}", data.UnloadSceneName, data.LoadSceneName);
            // Rejected before anything is stored, so a bad request never arms the Destructed
            // filter and leaves any pending transition's data as it was.
            if (string.IsNullOrEmpty(data.UnloadSceneName) || string.IsNullOrEmpty(data.LoadSceneName))
            {
                Debug.LogError("unloadscene or loadscene is null or empty. please input unloadscene and loadscene");
                yield break;
            }

            // Must be stored before UnloadSceneCommand is published below, because the Destructed
            // handler matches the unloaded scene against this stored name.
            _sceneTarnsitionCommandData = data;
            _sceneTransitionType = CalculateSceneTransitionType(data.UnloadSceneName, data.LoadSceneName);
            Debug.Log("sceneTransitionType : " + _sceneTransitionType.ToString());

            // GameStatus 변경.
            if (data.UnloadSceneName.Contains("Level_") && data.LoadSceneName.Contains("Level_"))
            {
                // These are substring tests, so both names only need to contain "Level_"
                // somewhere, for example "Level_A" to "Level_B".
                Publish(new GameStatusChangeCommand() { NextStatus = GameStatus.LevelLoading });
            }

            // 레벨씬의 경우
            if (data.UnloadSceneName.Contains("Level"))
            {
                Debug.Log("---- LevelEndReadyEvent - Start ----");
                // The Start and End pair brackets the fade and is sent whenever the unloaded name
                // contains "Level" anywhere, which is looser than the first-token test in
                // CalculateSceneTransitionType.
                Publish(new LevelEndReadyEvent() { State = LevelEndReadyEventState.Start });
            }

            // 페이드아웃 
            if (data.IsFadeOut)
            {
                Debug.Log("Fade Out");
                // The filter is given 1.5 as its duration while the coroutine waits 2 seconds, so
                // the End events and the unload follow half a second after that span.
                Publish(new CameraFilterCommand() { Color = Color.black, Duration = 1.5f});
                yield return new WaitForSeconds(2.0f);
            }

            // 레벨씬의 경우
            if (data.UnloadSceneName.Contains("Level"))
            {
                Debug.Log("---- LevelEndReadyEvent - End ----");
                Publish(new LevelEndReadyEvent() { State = LevelEndReadyEventState.End });
            }

            // Sent after the level end pair and before the unload is requested.
            Publish(new SceneEndReadyEvent());

            // 씬을 언로드한다.
            Publish(new UnloadSceneCommand { SceneName = data.UnloadSceneName });
        }

        // 씬이 완전히 닫힌 다음에 불러주는 명령.
        void OnUnloadSceneCommandFinished(SceneTransitionCommand data)
        {
            // 리소스 정리
            Debug.Log("[OnUnloadSceneCommandFinished]");

            // Uses the type TransitionScene stored for this command, so the resources freed depend
            // on how that pair of names was classified.
            AutoSingletonManager<ResourceManager>.Instance.ClearResources(_sceneTransitionType);

            // 로딩씬을 로드한다.
            Publish(new LoadSceneCommand
            {
                SceneName = "LoadingScene",
                Settings =
                    new LoadingSceneSettings()
                    {
                        prevSceneName = data.UnloadSceneName,
                        nextSceneName = data.LoadSceneName,
                        loadingType = data.LoadingType,
                        sceneSettings = data.SceneSettings
                    }
            });

            // Resetting to default disarms the Destructed filter, so a later Destructed event for
            // a scene of the same name does not open a second loading scene.
            _sceneTarnsitionCommandData = default(SceneTransitionCommand);


            // Stops every coroutine running on this service, including any TransitionScene still
            // running for another command.
            StopAllCoroutines();
        }


        /// <summary>
        /// Splits both names on underscores. When both first tokens are "Level", the second token
        /// of each is looked up as a Dialogue System Lua location and the two LevelGroup fields are
        /// compared. Otherwise the token counts alone decide the type.
        /// </summary>
        SceneTransitionType CalculateSceneTransitionType(string prevScene, string nextScene)
        {
            string[] prevSceneArray = prevScene.Split('_');
            string[] nextSceneArray = nextScene.Split('_');

            // Example: "Level_A" and "Level_B" both give the first token "Level"; if locations A
            // and B share a LevelGroup, the move is LevelToLevel.
            if (string.Equals(prevSceneArray[0], "Level") && string.Equals(nextSceneArray[0], "Level"))
            {
                string prevLevelGroup = PixelCrushers.DialogueSystem.DialogueLua.GetLocationField(prevSceneArray[1], "LevelGroup").AsString;
                string nextLevelGroup = PixelCrushers.DialogueSystem.DialogueLua.GetLocationField(nextSceneArray[1], "LevelGroup").AsString;

                if (string.Equals(prevLevelGroup, nextLevelGroup))
                {
                    // 같은 레벨 그룹인 경우
                    return SceneTransitionType.LevelToLevel;
                }
                else
                {
                    // Differing groups still count as LevelToLevel when either side's group is
                    // "TheBattleField"; any other pair of differing groups gives WorldToWorld.
                    if (string.Equals(prevLevelGroup, "TheBattleField") || string.Equals(nextLevelGroup, "TheBattleField"))
                    {
                        // 전장을 들르는 경우
                        return SceneTransitionType.LevelToLevel;
                    }
                    else
                    {
                        // 레벨 그룹이 다르면 세계맵간 이동이다.
                        return SceneTransitionType.WorldToWorld;
                    }
                }
            }
            else
            {
                // A name without an underscore gives one token: "Title" to "Menu" is None, "Title"
                // to "Level_A" is MenuToGame, and "Level_A" to "Title" is GameToMenu.
                if (prevSceneArray.Length == 1 && nextSceneArray.Length == 1)
                {
                    // 스킵
                    return SceneTransitionType.None;
                }
                else if (prevSceneArray.Length == 1 && nextSceneArray.Length > 1)
                {
                    // 메뉴 -> 게임
                    return SceneTransitionType.MenuToGame;

                }
                else if (prevSceneArray.Length > 1 && nextSceneArray.Length == 1)
                {
                    // 게임 -> 메뉴
                    return SceneTransitionType.GameToMenu;

                }
                else
                {
                    // Reached when both names contain underscores but not both start with "Level",
                    // such as "Stage_1" to "Level_A"; the pair is logged and treated as None.
                    Debug.LogErrorFormat("Should not occur!!. please scene name check!!. prevScene : {0}, nextScene : {1}", prevScene, nextScene);
                    return SceneTransitionType.None;
                }
            }
        }
    }

    /// <summary>
    /// Request payload for a transition. The service compares it by value with default to tell
    /// whether a transition is pending, so a command with every field unset counts as none.
    /// </summary>
    public struct SceneTransitionCommand : IJSonSerializable
    {
        private string _LoadSceneName;
        /// <summary>
        /// Passed on to the loading scene through LoadingSceneSettings but not written by
        /// Serialize, so it does not survive a JSON round trip.
        /// </summary>
        private ISceneSettings _SceneSettings;
        private bool _IsFadeOut;
        private LoadingType _LoadingType;
        private string _UnloadSceneName;

        public string LoadSceneName
        {
            get
            {
                return _LoadSceneName;
            }
            set
            {
                _LoadSceneName = value;
            }
        }

        public ISceneSettings SceneSettings
        {
            get
            {
                return _SceneSettings;
            }
            set
            {
                _SceneSettings = value;
            }
        }

        public bool IsFadeOut
        {
            get
            {
                return _IsFadeOut;
            }
            set
            {
                _IsFadeOut = value;
            }
        }

        public LoadingType LoadingType
        {
            get
            {
                return _LoadingType;
            }
            set
            {
                _LoadingType = value;
            }
        }

        public string UnloadSceneName
        {
            get
            {
                return _UnloadSceneName;
            }
            set
            {
                _UnloadSceneName = value;
            }
        }

        /// <summary>
        /// Writes four keys, with LoadingType as its integer value; SceneSettings has no JSON form
        /// and is left out.
        /// </summary>
        public string Serialize()
        {
            JSONClass jsonClass = new JSONClass();
            jsonClass.Add("LoadSceneName", new JSONData(this.LoadSceneName));
            jsonClass.Add("IsFadeOut", new JSONData(this.IsFadeOut));
            jsonClass.Add("LoadingType", new JSONData((int)this.LoadingType));
            jsonClass.Add("UnloadSceneName", new JSONData(this.UnloadSceneName));
            return jsonClass.ToString();
        }

        /// <summary>
        /// An absent key leaves the matching property as it was, except LoadingType, which is read
        /// and cast back from an integer without that check.
        /// </summary>
        public void Deserialize(string json)
        {
            JSONNode jsonNode = JSON.Parse(json);
            if (jsonNode["LoadSceneName"] != (object)null)
            {
                this.LoadSceneName = jsonNode["LoadSceneName"].AsString;
            }
            if (jsonNode["IsFadeOut"] != (object)null)
            {
                this.IsFadeOut = jsonNode["IsFadeOut"].AsBool;
            }
            this.LoadingType = (LoadingType)jsonNode["LoadingType"].AsInt;
            if (jsonNode["UnloadSceneName"] != (object)null)
            {
                this.UnloadSceneName = jsonNode["UnloadSceneName"].AsString;
            }
        }
    }
}
