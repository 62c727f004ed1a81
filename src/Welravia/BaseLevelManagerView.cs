/*
 * Drives the start of a level in response to kernel events. When a scene whose root name contains
 * "Level_" finishes loading, SetupLevelScene publishes LevelSceneSetupEvent in the order
 * SetupStart, SetupEnd, Instantiating and Instantiated. Between those events it writes level
 * details into Dialogue System Lua variables, activates the level field, creates the player and
 * runs the level object actions whose Lua conditions hold. A later LoadingEndEvent for a level
 * starts OnLoadingEnd, which marks the game LevelLoaded and then runs StartLevelScene to publish
 * LevelStartReadyEvent Start and End and move the status to Normal. Both paths read _levelScene,
 * which is set only when the scene root loads.
 */
using UniRx;
using uFrame.Kernel;

namespace Welravia
{
    /// <summary>
    /// Subscribes to scene, loading, time and game data events in Bind; every other method is
    /// reached from those subscriptions.
    /// </summary>
    public class BaseLevelManagerView : BaseLevelManagerViewBase
    {
        /// <summary>
        /// Injected game manager, read for its EventManager state in OnLoadingEnd and for
        /// GameStatus in StartLevelScene.
        /// </summary>
        [uFrame.IOC.Inject("GameManager")]
        public Welravia.GameManagerViewModel gameManager;

        /// <summary>
        /// Root of the level currently being set up, assigned in LevelSceneRootLoaded and read by
        /// every setup and start step and by OnLoadGameDataCompleted.
        /// </summary>
        private Welravia.LevelScene _levelScene;

        /// <summary>
        /// Seconds StartLevelScene waits between its Start and End events. It is 0 by default, set
        /// to 4 by any TimeChangedEvent and reset to 0 at the end of StartLevelScene, so one time
        /// change delays only the next level start.
        /// </summary>
        private float _timeBetweenLevelReadyStartAndEnd;

        private const float _timeMessageDurationTime = 4f;

        /// <summary>
        /// Stays true until the first StartLevelScene completes and is sent in the End event, so
        /// listeners can tell the first level since play from later ones.
        /// </summary>
        private bool _isFirstLevelSincePlay = true;

        public BaseLevelManagerView()
        {
        }

        public override void Bind()
        {
            base.Bind();
            // Only loaded scenes whose root name contains "Level_" start setup. The root is cast
            // with "as", so a root of another type arrives as null. Each subscription is disposed
            // together with this view.
            this.OnEvent<uFrame.Kernel.SceneLoaderEvent>()
.Where(sceneEvent => sceneEvent.State == uFrame.Kernel.SceneState.Loaded && sceneEvent.SceneRoot.Name.Contains("Level_"))
.Subscribe(sceneEvent => LevelSceneRootLoaded(sceneEvent.SceneRoot as Welravia.LevelScene)).DisposeWith(this);
            // The loading-end path is run as a coroutine because OnLoadingEnd may wait a frame
            // before starting the level.
            this.OnEvent<LoadingEndEvent>()
.Where(loadingEvent => loadingEvent.NextLevel.Contains("Level_"))
.Subscribe(loadingEvent => base.StartCoroutine(OnLoadingEnd())).DisposeWith(this);
            // Any time change arms the 4 second delay for the next StartLevelScene.
            this.OnEvent<TimeChangedEvent>()
.Subscribe(timeEvent => OnTimeChanged()).DisposeWith(this);
            // After a completed game data load, the level Lua variables are rewritten from the
            // current _levelScene. This does nothing if no level scene has loaded yet.
            this.OnEvent<LoadGameDataEvent>()
.Where(dataEvent => dataEvent.State == Welravia.LoadGameDataEventState.Completed)
.Subscribe(dataEvent => OnLoadGameDataCompleted()).DisposeWith(this);
        }

        private void LevelSceneRootLoaded(Welravia.LevelScene scene)
        {
            UnityEngine.Debug.Log("---- LevelSceneRootLoaded ----", base.gameObject);
            // Settings can be null, so they are logged only when present; later steps make the
            // same null check before reading them.
            if ((scene.Settings != null))
            {
                UnityEngine.Debug.Log("scene.Settings.prevScene : " + scene.Settings.prevSceneName, base.gameObject);
                UnityEngine.Debug.Log("scene.Settings.nextScene : " + scene.Settings.nextSceneName, base.gameObject);
                UnityEngine.Debug.Log("scene.Settings.playerCharacterType : " + scene.Settings.playerCharacterType, base.gameObject);
                UnityEngine.Debug.Log("scene.Settings.sceneParameter : " + scene.Settings.sceneParameter, base.gameObject);
            }

            // The scene must be stored before the coroutine starts, because every step of
            // SetupLevelScene reads _levelScene.
            this._levelScene = scene;
            base.StartCoroutine(SetupLevelScene());
        }

        private System.Collections.IEnumerator SetupLevelScene()
        {
            UnityEngine.Debug.Log("---- SetupLevelScene ----", base.gameObject);
            UnityEngine.Debug.Log("---- SetupStart ----", base.gameObject);
            Welravia.LevelSceneSetupEvent setupStartSceneEvent = new Welravia.LevelSceneSetupEvent();
            setupStartSceneEvent.State = LevelSceneSetupEventState.SetupStart;
            this.Publish(setupStartSceneEvent);
            // The Lua level variables are written between SetupStart and SetupEnd, so SetupEnd
            // listeners can already read CurLevelName and the related values.
            SetDialogueVariableAboutLevel();
            UnityEngine.Debug.Log("---- SetupEnd ----", base.gameObject);
            setupStartSceneEvent = new Welravia.LevelSceneSetupEvent();
            setupStartSceneEvent.State = LevelSceneSetupEventState.SetupEnd;
            this.Publish(setupStartSceneEvent);
            UnityEngine.Debug.Log("---- Instantiating ----", base.gameObject);
            setupStartSceneEvent = new Welravia.LevelSceneSetupEvent();
            setupStartSceneEvent.State = LevelSceneSetupEventState.Instantiating;
            this.Publish(setupStartSceneEvent);
            // The field is activated before the player and level objects are placed.
            // GameObject.Find, used for the entrance lookup, returns only active objects.
            this._levelScene.levelField.SetActive(true);
            // The character type is published before the player is created, so the Player object
            // is made after the type change has been sent.
            SetPlayerCharacterType();
            InstantiatePlayerAtStartingPosition();
            InstantiateLevelObjectSetting();
            // The two yielded frames give the objects created above time to initialize before
            // Instantiated hands the LevelScene to listeners.
            yield return null;
            yield return null;
            setupStartSceneEvent = new Welravia.LevelSceneSetupEvent();
            setupStartSceneEvent.State = LevelSceneSetupEventState.Instantiated;
            setupStartSceneEvent.LevelScene = this._levelScene;
            this.Publish(setupStartSceneEvent);
            UnityEngine.Debug.Log("---- Instantiated ----", base.gameObject);
            UnityEngine.Debug.Log("---- SetupSceneEvent - End ----", base.gameObject);
            // SceneSetupEvent End is the last step of setup; the level itself starts only on the
            // separate LoadingEndEvent path.
            this.Publish(new SceneSetupEvent
            {
                State = SceneSetupEventState.End
            });
        }

        private void SetPlayerCharacterType()
        {
            // A type is published only when Settings exist and name a type other than None;
            // otherwise the current player character type is left unchanged.
            if (((this._levelScene.Settings != null) && (this._levelScene.Settings.playerCharacterType != Welravia.FellowName.None)))
            {
                Welravia.SetPlayerCharacterTypeCommand setActiveCharacterTypeCommand = new Welravia.SetPlayerCharacterTypeCommand();
                setActiveCharacterTypeCommand.CharacterType = this._levelScene.Settings.playerCharacterType;
                this.Publish(setActiveCharacterTypeCommand);
            }
        }

        /// <summary>
        /// Chooses where to create the Player, in this priority: saved position, then named
        /// position, then explicit position, then entrance. The saved position wins only when the
        /// player is resuming a save.
        /// </summary>
        private void InstantiatePlayerAtStartingPosition()
        {
            UnityEngine.Debug.Log("---- InstantiatePlayerAtStartingPosition ----", base.gameObject);
            string lastSavedSceneName;
            PixelCrushers.DialogueSystem.Lua.Result result = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("LastSavedSceneName");
            lastSavedSceneName = result.AsString;
            string lastSavedPlayerPositionString;
            PixelCrushers.DialogueSystem.Lua.Result result_1 = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("LastSavedPlayerPosition");
            lastSavedPlayerPositionString = result_1.AsString;
            UnityEngine.Vector3 lastSavedPalyerPosition = UnityEngine.Vector3.zero;
            // A missing or nil saved string leaves the position at Vector3.zero instead of parsing
            // it.
            if ((MMTools.IsNullOrEmptyOrNil(lastSavedPlayerPositionString) == false))
            {
                lastSavedPalyerPosition = StringExtension.ToVector3(lastSavedPlayerPositionString);
            }

            UnityEngine.Debug.LogFormat("lastSavedSceneName : {0}, lastSavedPalyerPosition : {1}", new object[] {
                lastSavedSceneName,
                lastSavedPalyerPosition});
            // The saved position applies only when arriving from MainMenuScene into the same scene
            // the save names. For example, loading a save made in scene "Level_Forest" lands at
            // the saved point, while walking into "Level_Forest" from another level skips this
            // branch.
            if ((((this._levelScene.Settings != null) && string.Equals(this._levelScene.Settings.prevSceneName, "MainMenuScene")) && string.Equals(this._levelScene.sceneName, lastSavedSceneName)))
            {
                MMTools.CreateObject(Welravia.ObjectType.Character, "Player", lastSavedPalyerPosition, false, Welravia.ObjectDirection.LeftDown);
            }
            else
            {
                if (((this._levelScene.Settings != null) && (string.IsNullOrEmpty(this._levelScene.Settings.playerPosName) == false)))
                {
                    // The object type for the named position is looked up from the name itself
                    // instead of being fixed to Position_Entrance.
                    MMTools.CreateObject(Welravia.ObjectType.Character, "Player", MMTools.GetObjectType(this._levelScene.Settings.playerPosName), this._levelScene.Settings.playerPosName, false, Welravia.ObjectDirection.LeftDown);
                }
                else
                {
                    // A configured playerPos of Vector3.zero counts as unset, so a level that
                    // really wants the origin falls through to the entrance.
                    if (((this._levelScene.Settings != null) && (this._levelScene.Settings.playerPos != UnityEngine.Vector3.zero)))
                    {
                        MMTools.CreateObject(Welravia.ObjectType.Character, "Player", this._levelScene.Settings.playerPos, false, Welravia.ObjectDirection.LeftDown);
                    }
                    else
                    {
                        MMTools.CreateObject(Welravia.ObjectType.Character, "Player", Welravia.ObjectType.Position_Entrance, this.GetValidEntranceName(), false, Welravia.ObjectDirection.LeftDown);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the companion named by the Lua variable LastCompanionName at its saved position.
        /// It returns early when no name is stored, and creates nothing unless the same resume test
        /// as the player passes.
        /// </summary>
        private void InstantiateCompanionAtLastPosition()
        {
            UnityEngine.Debug.Log("---- InstantiateCompanionAtLastPosition ----", base.gameObject);
            string companionName;
            PixelCrushers.DialogueSystem.Lua.Result result = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("LastCompanionName");
            companionName = result.AsString;
            if ((MMTools.IsNullOrEmptyOrNil(companionName) == true))
            {
                UnityEngine.Debug.Log("No companion to create.");
                return;
            }

            string lastSavedSceneName;
            PixelCrushers.DialogueSystem.Lua.Result result_1 = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("LastSavedSceneName");
            lastSavedSceneName = result_1.AsString;
            string lastSavedCompanionPositionString;
            PixelCrushers.DialogueSystem.Lua.Result result_2 = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("LastSavedCompanionPosition");
            lastSavedCompanionPositionString = result_2.AsString;
            UnityEngine.Vector3 lastSavedCompanionPosition = UnityEngine.Vector3.zero;
            if ((MMTools.IsNullOrEmptyOrNil(lastSavedCompanionPositionString) == false))
            {
                lastSavedCompanionPosition = StringExtension.ToVector3(lastSavedCompanionPositionString);
            }

            UnityEngine.Debug.LogFormat("lastSavedSceneName : {0}, lastSavedCompanionPosition : {1}", new object[] {
                lastSavedSceneName,
                lastSavedCompanionPosition});
            if ((((this._levelScene.Settings != null) && string.Equals(this._levelScene.Settings.prevSceneName, "MainMenuScene")) && string.Equals(this._levelScene.sceneName, lastSavedSceneName)))
            {
                MMTools.CreateObject(Welravia.ObjectType.Character, companionName, lastSavedCompanionPosition, false, Welravia.ObjectDirection.LeftDown);
            }
        }

        /// <summary>
        /// Runs level object actions from the Game_LevelObjectSetting schema whose key prefix
        /// matches the current level name. Each condition is evaluated as Lua, and when it is true
        /// the action is played as a Dialogue System sequence. Keys are processed in list order, so
        /// actions whose conditions hold start in that order.
        /// </summary>
        private void InstantiateLevelObjectSetting()
        {
            UnityEngine.Debug.Log("---- InstantiateLevelObjectSetting ----", base.gameObject);
            string curLevelName = this._levelScene.levelName;
            System.Collections.Generic.List<string> levelObjectSettingKeyList;
            GameDataEditor.GDEDataManager.GetAllDataKeysBySchema("Game_LevelObjectSetting", out levelObjectSettingKeyList);
            // The key is matched by the text before its first underscore. With levelName "Forest",
            // the key "Forest_Door01" matches but "ForestCave_Door" does not; a key with no
            // underscore is compared whole.
            levelObjectSettingKeyList = levelObjectSettingKeyList.FindAll(key => { return string.Equals(key.Split('_')[0], curLevelName); });
            GameDataEditor.GDEGame_LevelObjectSettingData levelObjectSettingData;
            for (int i = 0; i < levelObjectSettingKeyList.Count; i++)
            {
                UnityEngine.Debug.Log("key : " + levelObjectSettingKeyList[i], base.gameObject);
                levelObjectSettingData = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_LevelObjectSettingData>(levelObjectSettingKeyList[i]);
                UnityEngine.Debug.Log("condition : " + levelObjectSettingData.condition, base.gameObject);
                if ((PixelCrushers.DialogueSystem.Lua.IsTrue(levelObjectSettingData.condition) == true))
                {
                    UnityEngine.Debug.Log("condition == true", base.gameObject);
                    PixelCrushers.DialogueSystem.DialogueManager.PlaySequence(levelObjectSettingData.action);
                }
            }
        }

        /// <summary>
        /// Sets the status to LevelLoaded before anything else, so that StartLevelScene can later
        /// move LevelLoaded to Normal.
        /// </summary>
        private System.Collections.IEnumerator OnLoadingEnd()
        {
            this.Publish(new Welravia.GameStatusChangeCommand
            {
                NextStatus = Welravia.GameStatus.LevelLoaded
            });
            // If a LevelChange event is in progress, its finish command is published and one frame
            // is waited, so the event can close before the level start begins.
            if (((this.gameManager.EventManager.IsOnEvent == true) && (this.gameManager.EventManager.CurEventInfo.EventType == EventType.LevelChange)))
            {
                this.Publish(default(PixelCrushers.DialogueSystem.SequencerCommands.FinishChangeLevelCommand));
                yield return null;
            }

            ReadyToStartLevelScene();
        }

        /// <summary>
        /// Virtual so a subclass can delay or replace the level start; the base version only starts
        /// the StartLevelScene coroutine.
        /// </summary>
        protected virtual void ReadyToStartLevelScene()
        {
            UnityEngine.Debug.Log("---- ReadyToStartLevelScene ----", base.gameObject);
            base.StartCoroutine(StartLevelScene());
        }

        /// <summary>
        /// Publishes LevelStartReadyEvent Start, waits _timeBetweenLevelReadyStartAndEnd seconds,
        /// then either triggers start sequences or switches to Event status. It then publishes End
        /// and may set Normal.
        /// </summary>
        protected virtual System.Collections.IEnumerator StartLevelScene()
        {
            UnityEngine.Debug.Log("---- StartLevelScene ----", base.gameObject);
            UnityEngine.Debug.Log("---- LevelStartReadyEvent - Start ----", base.gameObject);
            this.Publish(new Welravia.LevelStartReadyEvent
            {
                State = LevelStartReadyEventState.Start,
                LevelScene = this._levelScene
            });
            UnityEngine.Debug.Log("_timeBetweenLevelReadyStartAndEnd : " + _timeBetweenLevelReadyStartAndEnd);
            yield return new UnityEngine.WaitForSeconds(this._timeBetweenLevelReadyStartAndEnd);
            // When no conversation is running, sequence triggers are run and a frame is waited.
            // When a conversation is already active, the status is set to Event instead.
            if ((PixelCrushers.DialogueSystem.DialogueManager.IsConversationActive == false))
            {
                this.Publish(default(Welravia.RunSequenceTriggerCommand));
                yield return null;
            }
            else
            {
                this.Publish(new Welravia.GameStatusChangeCommand
                {
                    NextStatus = Welravia.GameStatus.Event
                });
            }

            UnityEngine.Debug.Log("---- LevelStartReadyEvent - End ----", base.gameObject);
            this.Publish(new Welravia.LevelStartReadyEvent
            {
                LevelScene = this._levelScene,
                State = LevelStartReadyEventState.End,
                IsFirstLevelSincePlay = this._isFirstLevelSincePlay
            });
            UnityEngine.Debug.Log("gameStatus : " + this.gameManager.GameStatus);
            // Normal is set only from LevelLoaded or EventEnd, so an Event status set above or by
            // a triggered sequence is kept.
            if ((this.gameManager.GameStatus == Welravia.GameStatus.LevelLoaded) || (this.gameManager.GameStatus == Welravia.GameStatus.EventEnd))
            {
                this.Publish(new Welravia.GameStatusChangeCommand
                {
                    NextStatus = Welravia.GameStatus.Normal
                });
            }

            // The delay and first-level flag are cleared only after End is published, so that
            // event still carries this level's values.
            this._timeBetweenLevelReadyStartAndEnd = 0;
            this._isFirstLevelSincePlay = false;
        }

        /// <summary>
        /// When the Lua flag IsChapterChanged is true, picks the first Game_ChapterDirection entry
        /// whose Lua condition holds and loads ChapterScene with that entry's key. It returns true
        /// only when such a load was published.
        /// </summary>
        private bool CheckAndPlayChapterDirection()
        {
            UnityEngine.Debug.Log("CheckAndPlayChapterDirection", base.gameObject);
            bool isChapterChanged = PixelCrushers.DialogueSystem.DialogueLua.GetVariable("IsChapterChanged").AsBool;
            UnityEngine.Debug.Log("IsChapterChanged : " + isChapterChanged, base.gameObject);
            if ((isChapterChanged == true))
            {
                string selectedChapterDirectionKey = null;
                if ((MMTools.IsNullOrEmptyOrNil(selectedChapterDirectionKey) == true))
                {
                    System.Collections.Generic.List<string> chapterDirectionKeyList;
                    GameDataEditor.GDEDataManager.GetAllDataKeysBySchema("Game_ChapterDirection", out chapterDirectionKeyList);
                    // The first entry whose condition holds wins, in the order the schema keys are
                    // returned.
                    for (int i = 0; i < chapterDirectionKeyList.Count; i++)
                    {
                        GameDataEditor.GDEGame_ChapterDirectionData chapterDirectionData = AutoSingletonManager<GDEHelper>.Instance.GetData<GameDataEditor.GDEGame_ChapterDirectionData>(chapterDirectionKeyList[i]);
                        UnityEngine.Debug.LogFormat(this.gameObject, "key : {0}, condition : {1}", new object[] {
                            chapterDirectionData.Key,
                            chapterDirectionData.condition});
                        if ((PixelCrushers.DialogueSystem.Lua.IsTrue(chapterDirectionData.condition) == true))
                        {
                            UnityEngine.Debug.Log("condition == true", base.gameObject);
                            selectedChapterDirectionKey = chapterDirectionKeyList[i];
                            break;
                        }
                    }
                }

                if ((MMTools.IsNullOrEmptyOrNil(selectedChapterDirectionKey) == false))
                {
                    this.Publish(new uFrame.Kernel.LoadSceneCommand {
                        SceneName = "ChapterScene",
                        Settings = new Welravia.ChapterSceneSettings {
                            gdeChapterDirectionKey = selectedChapterDirectionKey
                        }
                    });
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Writes five Lua variables describing the current level. The group names come from the
        /// Dialogue System location record named by levelName, through its LevelGroup and
        /// WorldGroup fields.
        /// </summary>
        private void SetDialogueVariableAboutLevel()
        {
            UnityEngine.Debug.Log("SetDialogueVariableAboutLevel", base.gameObject);
            // A call that arrives before any level scene has loaded, such as a data load, returns
            // here and writes nothing.
            if ((this._levelScene == null))
            {
                return;
            }

            if ((this._levelScene.Settings != null))
            {
                PixelCrushers.DialogueSystem.DialogueLua.SetVariable("PrevSceneName", this._levelScene.Settings.prevSceneName);
            }
            PixelCrushers.DialogueSystem.DialogueLua.SetVariable("CurSceneName", this._levelScene.sceneName);
            PixelCrushers.DialogueSystem.DialogueLua.SetVariable("CurLevelName", this._levelScene.levelName);
            PixelCrushers.DialogueSystem.DialogueLua.SetVariable("CurLevelGroupName", PixelCrushers.DialogueSystem.DialogueLua.GetLocationField(this._levelScene.levelName, "LevelGroup").AsString);
            PixelCrushers.DialogueSystem.DialogueLua.SetVariable("CurWorldGroupName", PixelCrushers.DialogueSystem.DialogueLua.GetLocationField(this._levelScene.levelName, "WorldGroup").AsString);
        }

        /// <summary>
        /// Returns the name of the entrance object to place the player at. When the previous scene
        /// is a level, it first looks for an entrance tied to that level, then for "Entrance_" plus
        /// levelName. Debug builds fall back to the first child of Entrances.
        /// </summary>
        private string GetValidEntranceName()
        {
            UnityEngine.Debug.Log("GetValidEntranceName", base.gameObject);
            string entranceName = "Entrance_" + this._levelScene.levelName;
            UnityEngine.Debug.Log("entranceName : " + entranceName, base.gameObject);
            UnityEngine.GameObject entrance = null;
            UnityEngine.GameObject entrances = UnityEngine.GameObject.Find("_GameSceneRoot/Field/Positions/Entrances");
            // The previous-level lookup runs only when prevSceneName is set and contains "Level".
            if (((this._levelScene.Settings != null) && (string.IsNullOrEmpty(this._levelScene.Settings.prevSceneName) == false) && this._levelScene.Settings.prevSceneName.Contains("Level")))
            {
                UnityEngine.Debug.Log("prevLevel : " + this._levelScene.Settings.prevSceneName, base.gameObject);
                for (int i = 0; i < entrances.transform.childCount; i++)
                {
                    // Child names are split on underscores and the first two parts are dropped, so
                    // a child needs at least two parts. For example, "Entrance_Cave_Forest_River"
                    // leaves ["Forest", "River"].
                    var extractEntranceName = new System.Collections.Generic.List<string>(entrances.transform.GetChild(i).name.Split('_'));
                    extractEntranceName.RemoveRange(0, 2);
                    // The second part of the previous scene name is compared; "Level_Forest" gives
                    // "Forest", which matches the example child above.
                    if (extractEntranceName.Contains(this._levelScene.Settings.prevSceneName.Split('_')[1]))
                    {
                        entrance = entrances.transform.GetChild(i).gameObject;
                        break;
                    }
                }
            }

            if ((entrance == null))
            {
                entrance = UnityEngine.GameObject.Find("_GameSceneRoot/Field/Positions/Entrances/" + entranceName);
                // The first-child fallback exists only in debug builds; other builds log the
                // missing entrance and keep entrance as null.
                if (UnityEngine.Debug.isDebugBuild)
                {
                    // A DEBUG sceneParameter takes the first entrance child without the error log
                    // that the general fallback below writes.
                    if (((entrance == null) && (this._levelScene.Settings != null) && string.Equals(this._levelScene.Settings.sceneParameter, "DEBUG")))
                    {
                        entrance = entrances.transform.GetChild(0).gameObject;
                        if ((entrance == null))
                        {
                            UnityEngine.Debug.LogError("Should make entrance in this level as Entrance_xxxxx", base.gameObject);
                        }
                    }

                    if ((entrance == null))
                    {
                        UnityEngine.Debug.LogError("Could not find valid entrance. this is DebugBuild code. please make correct entrance", base.gameObject);
                        entrance = entrances.transform.GetChild(0).gameObject;
                        if ((entrance == null))
                        {
                            UnityEngine.Debug.LogError("Should make entrance in this level as Entrance_xxxxx", base.gameObject);
                        }
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("Could not find valid entrance : " + entranceName, base.gameObject);
                }
            }

            string validEntranceName = (entrance != null) ? entrance.name : entranceName;
            UnityEngine.Debug.Log("entrance : " + validEntranceName, base.gameObject);
            return validEntranceName;
        }

        private void OnLoadGameDataCompleted()
        {
            // Rewrites the level Lua variables from the current scene after game data has finished
            // loading.
            SetDialogueVariableAboutLevel();
        }

        private void OnTimeChanged()
        {
            // The value is consumed once by StartLevelScene and reset there to 0.
            _timeBetweenLevelReadyStartAndEnd = 4f;
        }
    }
}
