/*
 * Indexes the Dialogue System master database's items by their integer game-order fields and
 * answers ordering questions about the story. It finds the previous or next quest while skipping
 * IAP and experiment-journal quests, finds the span of events that belongs to one quest, picks the
 * next quest entry to play, and resets a quest's events. The static constructor fills three
 * dictionaries once, so DialogueManager.MasterDatabase must be loaded before any method or
 * non-const field is first touched; reading the string constants alone does not trigger it. The
 * walking methods index those dictionaries directly and expect order keys to run from 1 to the
 * dictionary's count with no gaps.
 */
using Welravia;
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using UnityEngine;

public static class DSHelper {
    #region const

    //events
    public const string DS_EVENT_IS_COMPLETED_AT_LEAST_ONCE = "IsCompletedAtLeastOnce";
    public const string DS_EVENT_ENTRY_COMPLETED_AT_LEAST_ONCE_LIST = "EntryCompletedAtLeastOnceList";

    public const string DS_EVENT_IS_EVENT_UNLOCKED = "IsEventUnlocked";
    public const string DS_EVENT_START_PLAYER_CHARACTER_TYPE = "StartPlayerCharacterType";

    //variables
    //variable just before tutorial iap quest event
    public const string DS_VARIABLE_SCENE_NAME_JUST_BEFORE_IAP_QUEST_EVENT = "SceneNameJustBeforeIAPQuestEvent";
    public const string DS_VARIABLE_PLAYER_CHARACTER_TYPE_JUST_BEFORE_IAP_QUEST_EVENT = "PlayerCharacterTypeJustBeforeIAPQuestEvent";
    public const string DS_VARIABLE_PLAYER_POSITION_JUST_BEFORE_IAP_QUEST_EVENT = "PlayerPositionJustBeforeIAPQuestEvent";
    public const string DS_VARIABLE_LAST_QUEST_MAIN_NAME_JUST_BEFORE_IAP_QUEST_EVENT = "LastQuestMainNameJustBeforeIAPQuestEvent";
    public const string DS_VARIABLE_LAST_QUEST_FULL_NAME_JUST_BEFORE_IAP_QUEST_EVENT = "LastQuestFullNameJustBeforeIAPQuestEvent";
    public const string DS_VARIABLE_LAST_QUEST_MAIN_NAME_EXCEPT_EXPERIMENT_JOURNAL_JUST_BEFORE_IAP_QUEST_EVENT = "LastQuestMainNameExceptExperimentJournalJustBeforeIAPQuestEvent";
    public const string DS_VARIABLE_LAST_QUEST_FULL_NAME_EXCEPT_EXPERIMENT_JOURNAL_JUST_BEFORE_IAP_QUEST_EVENT = "LastQuestFullNameExceptExperimentJournalJustBeforeIAPQuestEvent";
    public const string DS_VARIABLE_LAST_QUEST_DATE_JUST_BEFORE_IAP_QUEST_EVENT = "LastQuestDateJustBeforeIAPQuestEvent";

    //variable for current iap event
    public const string DS_VARIABLE_CUR_IAP_QUEST_EVENT_MAIN_NAME = "CurIAPQuestEventMainName";

    //variable for fast travel event
    public const string DS_VARIABLE_PREV_SCENE_NAME = "PrevSceneName";
    public const string DS_VARIABLE_CUR_SCENE_NAME = "CurSceneName";
    public const string DS_VARIABLE_CUR_LEVEL_NAME = "CurLevelName";
    public const string DS_VARIABLE_CUR_LEVEL_GROUP_NAME = "CurLevelGroupName";
    public const string DS_VARIABLE_CUR_WORLD_GROUP_NAME = "CurWorldGroupName";
    public const string DS_VARIABLE_CUR_QUEST_DATE = "CurQuestDate";

    //variable for dialogue event
    public const string DS_VARIABLE_DIALOGUE_TIME_SCALE = "DialogueTimeScale";

    public const string DS_VARIABLE_IS_CHAPTER_CHANGED = "IsChapterChanged";

    //variables for last saved variable
    public const string DS_VARIABLE_LAST_SAVED_SCENE_NAME = "LastSavedSceneName";
    public const string DS_VARIABLE_LAST_SAVED_PLAYER_POSITION = "LastSavedPlayerPosition";
    public const string DS_VARIABLE_LAST_SAVED_QUEST_MAIN_NAME = "LastSavedQuestMainName";
    /// <summary>
    /// GetNextQuestFullName reads this to decide where play continues.
    /// </summary>
    public const string DS_VARIABLE_LAST_SAVED_QUEST_FULL_NAME = "LastSavedQuestFullName";
    public const string DS_VARIABLE_LAST_SAVED_QUEST_MAIN_NAME_EXCEPT_EXPERIMENT_JOURNAL = "LastSavedQuestMainNameExceptExperimentJournal";
    public const string DS_VARIABLE_LAST_SAVED_QUEST_FULL_NAME_EXCEPT_EXPERIMENT_JOURNAL = "LastSavedQuestFullNameExceptExperimentJournal";
    #endregion

    /// <summary>
    /// Holds quest items keyed by QuestGameOrder; the Prev/Next quest walkers index it directly.
    /// </summary>
    private static Dictionary<int, Item> _itemInOrderOfQuestDict = new Dictionary<int, Item>();
    /// <summary>
    /// Holds Quest, Direction, LevelChange and Minigame items keyed by EventGameOrder, one
    /// numbering shared by all of them. An event that carries a QuestGameOrder field marks where a
    /// quest's run of events begins.
    /// </summary>
    private static Dictionary<int, Item> _itemInOrderOfEventDict = new Dictionary<int, Item>();
    /// <summary>
    /// Holds the same quest items under the same key as the quest dictionary, filled after sorting
    /// by QuestGameOrder; GetNextQuestFullName walks it.
    /// </summary>
    private static Dictionary<int, Item> _questInOrderOfGameDict = new Dictionary<int, Item>();

    /// <summary>
    /// Runs once, on first access to a method or static field, and reads the master database as it
    /// is at that moment; items added later are not indexed.
    /// </summary>
    static DSHelper() {
        BuildItemInOrderOfEventDict();
        BuildItemInOrderOfQuestDict();
        BuildQuestInOrderOfGameDict();
    }

    private static void BuildItemInOrderOfEventDict() {
        List<Item> items = new List<Item>();
        // Matching is by substring, so any item whose name merely contains one of these words is
        // included.
        items = DialogueManager.MasterDatabase.items.FindAll(item =>
            item.Name.Contains("Quest") || item.Name.Contains("Direction") || item.Name.Contains("LevelChange") || item.Name.Contains("Minigame"));
        for (int i = 0; i < items.Count; i++) {
            // Items without an event order are left out of the event sequence entirely.
            if (!items[i].FieldExists("EventGameOrder")) {
                continue;
            }
            int eventGameOrder = items[i].LookupInt("EventGameOrder");
            // On a duplicate order the first item found is kept and the later one is only logged.
            if (!_itemInOrderOfEventDict.ContainsKey(eventGameOrder)) {
                _itemInOrderOfEventDict.Add(eventGameOrder, items[i]);
            } else {
                Debug.LogError("same key exists in itemInOrderOfEventDict. eventGameOrder : " + eventGameOrder);
            }
        }
    }

    private static void BuildItemInOrderOfQuestDict() {
        List<Item> items = new List<Item>();
        items = DialogueManager.MasterDatabase.items.FindAll(item => item.Name.Contains("Quest"));
        for (int i = 0; i < items.Count; i++) {
            // Unlike the event build, there is no FieldExists check here: every Quest-named item
            // is expected to carry QuestGameOrder.
            int questGameOrder = items[i].LookupInt("QuestGameOrder");
            if (!_itemInOrderOfQuestDict.ContainsKey(questGameOrder)) {
                _itemInOrderOfQuestDict.Add(items[i].LookupInt("QuestGameOrder"), items[i]);
            } else {
                Debug.LogError("same key exists in itemInOrderOfQuestDict. questGameOrder : " + questGameOrder);
            }
        }
    }

    private static void BuildQuestInOrderOfGameDict() {
        List<Item> quests = new List<Item>();
        quests = DialogueManager.MasterDatabase.items.FindAll(item => item.Name.Contains("Quest"));
        quests.Sort((a, b) => a.LookupInt("QuestGameOrder").CompareTo(b.LookupInt("QuestGameOrder")));
        for (int i = 0; i < quests.Count; i++) {
            int questGameOrder = quests[i].LookupInt("QuestGameOrder");
            if (!_questInOrderOfGameDict.ContainsKey(questGameOrder)) {
                _questInOrderOfGameDict.Add(questGameOrder, quests[i]);
            } else {
                Debug.LogError("same key exists in questInOrderOfGameDict. questGameOrder : " + questGameOrder);
            }
        }
    }

    /// <summary>
    /// Logs and returns null for an order that was never indexed, including the 0 that the
    /// Prev/Next walkers return when nothing qualifies.
    /// </summary>
    public static Item GetItemByQuestGameOrder(int questGameOrder) {
        if (_itemInOrderOfQuestDict.ContainsKey(questGameOrder)) {
            return _itemInOrderOfQuestDict[questGameOrder];
        }
        Debug.LogError("this questGameOrder doesnt exist in itemInOrderOfQuestDict. questGameOrder : " + questGameOrder);
        return null;
    }

    public static Item GetItemByEventGameOrder(int eventGameOrder) {
        if (_itemInOrderOfEventDict.ContainsKey(eventGameOrder)) {
            return _itemInOrderOfEventDict[eventGameOrder];
        }
        Debug.LogError("this eventGameOrder doesnt exist in itemInOrderOfEventDict. eventGameOrder : " + eventGameOrder);
        return null;
    }

    /// <summary>
    /// Walks backward from the event just before eventGameOrder down to 1. It returns the
    /// QuestGameOrder of the first event that carries one, which is the quest whose run contains
    /// that earlier position, or 0 if none does. Example: from event 5, if event 4 lacks the field
    /// and event 3 has QuestGameOrder 2, the result is 2. A missing key in that range throws
    /// KeyNotFoundException.
    /// </summary>
    public static int GetPrevQuestGameOrder(int eventGameOrder) {
        int prevQuestGameOrder = 0;
        for (int i = eventGameOrder - 1; i >= 1; i--) {
            if (_itemInOrderOfEventDict[i].FieldExists("QuestGameOrder")) {
                prevQuestGameOrder = _itemInOrderOfEventDict[i].LookupInt("QuestGameOrder");
                break;
            }
        }
        return prevQuestGameOrder;
    }

    /// <summary>
    /// Unlike GetPrevQuestGameOrder, this returns the loop index itself, because quest keys are
    /// QuestGameOrder values. Example: from 6, with quest 5 flagged IsIAPEvent and quest 4 not
    /// flagged, it returns 4; it returns 0 if every earlier quest is IAP.
    /// </summary>
    public static int GetPrevQuestGameOrderExceptIAPQuest(int questGameOrder) {
        int prevQuestGameOrder = 0;
        for (int i = questGameOrder - 1; i >= 1; i--) {
            if (!_itemInOrderOfQuestDict[i].LookupBool("IsIAPEvent")) {
                prevQuestGameOrder = i;
                break;
            }
        }
        return prevQuestGameOrder;
    }

    /// <summary>
    /// Uses the same walk but also skips quests flagged IsExperimentJournal; both flags are read
    /// from the database item, not from Lua.
    /// </summary>
    public static int GetPrevQuestGameOrderExceptIAPQuestAndExperimentJournal(int questGameOrder) {
        int prevQuestGameOrder = 0;
        for (int i = questGameOrder - 1; i >= 1; i--) {
            if (!_itemInOrderOfQuestDict[i].LookupBool("IsIAPEvent") && !_itemInOrderOfQuestDict[i].LookupBool("IsExperimentJournal")) {
                prevQuestGameOrder = i;
                break;
            }
        }
        return prevQuestGameOrder;
    }

    /// <summary>
    /// When no earlier quest qualifies, the walker returns 0, so this logs an error and returns
    /// null unless some quest has order 0.
    /// </summary>
    public static Item GetPrevItemInOrderOfQuestExceptIAPQuest(int questGameOrder) {
        int prevQuestGameOrder = GetPrevQuestGameOrderExceptIAPQuest(questGameOrder);
        return GetItemByQuestGameOrder(prevQuestGameOrder);
    }

    public static Item GetPrevItemInOrderOfQuestExceptIAPQuestAndExperimentJournal(int questGameOrder) {
        int prevQuestGameOrder = GetPrevQuestGameOrderExceptIAPQuestAndExperimentJournal(questGameOrder);
        return GetItemByQuestGameOrder(prevQuestGameOrder);
    }

    /// <summary>
    /// This forward counterpart scans up to the dictionary's count, so it relies on quest orders
    /// being exactly 1..Count; it returns 0 when no later quest qualifies.
    /// </summary>
    public static int GetNextQuestGameOrderExceptIAPQuestEvent(int questGameOrder) {
        int nextQuestGameOrder = 0;
        for (int i = questGameOrder + 1; i <= _itemInOrderOfQuestDict.Count; i++) {
            if (!_itemInOrderOfQuestDict[i].LookupBool("IsIAPEvent")) {
                nextQuestGameOrder = i;
                break;
            }
        }
        return nextQuestGameOrder;
    }

    public static int GetNextQuestGameOrderExceptIAPQuestAndExperimentJournal(int questGameOrder) {
        int nextQuestGameOrder = 0;
        for (int i = questGameOrder + 1; i <= _itemInOrderOfQuestDict.Count; i++) {
            if (!_itemInOrderOfQuestDict[i].LookupBool("IsIAPEvent") && !_itemInOrderOfQuestDict[i].LookupBool("IsExperimentJournal")) {
                nextQuestGameOrder = i;
                break;
            }
        }
        return nextQuestGameOrder;
    }

    public static Item GetNextItemInOrderOfQuestExceptIAPQuestAndExperimentJournal(int questGameOrder) {
        int nextQuestGameOrder = GetNextQuestGameOrderExceptIAPQuestAndExperimentJournal(questGameOrder);
        return GetItemByQuestGameOrder(nextQuestGameOrder);
    }

    /// <summary>
    /// Takes the quest's order from its runtime Lua quest field rather than the database item, then
    /// delegates to the int overload.
    /// </summary>
    public static Item GetNextItemInOrderOfQuestExceptIAPQuestAndExperimentJournal(string questMainName) {
        int questGameOrder = DialogueLua.GetQuestField(questMainName, "QuestGameOrder").AsInt;
        return GetNextItemInOrderOfQuestExceptIAPQuestAndExperimentJournal(questGameOrder);
    }

    /// <summary>
    /// Scans forward until the next event that carries QuestGameOrder, the start of the next quest,
    /// and returns the event just before it. If no later quest starts, it returns the final event
    /// order. Example: a quest starting at event 3, with events 4 and 5 lacking the field and event
    /// 6 having it, gives 5.
    /// </summary>
    public static int GetLastEventGameOrderInQuest(int eventGameOrder) {
        for (int i = eventGameOrder + 1; i <= _itemInOrderOfEventDict.Count; i++) {
            if (_itemInOrderOfEventDict[i].FieldExists("QuestGameOrder")) {
                return i - 1;
            }
        }
        return _itemInOrderOfEventDict.Count;
    }

    /// <summary>
    /// Works out which quest entry play continues with, starting from the last saved quest full
    /// name; returns empty when nothing is saved.
    /// </summary>
    public static string GetNextQuestFullName() {
        string lastSavedQuestFullName = DialogueLua.GetVariable(DS_VARIABLE_LAST_SAVED_QUEST_FULL_NAME).AsString;
        if (MMTools.IsNullOrEmptyOrNil(lastSavedQuestFullName)) {
            return string.Empty;
        }
        EventDetailInfo eventDetailInfo = new EventDetailInfo(lastSavedQuestFullName);
        string nextQuestFullName = null;
        // A finished quest moves on to entry 1 of the next quest in game order that is neither an
        // experiment journal nor IAP. Here those flags come from Lua quest fields, and if no later
        // quest qualifies the result stays null.
        if (eventDetailInfo.IsCompleted()) {
            int startQuestGameOrder = DialogueLua.GetQuestField(eventDetailInfo.MainName, "QuestGameOrder").AsInt + 1;
            for (int i = startQuestGameOrder; i <= _questInOrderOfGameDict.Count; i++) {
                string questName = _questInOrderOfGameDict[i].Name;
                bool isExperimentJournal = DialogueLua.GetQuestField(questName, "IsExperimentJournal").AsBool;
                bool isIAPEvent = DialogueLua.GetQuestField(questName, "IsIAPEvent").AsBool;
                if (!isExperimentJournal && !isIAPEvent) {
                    nextQuestFullName = questName + "_1";
                    break;
                }
            }
        } else {
            // An unfinished quest continues at its first Unassigned entry. Example: with entries 1
            // and 2 set and entry 3 Unassigned, the result is MainName_3.
            int nextEntryNum = -1;
            for (int i = 1; i <= eventDetailInfo.EntrySize; i++) {
                if (eventDetailInfo.GetEventEntryState(i) == QuestState.Unassigned) {
                    nextEntryNum = i;
                    break;
                }
            }
            // An unfinished quest with no Unassigned entry is treated as impossible and yields an
            // empty string.
            if (nextEntryNum == -1) {
                Debug.LogError("Should not occur!!. nextEntryNum is -1");
                return string.Empty;
            }
            nextQuestFullName = eventDetailInfo.MainName + "_" + nextEntryNum;
        }
        return nextQuestFullName;
    }

    /// <summary>
    /// Sets every entry and the state of each event back to Unassigned, from the quest's
    /// EventGameOrder through the last event of its run. This covers the quest item and the
    /// Direction, LevelChange and Minigame items that follow it in event order.
    /// </summary>
    public static void ResetAllEventsInQuest(string QuestMainName) {
        Debug.Log("ResetAllEventsInQuest. QuestMainName : " + QuestMainName);
        int targetEventGameOrder = DialogueLua.GetQuestField(QuestMainName, "EventGameOrder").AsInt;
        int targetLastEventGameOrderInQuest = GetLastEventGameOrderInQuest(targetEventGameOrder);
        Debug.LogFormat("targetEventGameOrder : {0}, targetLastEventGameOrderInQuest : {1}", targetEventGameOrder, targetLastEventGameOrderInQuest);
        for (int i = targetEventGameOrder; i <= targetLastEventGameOrderInQuest; i++) {
            Item item = GetItemByEventGameOrder(i);
            Debug.LogFormat("{0} - {1}", i, item.Name);
            int entryCount = QuestLog.GetQuestEntryCount(item.Name);
            if (entryCount > 0) {
                for (int entryNum = 1; entryNum <= entryCount; entryNum++) {
                    QuestLog.SetQuestEntryState(item.Name, entryNum, QuestState.Unassigned);
                }
            }
            QuestLog.SetQuestState(item.Name, QuestState.Unassigned);
        }
    }
}
