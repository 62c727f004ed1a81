/*
 * Lets the Pixel Crushers Dialogue System's Lua scripts read and change game state: chapter,
 * actors, locations, portals, endings, illustrations and quests, which are called "events" here.
 * OnEnable registers each public method under a Lua name bound to this instance, and OnDisable
 * removes the same names, so dialogue scripts can only reach these methods while the component is
 * enabled. Setters either write Dialogue System Lua data (variables and actor, location and quest
 * fields) or, when a live scene object exists, change its view model. Some setters also publish
 * commands through the inherited Publish. Queries read the same Lua data, the QuestLog or MMTools
 * helpers, and log their arguments.
 */
namespace Welravia
{
    using UnityEngine;
    using PixelCrushers.DialogueSystem;
using UniRx;
    public class BaseDialogueScriptService : BaseDialogueScriptServiceBase
    {
        /// <summary>
        /// Filled in by the uFrame IOC container under the "GameManager" key rather than assigned
        /// in code.
        /// </summary>
        [uFrame.IOC.Inject("GameManager")]
        public GameManagerViewModel gameManager;

        /// <summary>
        /// Tied to the Unity enable/disable cycle, so the Lua functions exist only while this
        /// component is active and are rebound each time it is re-enabled.
        /// </summary>
        private void OnEnable()
        {
            // The lambda is never run; it only lets SymbolExtensions pick out the MethodInfo, so
            // the placeholder arguments do not matter. Numeric parameters are double because Lua
            // numbers arrive as doubles.
            Lua.RegisterFunction("SetChapter", this, SymbolExtensions.GetMethodInfo(() => SetChapter(0d)));
            Lua.RegisterFunction("SetFellow", this, SymbolExtensions.GetMethodInfo(() => SetFellow("", false)));
            Lua.RegisterFunction("SetCharacterUnlocked", this, SymbolExtensions.GetMethodInfo(() => SetCharacterUnlocked("", false)));
            // SetEquip is found by name through reflection rather than through a lambda; GetMethod
            // with only a name finds a public method, and it throws if more than one overload has
            // that name.
            Lua.RegisterFunction("SetEquip", this, typeof(BaseDialogueScriptService).GetMethod("SetEquip"));
            Lua.RegisterFunction("SetObjStatus", this, SymbolExtensions.GetMethodInfo(() => SetObjStatus("","","")));
            Lua.RegisterFunction("SetPortalUnlocked", this, SymbolExtensions.GetMethodInfo(() => SetPortalUnlocked("", false)));
            Lua.RegisterFunction("SetWorldGroupUnlocked", this, SymbolExtensions.GetMethodInfo(() => SetWorldGroupUnlocked("", false)));
            Lua.RegisterFunction("SetLevelGroupUnlocked", this, SymbolExtensions.GetMethodInfo(() => SetLevelGroupUnlocked("", false)));
            Lua.RegisterFunction("DidSeeFirstEnding", this, SymbolExtensions.GetMethodInfo(() => DidSeeFirstEnding()));
            Lua.RegisterFunction("DidSeeSecondEnding", this, SymbolExtensions.GetMethodInfo(() => DidSeeSecondEnding()));
            Lua.RegisterFunction("DidNotSeeFirstEnding", this, SymbolExtensions.GetMethodInfo(() => DidNotSeeFirstEnding()));
            Lua.RegisterFunction("UnlockIllust", this, SymbolExtensions.GetMethodInfo(() => UnlockIllust("")));
            Lua.RegisterFunction("IsChapter", this, SymbolExtensions.GetMethodInfo(() => IsChapter(0)));
            Lua.RegisterFunction("IsFellowAndUnlocked", this, SymbolExtensions.GetMethodInfo(() => IsFellowAndUnlocked("")));
            Lua.RegisterFunction("IsPlayerCharacterType", this, SymbolExtensions.GetMethodInfo(() => IsPlayerCharacterType("")));
            Lua.RegisterFunction("IsOnQuest", this, SymbolExtensions.GetMethodInfo(() => IsOnQuest()));
            Lua.RegisterFunction("IsLevel", this, SymbolExtensions.GetMethodInfo(() => IsLevel(default(string))));
            Lua.RegisterFunction("IsNextLevel", this, SymbolExtensions.GetMethodInfo(() => IsNextLevel(default(string))));

            // Each "Event" function maps an event name directly onto a Dialogue System quest of
            // the same name.
            Lua.RegisterFunction("IsEventUnassigned", this, SymbolExtensions.GetMethodInfo(() => IsEventUnassigned(default(string))));
            Lua.RegisterFunction("IsEventActive", this, SymbolExtensions.GetMethodInfo(() => IsEventActive(default(string))));
            Lua.RegisterFunction("IsEventDone", this, SymbolExtensions.GetMethodInfo(() => IsEventDone(default(string))));
            Lua.RegisterFunction("IsEventEntryUnassigned", this, SymbolExtensions.GetMethodInfo(() => IsEventEntryUnassigned(default(string), default(double))));
            Lua.RegisterFunction("IsEventEntryActive", this, SymbolExtensions.GetMethodInfo(() => IsEventEntryActive(default(string), default(double))));
            Lua.RegisterFunction("IsEventEntryDone", this, SymbolExtensions.GetMethodInfo(() => IsEventEntryDone(default(string), default(double))));
            Lua.RegisterFunction("IsEventUnlocked", this, SymbolExtensions.GetMethodInfo(() => IsEventUnlocked(default(string))));
            Lua.RegisterFunction("IsLastEvent", this, SymbolExtensions.GetMethodInfo(() => IsLastEvent(default(string), default(double))));
            Lua.RegisterFunction("SetEventDone", this, SymbolExtensions.GetMethodInfo(() => SetEventDone(default(string))));
        }

        private void OnDisable()
        {
            // Every name here must match a name registered in OnEnable, so adding a Lua function
            // means editing both lists.
            Lua.UnregisterFunction("SetChapter");
            Lua.UnregisterFunction("SetFellow");
            Lua.UnregisterFunction("SetCharacterUnlocked");
            Lua.UnregisterFunction("SetEquip");
            Lua.UnregisterFunction("SetObjStatus");
            Lua.UnregisterFunction("SetPortalUnlocked");
            Lua.UnregisterFunction("SetWorldGroupUnlocked");
            Lua.UnregisterFunction("SetLevelGroupUnlocked");
            Lua.UnregisterFunction("DidSeeFirstEnding");
            Lua.UnregisterFunction("DidSeeSecondEnding");
            Lua.UnregisterFunction("DidNotSeeFirstEnding");
            Lua.UnregisterFunction("UnlockIllust");
            Lua.UnregisterFunction("IsChapter");
            Lua.UnregisterFunction("IsFellowAndUnlocked");
            Lua.UnregisterFunction("IsPlayerCharacterType");
            Lua.UnregisterFunction("IsOnQuest");
            Lua.UnregisterFunction("IsLevel");
            Lua.UnregisterFunction("IsNextLevel");

            Lua.UnregisterFunction("IsEventUnassigned");
            Lua.UnregisterFunction("IsEventActive");
            Lua.UnregisterFunction("IsEventDone");
            Lua.UnregisterFunction("IsEventEntryUnassigned");
            Lua.UnregisterFunction("IsEventEntryActive");
            Lua.UnregisterFunction("IsEventEntryDone");
            Lua.UnregisterFunction("IsEventUnlocked");
            Lua.UnregisterFunction("IsLastEvent");
            Lua.UnregisterFunction("SetEventDone");
        }

        public void SetWorldGroupUnlocked(string worldGroupName, bool isUnlocked)
        {
            Debug.LogFormat("worldGroupName : {0}, isUnlocked : {1}", worldGroupName, isUnlocked);
            // Location names use the prefix "WorldGroup" with no separator, so a Lua argument of
            // "Forest" becomes the location "WorldGroupForest"; level groups use "LevelGroup_"
            // instead.
            worldGroupName = "WorldGroup" + worldGroupName;
            DialogueLua.SetLocationField(worldGroupName, "IsUnlocked", isUnlocked);
            // Queues an on-screen message showing the location's localized name, and does so
            // whether isUnlocked is true or false.
            this.Publish(new EnqueueGameMessageCommand()
            {
                MessageInfo = new GameMessageInfo()
                {
                    MessageType = GameMessageType.WorldGroup,
                    Message = DialogueManager.MasterDatabase.GetLocation(worldGroupName).LocalizedName,
                }
            });


        }

        public void SetLevelGroupUnlocked(string levelGroupName, bool isUnlocked)
        {
            Debug.LogFormat("levelGroupName : {0}, isUnlocked : {1}", levelGroupName, isUnlocked);
            // An argument of "A" addresses the location "LevelGroup_A".
            levelGroupName = "LevelGroup_" + levelGroupName;
            DialogueLua.SetLocationField(levelGroupName, "IsUnlocked", isUnlocked);
            // Publishes a map new-notice command before the game message, again regardless of the
            // isUnlocked value.
            Publish(default(ShowMapNewNoticeCommand));

            this.Publish(new EnqueueGameMessageCommand()
            {
                MessageInfo = new GameMessageInfo()
                {
                    MessageType = GameMessageType.LevelGroup,
                    Message = DialogueManager.MasterDatabase.GetLocation(levelGroupName).LocalizedName,
                }
            });
        }

        public void SetObjStatus(string objType, string objName, string status)
        {
            Debug.Log("[SetObjStatus]");

            Debug.LogFormat("objType : {0}, objName : {1}, status : {2}", objType, objName, status);
            // Compares the actor's stored Lua "Status" with the requested one, and only acts when
            // they differ; a repeated call with the same status changes nothing.
            Lua.Result result = DialogueLua.GetActorField(objName, "Status");
            if (string.Equals(result.AsString, status))
            {
                Debug.LogWarning("Same status! terminate function.");
            }
            else
            {

                // objType must parse as an ObjectType name; the live object is then looked up by
                // type and name.
                GameObject obj = MMTools.GetObject(MMTools.ConvertStringToEnum<ObjectType>(objType), objName);
                if (obj == null)
                {
                    Debug.LogWarning("Could not find obj : " + obj);
                    // With no live object in the scene, the status is only recorded in the actor's
                    // Lua field, so it is there when the object is next read from Lua.
                    DialogueLua.SetActorField(objName, "Status", status);
                }
                else
                {
                    // With a live object, the status goes to its view model as an ObjectStatus
                    // enum; this branch does not write the Lua field itself.
                    obj.GetComponent<BaseObjectView>().BaseObject.ObjectStatus = MMTools.ConvertStringToEnum<ObjectStatus>(status);
                }
            }

        }

        public void SetFellow(string characterName, bool isFellow)
        {
            Debug.Log("[SetFellow]");
            Debug.LogFormat("characterName : {0}, isFellow: {1}", characterName, isFellow);
            // The actor's "IsPlayer" field marks a fellow; IsFellowAndUnlocked reads it back
            // together with "IsUnlocked".
            DialogueLua.SetActorField(characterName, "IsPlayer", isFellow);

        }
        public void SetCharacterUnlocked(string characterName, bool isUnlocked)
        {
            Debug.Log("[SetCharacterUnlocked]");
            Debug.LogFormat("characterName : {0}, isUnlocked: {1}", characterName, isUnlocked);
            DialogueLua.SetActorField(characterName, "IsUnlocked", isUnlocked);

        }

        public void SetChapter(double chapter)
        {
            Debug.Log("[SetChapter] " + chapter);
            // The chapter is stored as a Lua number, and "IsChapterChanged" is set to true on
            // every call, even when the chapter stays the same.
            DialogueLua.SetVariable("Chapter", chapter);
            DialogueLua.SetVariable("IsChapterChanged", true);
        }

        public void SetPortalUnlocked(string portalName, bool isUnlocked)
        {
            Debug.Log("[SetPortalUnlocked]");
            Debug.LogFormat("portalName : {0}, isUnlocked : {1}", portalName, isUnlocked);
            GameObject portalObj = MMTools.GetObject(ObjectType.Portal, portalName);
            // The Unity object bool conversion is false both for null and for a destroyed object,
            // so either case falls through to the Lua fallback.
            if (portalObj)
            {
                portalObj.GetComponent<BasePortalView>().BasePortal.IsUnlocked = isUnlocked;
            }
            else
            {
                // With no portal in the scene, unlocking is recorded in a Lua actor field named
                // after the portal.
                DialogueLua.SetActorField(portalName, "IsUnlocked", isUnlocked);
            }
        }

        public bool DidSeeFirstEnding()
        {
            Debug.Log("[DidSeeFirstEnding]");
            return MMTools.DidSeeFirstEnding();
        }
        public bool DidSeeSecondEnding()
        {
            Debug.Log("[DidSeeSecondEnding]");
            return MMTools.DidSeeSecondEnding();
        }

        public bool DidNotSeeFirstEnding()
        {
            return MMTools.DidNotSeeFirstEnding();
        }

        public void UnlockIllust(string illustID)
        {
            Debug.Log("illustID : " + illustID);
            // The illustration unlock is not applied here; it is handed off as a command carrying
            // only the ID.
            UnlockIllustCommand command = new UnlockIllustCommand();
            command.IllustID = illustID;
            Publish(command);

        }

        public bool IsChapter(double chapter)
        {
            Debug.Log("phase : " + chapter);
            // The stored chapter is read as an int and then compared with the double argument. A
            // stored 2 matches IsChapter(2), but a fractional argument such as 2.5 can never
            // match.
            return DialogueLua.GetVariable("Chapter").AsInt == chapter;
        }

        public bool IsPlayerCharacterType(string playerCharacterType)
        {
            Debug.Log("[IsPlayerCharacterType] " + playerCharacterType);

            // Reads the "CharacterType" field of the actor literally named "Player"; string.Equals
            // does a case-sensitive ordinal comparison.
            string curPlayerCharacterType = DialogueLua.GetActorField("Player", "CharacterType").AsString;
            return string.Equals(curPlayerCharacterType, playerCharacterType);
        }

        public bool IsFellowAndUnlocked(string actorName)
        {
            Debug.Log("[IsFellowAndUnlocked] " + actorName);
            Lua.Result result = DialogueLua.GetActorField(actorName, "IsPlayer");
            // Both flags must be true; if "IsPlayer" is false, the "IsUnlocked" field is not read
            // at all.
            return result.AsBool && DialogueLua.GetActorField(actorName, "IsUnlocked").AsBool;
        }

        public bool IsOnQuest()
        {
            Debug.Log("[IsOnQuest]");
            return MMTools.GameManager.EventManager.QuestManager.IsOnQuest;
        }

        public bool IsLevel(string levelName)
        {
            Debug.Log("levelName : " + levelName);
            // Compares the Lua variable "CurLevelName" exactly, including case, with the argument.
            var curLevelName = DialogueLua.GetVariable("CurLevelName").AsString;
            return string.Equals(curLevelName, levelName);
        }

        public bool IsNextLevel(string nextLevel)
        {
            Debug.Log("nextLevel : " + nextLevel);

            // The next level is known only while an object tagged "LoadingScene" exists; otherwise
            // the check logs an error and answers false.
            var loadingSceneComponent = GameObject.FindWithTag("LoadingScene");
            if (loadingSceneComponent == null)
            {
                Debug.LogError("Could not find loadingScene");
                return false;
            }
            var scene = loadingSceneComponent.GetComponent<LoadingScene>();
            // Any next scene name without "Level_" in it counts as "not a level" and gives false.
            if (!scene.Settings.nextSceneName.Contains("Level_"))
            {
                Debug.LogError("This is not level scene : " + scene.Settings.nextSceneName);
                return false;
            }
            // Takes the segment after the first underscore, so "Level_Forest" gives "Forest", and
            // "Level_Forest_2" also gives "Forest".
            string parsedLevelName = scene.Settings.nextSceneName.Split('_')[1];
            Debug.LogFormat("parsedLevelName : {0}, nextLevel : {1}", parsedLevelName, nextLevel);
            return string.Equals(parsedLevelName, nextLevel);
        }


        
        public bool IsEventUnassigned(string eventName)
        {
            // The quest state is queried twice, once for the log and once for the result.
            Debug.LogFormat("eventName : {0}, Unassigned : {1}", eventName, QuestLog.IsQuestUnassigned(eventName));
            return QuestLog.IsQuestUnassigned(eventName);
        }

        public bool IsEventActive(string eventName)
        {
            Debug.LogFormat("eventName : {0}", eventName);
            return QuestLog.IsQuestActive(eventName);
        }

        public bool IsEventDone(string eventName)
        {
            Debug.LogFormat("eventName : {0}", eventName);
            return QuestLog.IsQuestSuccessful(eventName);
        }

        public bool IsEventEntryActive(string eventName, double entryNum)
        {
            Debug.LogFormat("eventName : {0}, entryNum : {1}", eventName, entryNum);
            // entryNum is truncated by the int cast, so 2.9 checks entry 2.
            return QuestLog.GetQuestEntryState(eventName, (int)entryNum) == QuestState.Active;
        }

        public bool IsEventEntryUnassigned(string eventName, double entryNum)
        {
            Debug.LogFormat("eventName : {0}, entryNum : {1}", eventName, entryNum);
            return QuestLog.GetQuestEntryState(eventName, (int)entryNum) == QuestState.Unassigned;
        }

        public bool IsEventEntryDone(string eventName, double entryNum)
        {
            Debug.LogFormat("eventName : {0}, entryNum : {1}", eventName, entryNum);
            // Only the Success state counts as done; a failed entry returns false.
            return QuestLog.GetQuestEntryState(eventName, (int)entryNum) == QuestState.Success;
        }

        public bool IsEventUnlocked(string eventName)
        {
            Debug.Log("eventNum : " + eventName);
            // Reads a custom quest field "IsEventUnlocked" from Lua rather than a quest state.
            return DialogueLua.GetQuestField(eventName, "IsEventUnlocked").AsBool;
        }

        /// <summary>
        /// Determine it is last in the event detail info
        /// </summary>
        public bool IsLastEvent(string eventMainName, double entryNum)
        {
            Debug.Log("IsLastEvent");

            Debug.LogFormat("eventMainName : {0}, entryNum : {1}", eventMainName, entryNum);
            // The last saved quest is kept as a single full-name string in the Lua variable
            // "LastSavedQuestFullName", which EventDetailInfo splits into a main name and an entry
            // number.
            var lastSavedQuestFullName = DialogueLua.GetVariable("LastSavedQuestFullName").AsString;
            Debug.Log("lastSavedQuestFullName : " + lastSavedQuestFullName);

            // No saved quest yet means no event can be the last one.
            if (string.IsNullOrEmpty(lastSavedQuestFullName))
            {
                Debug.Log("lastSavedQuestFullName is nulll or empty");
                return false;
            }
            EventDetailInfo detailInfo = new EventDetailInfo(lastSavedQuestFullName);
            // Both parts must match: the main name by ordinal string comparison and the entry
            // number by numeric equality with the double argument.
            return string.Equals(detailInfo.MainName, eventMainName) && detailInfo.EntryNum == entryNum;
        }



        public void SetEventDone(string eventName)
        {
            Debug.Log("SetEventDone");
            
            // Marks the whole quest as Success through QuestLog, which is what IsEventDone checks
            // afterward.
            QuestLog.SetQuestState(eventName, QuestState.Success);
        }
    }
}
