/*
 * Runs a paid side-story event as a detour from the main story, using only the event bus and
 * Dialogue System Lua variables to carry state across scenes. Setup subscribes the handlers.
 * Playing an event snapshots the main story's scene, character, position, last quest and date into
 * "JustBeforeIAPQuestEvent" variables, then publishes Start and a scene transition. Returning
 * reads that snapshot back, publishes End or Cancel and calls ClearIAPEventData to blank it, so
 * every read must come before the clear. Going to the main menu mid-event takes a cancel path that
 * changes no scene.
 */
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UniRx;

namespace Welravia
{
    public class IAPEventService : IAPEventServiceBase
    {
		public IAPEventService()
		{

		}

		/// <summary>
		/// Each subscription is tied to this service with DisposeWith, so the handlers stop when
		/// the service is disposed.
		/// </summary>
		public override void Setup()
		{
            base.Setup();

            this.OnEvent<UnlockIAPQuestEventCommand>()
                .Subscribe(OnUnlockIAPQuestEvent)
                .DisposeWith(this);

            // This also catches the Start event that PlayIAPQuestEvent publishes itself, so every
            // play ends in a quest refresh.
            this.OnEvent<IAPQuestEventEvent>().Where(a => a.State == IAPQuestEventState.Start)
                .Subscribe(_ => { OnIAPEventStart(); }).DisposeWith(this);

            // The filter only fires while JHTools reports an active event, so ordinary trips to
            // the main menu skip the cancel logic.
            this.OnEvent<GameStatusChangedEvent>().Where(a => a.Status == GameStatus.GameToMainMenu && JHTools.IsOnIAPQuestEvent())
                .Subscribe(_ => OnIAPEventCancel()).DisposeWith(this);

            this.OnEvent<PlayIAPQuestEventCommand>()
                .Subscribe(PlayIAPQuestEvent)
                .DisposeWith(this);
            
            // IsCanceled chooses whether End or Cancel is published and whether the event's quest
            // state is reset.
            this.OnEvent<ReturnToMainStoryCommand>()
                .Subscribe(a => ReturnToMainStory(a.IsCanceled))
                .DisposeWith(this);
        }

        /// <summary>
        /// The unlock flag is written for every command, debug or not. The popup is queued only
        /// when the unlock did not come from the debug UI.
        /// </summary>
        private void OnUnlockIAPQuestEvent(UnlockIAPQuestEventCommand command)
        {
            DialogueLua.SetQuestField(command.QuestMainName, "IsEventUnlocked", true);

            if (command.ByDebugUI == false)
            {
                // The popup is built here but shown only when the queued action runs. Its Yes
                // button opens the timeline.
                var showModalPopupCommand = new ShowModalPopupCommand()
                {
                    Header = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Unlock_Header),
                    Description = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_IAPEventOpen_Description),
                    YesCallback = () =>
                    {
                        Publish(new OpenTimelineUICommand());
                    },

                    YesDescription = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Move),
                    NoDescription = ResourceManager.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_UI_Popup_Button_Close)
                };

                // Publishing wraps the popup in a normal-status action tagged IAPQuestOpen and
                // queues it, rather than showing the popup at once.
                var normalStatusActionInfo = new NormalStatusActionInfo()
                {
                    NormalStatusActionType = NormalStatusActionType.IAPQuestOpen,
                    Action = new System.Action(() => Publish(showModalPopupCommand))
                };

                Publish(new AddActionToNormalStatusActionCommand()
                {
                    NormalStatusActionInfo = normalStatusActionInfo
                });
            }
        }

        private void PlayIAPQuestEvent(PlayIAPQuestEventCommand command)
        {
            UnityEngine.Debug.Log("iapEventMainName : " + command.IAPQuestEventMainName);

            // This is read before anything changes. It serves both as the saved return scene and
            // as the scene to unload.
            string curSceneName = DialogueLua.GetVariable("CurSceneName").AsString;

            DialogueLua.SetVariable("SceneNameJustBeforeIAPQuestEvent", curSceneName);
            DialogueLua.SetVariable("PlayerCharacterTypeJustBeforeIAPQuestEvent", DialogueLua.GetActorField("Player", "CharacterType").AsString);
            // The position is stored as a Lua variable. ReturnToMainStory reads it back through
            // AsString and ToVector3.
            DialogueLua.SetVariable("PlayerPositionJustBeforeIAPQuestEvent", MMTools.Player.IsoObject.Position);
            DialogueLua.SetVariable("LastQuestMainNameJustBeforeIAPQuestEvent", DialogueLua.GetVariable("LastSavedQuestMainName").AsString);
            DialogueLua.SetVariable("LastQuestFullNameJustBeforeIAPQuestEvent", DialogueLua.GetVariable("LastSavedQuestFullName").AsString);
            DialogueLua.SetVariable("LastQuestDateJustBeforeIAPQuestEvent", DialogueLua.GetVariable("CurQuestDate").AsString);

            DialogueLua.SetVariable("CurIAPQuestEventMainName", command.IAPQuestEventMainName);
            DialogueLua.SetVariable("IsUsingTeatime", false);

            // Entry_1_Level may hold a comma-separated list, and only the first item is used. For
            // example, "3,7" becomes "Level_3".
            string nextSceneName = "Level_" + DialogueLua.GetQuestField(command.IAPQuestEventMainName, "Entry_1_Level").AsString.Split(',')[0];
            
            UnityEngine.Debug.LogFormat("curSceneName : {0}, nextSceneName : {1}", curSceneName, nextSceneName);

            string nextPlayerCharacterType = DialogueLua.GetQuestField(command.IAPQuestEventMainName, "StartPlayerCharacterType").AsString;

            UnityEngine.Debug.Log("nextPlayerCharacterType : " + nextPlayerCharacterType);

            // The order is: close the timeline, announce Start, then change scene. Start triggers
            // OnIAPEventStart's refresh before the new level loads.
            uFrameKernel.EventAggregator.Publish(new CloseTimelineUICommand());

            uFrameKernel.EventAggregator.Publish(new IAPQuestEventEvent()
            {
                IAPQuestEventMainName = command.IAPQuestEventMainName,
                State = IAPQuestEventState.Start
            });

            // The event level loads with a hint screen and records the main-story scene as
            // prevSceneName. The player becomes the quest's StartPlayerCharacterType.
            uFrameKernel.EventAggregator.Publish(new SceneTransitionCommand()
            {
                UnloadSceneName = curSceneName,
                LoadSceneName = nextSceneName,
                LoadingType = LoadingType.Hint,
                IsFadeOut = true,
                SceneSettings = new LevelSceneSettings()
                {
                    prevSceneName = curSceneName,
                    playerCharacterType = MMTools.ConvertStringToEnum<FellowName>(nextPlayerCharacterType),
                }
            });
        }

        /// <summary>
        /// Every snapshot value is read into locals before ClearIAPEventData runs. Reading them
        /// after the clear would give empty scene, character and position values.
        /// </summary>
        private void ReturnToMainStory(bool isCanceled)
        {
            UnityEngine.Debug.Log("ReturnToMainStory");

            string curSceneName = DialogueLua.GetVariable("CurSceneName").AsString;

            string sceneNameJustBeforeIAPQuestEvent = DialogueLua.GetVariable("SceneNameJustBeforeIAPQuestEvent").AsString;

            string playerCharacterTypeJustBeforeIAPQuestEvent = DialogueLua.GetVariable("PlayerCharacterTypeJustBeforeIAPQuestEvent").AsString;

            UnityEngine.Vector3 playerPositionJustBeforeIAPQuestEvent = DialogueLua.GetVariable("PlayerPositionJustBeforeIAPQuestEvent").AsString.ToVector3();

            DialogueLua.SetVariable("CurQuestDate", DialogueLua.GetVariable("LastQuestDateJustBeforeIAPQuestEvent").AsString);

            // The event name is read now because ClearIAPEventData blanks it, and the state event
            // published below still needs it.
            string curIAPQuestEventMainName = DialogueLua.GetVariable("CurIAPQuestEventMainName").AsString;

            ClearIAPEventData(isCanceled);

            if(isCanceled)
            {
                uFrameKernel.EventAggregator.Publish(new IAPQuestEventEvent()
                {
                    IAPQuestEventMainName = curIAPQuestEventMainName,
                    State = IAPQuestEventState.Cancel
                });
            }
            else
            {
                uFrameKernel.EventAggregator.Publish(new IAPQuestEventEvent()
                {
                    IAPQuestEventMainName = curIAPQuestEventMainName,
                    State = IAPQuestEventState.End
                });
            }

            // The player returns to the saved scene at the saved position, as the saved character,
            // behind a black loading screen.
            uFrameKernel.EventAggregator.Publish(new SceneTransitionCommand()
            {
                UnloadSceneName = curSceneName,
                LoadSceneName = sceneNameJustBeforeIAPQuestEvent,
                LoadingType = LoadingType.BlackScreen,
                IsFadeOut = true,
                SceneSettings = new LevelSceneSettings()
                {
                    prevSceneName = curSceneName,
                    playerCharacterType = MMTools.ConvertStringToEnum<FellowName>(playerCharacterTypeJustBeforeIAPQuestEvent),
                    playerPos = playerPositionJustBeforeIAPQuestEvent,
                }
            });
        }

        /// <summary>
        /// On cancel, this sets the event's quest back to Unassigned. In both cases it refreshes
        /// the main quest that was active before the event, then blanks the snapshot variables.
        /// </summary>
        private void ClearIAPEventData(bool isCanceled)
        {
            string lastQuestFullNameJustBeforeIAPEvent = DialogueLua.GetVariable("LastQuestFullNameJustBeforeIAPQuestEvent").AsString;

            UnityEngine.Debug.Log("lastQuestFullNameJustBeforeIAPEvent : " + lastQuestFullNameJustBeforeIAPEvent);
            
            if (isCanceled)
            {
                var curIAPEventMainName = DialogueLua.GetVariable("CurIAPQuestEventMainName").AsString;

                new EventDetailInfo(curIAPEventMainName).SetEventState(QuestState.Unassigned);
            }

            // This check also treats a Lua nil as absent. When no main quest was saved, no refresh
            // is published.
            if(MMTools.IsNullOrEmptyOrNil(lastQuestFullNameJustBeforeIAPEvent) == false)
            {
                this.Publish(new RefreshQuestCommand()
                {
                    Argument = new EventDetailInfo(lastQuestFullNameJustBeforeIAPEvent)
                });
            }

            DialogueLua.SetVariable("IsUsingTeatime", false);
            DialogueLua.SetVariable("CurIAPQuestEventMainName", string.Empty);
            DialogueLua.SetVariable("SceneNameJustBeforeIAPQuestEvent", string.Empty);
            DialogueLua.SetVariable("PlayerCharacterTypeJustBeforeIAPQuestEvent", string.Empty);
            DialogueLua.SetVariable("PlayerPositionJustBeforeIAPQuestEvent", string.Empty);
            DialogueLua.SetVariable("LastQuestMainNameJustBeforeIAPQuestEvent", string.Empty);
            DialogueLua.SetVariable("LastQuestFullNameJustBeforeIAPQuestEvent", string.Empty);
        }

        /// <summary>
        /// A null Argument is used here, unlike the refresh in ClearIAPEventData, which passes the
        /// saved main quest.
        /// </summary>
        private void OnIAPEventStart()
        {
            this.Publish(new RefreshQuestCommand()
            {
                Argument = null
            });
        }

        /// <summary>
        /// No scene transition carries the character on this path, so the Player actor's
        /// CharacterType is restored here by hand. The event name is read before the clear blanks
        /// it, and Cancel is published last.
        /// </summary>
        private void OnIAPEventCancel()
        {
            string playerCharacterTypeJustBeforeIAPQuestEvent = DialogueLua.GetVariable("PlayerCharacterTypeJustBeforeIAPQuestEvent").AsString;
            DialogueLua.SetActorField("Player", "CharacterType", playerCharacterTypeJustBeforeIAPQuestEvent);

            string curIAPEventMainName = DialogueLua.GetVariable("CurIAPQuestEventMainName").AsString;

            ClearIAPEventData(true);

            this.Publish(new IAPQuestEventEvent()
            {
                IAPQuestEventMainName = curIAPEventMainName,
                State = IAPQuestEventState.Cancel
            });
        }
	}
}
