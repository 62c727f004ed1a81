/*
 * Wraps one quest in the dialogue quest log and reads or writes its overall state and its
 * per-entry states there. The constructor parses the quest name and caches quest fields once,
 * while the state methods always query the live log. SetEventEntryState keeps the overall state in
 * step with the entries, and SetEventState can in turn overwrite every entry.
 */
using System;

namespace Welravia {
    public class EventDetailInfo : EventDetailInfoBase {
        private string _iapEventKey;
        private bool _isIAPEvent;
        private bool _isExperimentJournal;

        /// <summary>
        /// Example: "Quest_5_2" gives EventNum 5, EntryNum 2, MainName "Quest_5" and FullName
        /// "Quest_5_2", while "Quest_5" gives EntryNum 0. A name with fewer than two parts, or a
        /// non-numeric number, throws. Every log lookup uses MainName, so the entry part never
        /// affects them.
        /// </summary>
        public EventDetailInfo(string questName) {
            string[] split = questName.Split('_');
            EventType = MMTools.ConvertStringToEnum<EventType>(split[0]);
            EventNum = int.Parse(split[1]);
            EntryNum = split.Length > 2 ? int.Parse(split[2]) : 0;
            MainName = split[0] + "_" + EventNum;
            FullName = MainName + "_" + EntryNum;
            EventProgressType = MMTools.ConvertStringToEnum<EventProgressType>(PixelCrushers.DialogueSystem.DialogueLua.GetQuestField(MainName, "EventProgressType").AsString);
            EntrySize = PixelCrushers.DialogueSystem.QuestLog.GetQuestEntryCount(MainName);
            _isIAPEvent = PixelCrushers.DialogueSystem.DialogueLua.GetQuestField(MainName, "IsIAPEvent").AsBool;
            _iapEventKey = _isIAPEvent ? "NC_IAP_" + MainName : string.Empty;
            _isExperimentJournal = PixelCrushers.DialogueSystem.DialogueLua.GetQuestField(MainName, "Chapter").AsInt == 100;
        }

        /// <summary>
        /// Rebuilds FullName so that it matches the new EntryNum; the quest log is not changed.
        /// </summary>
        public void SetEntryNum(int entryNum) {
            EntryNum = entryNum;
            FullName = MainName + "_" + EntryNum;
        }
        
        /// <summary>
        /// Linear and Parallel quests need every entry in Success, while ConditionalParallel and
        /// Optional quests only need the last entry, number EntrySize, in Success. A quest of any
        /// other progress type never counts as completed.
        /// </summary>
        public bool IsCompleted() {
            if (EventProgressType == EventProgressType.Linear || EventProgressType == EventProgressType.Parallel) {
                return GetCompletedEntryCount() == EntrySize;
            }
            return (EventProgressType == EventProgressType.ConditionalParallel || EventProgressType == EventProgressType.Optional) && GetEventEntryState(EntrySize) == PixelCrushers.DialogueSystem.QuestState.Success;
        }

        public bool IsEndingEvent() {
            return (string.Equals(MainName, "Quest_17") || string.Equals(MainName, "Quest_105")) && IsCompleted();
        }

        public PixelCrushers.DialogueSystem.QuestState GetEventState() {
            return PixelCrushers.DialogueSystem.QuestLog.GetQuestState(MainName);
        }

        public PixelCrushers.DialogueSystem.QuestState GetEventEntryState(int entryNum) {
            return PixelCrushers.DialogueSystem.QuestLog.GetQuestEntryState(MainName, entryNum);
        }

        /// <summary>
        /// Unassigned and Success are also written to every entry from 1 to EntrySize, which resets
        /// or finishes the whole quest. Other states leave the entries unchanged.
        /// </summary>
        public void SetEventState(PixelCrushers.DialogueSystem.QuestState questState) {
            PixelCrushers.DialogueSystem.QuestLog.SetQuestState(MainName, questState);
            if (questState == PixelCrushers.DialogueSystem.QuestState.Unassigned || questState == PixelCrushers.DialogueSystem.QuestState.Success) {
                for (var i = 1; i <= EntrySize; i++) {
                    PixelCrushers.DialogueSystem.QuestLog.SetQuestEntryState(MainName, i, questState);
                }
            }
        }

        /// <summary>
        /// The overall state is recomputed after the entry is written. It becomes Unassigned only
        /// when this entry was reset and no entry is in Success, and Success when IsCompleted
        /// holds, which also marks every entry as Success. Otherwise it becomes Active.
        /// </summary>
        public void SetEventEntryState(int entryNum, PixelCrushers.DialogueSystem.QuestState questState) {
            PixelCrushers.DialogueSystem.QuestLog.SetQuestEntryState(MainName, entryNum, questState);
            if (GetCompletedEntryCount() == 0 && questState == PixelCrushers.DialogueSystem.QuestState.Unassigned) {
                SetEventState(PixelCrushers.DialogueSystem.QuestState.Unassigned);
            }
            else if (IsCompleted()) {
                SetEventState(PixelCrushers.DialogueSystem.QuestState.Success);
            }
            else {
                SetEventState(PixelCrushers.DialogueSystem.QuestState.Active);
            }
        }
        
        /// <summary>
        /// Returns 0 at once if entry 1 is Unassigned. Otherwise it counts the entries in Success,
        /// so later entries count only once the first step has started.
        /// </summary>
        public int GetCompletedEntryCount() {
            int completedEntryCount = 0;
            for (var i = 1; i <= EntrySize; i++) {
                if (i == 1 && GetEventEntryState(i) == PixelCrushers.DialogueSystem.QuestState.Unassigned) {
                    break;
                }
                if (GetEventEntryState(i) == PixelCrushers.DialogueSystem.QuestState.Success) {
                    completedEntryCount++;
                }
            }

            UnityEngine.Debug.Log("completedEntryCount : " + completedEntryCount);
            return completedEntryCount;
        }

        public bool IsIAPEvent() {
            return _isIAPEvent;
        }
        
        public bool IsExperimentJournalEvent() {
            return _isExperimentJournal;
        }
        
        public string GetIAPEventKey() {
            return _iapEventKey;
        }
    }
}
