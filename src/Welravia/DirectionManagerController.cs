/*
 * Tracks progress through a Direction event, one conversation entry at a time, on the shared
 * EventManager.DirectionManager view model and its CurDirectionInfo. SetupDirection marks an entry
 * Active. On a Direction conversation's PreEnd, CompleteDirection marks that entry done, or
 * returns it to Unassigned for loop events, and records the event's names in Dialogue System Lua
 * variables. On PostEnd, the info is kept with its entry number reset to 0 until IsCompleted
 * reports true, and then dropped. RefreshDirection rebuilds this state from a stored info after
 * first clearing it through ResetDirection.
 */
using System;
using Welravia;
using uFrame.Kernel;
using UnityEngine;
using UniRx;
using UnityEngine.EventSystems;
using uFrame.MVVM;
using PixelCrushers.DialogueSystem;


namespace Welravia
{
    [uFrame.Kernel.uFrameComponent()]
    public class DirectionManagerController : DirectionManagerControllerBase
    {
        public override void Setup()
        {
            base.Setup();
            // Both conversation subscriptions ignore every event type except Direction, and they
            // are disposed together with the direction manager view model.
            this.OnEvent<ConversationEvent>().Where(a => a.State == ConversationEventState.PreEnd && a.EventType == EventType.Direction).Subscribe((_) => { this.OnDirectionPreEnd(); }).DisposeWith(EventManager.DirectionManager); 
            this.OnEvent<ConversationEvent>().Where(a => a.EventType == EventType.Direction && a.State == ConversationEventState.PostEnd).Subscribe((_) => { this.OnDirectionPostEnd(); }).DisposeWith(EventManager.DirectionManager); 
            // A RefreshDirectionCommand's Argument is passed to RefreshDirection on the shared
            // direction manager.
            this.OnEvent<RefreshDirectionCommand>().Subscribe(a =>
            {
               EventManager.DirectionManager.ExecuteRefreshDirection(a.Argument);
            }).DisposeWith(EventManager.DirectionManager);
        }

        public override void SetupDirection(Welravia.DirectionManagerViewModel directionManager, Welravia.EventDetailInfo directionInfo)
        {
            base.SetupDirection(directionManager, directionInfo);
            Debug.Log("SetupDirection");
            // Entry 1 replaces the held info with the incoming one. Any other entry, such as 2,
            // only moves the already held info to that entry number, so CurDirectionInfo must
            // already be set by an earlier setup or refresh.
            if (directionInfo.EntryNum == 1)
            {
                directionManager.CurDirectionInfo = directionInfo;
            }
            else
            {
                directionManager.CurDirectionInfo.SetEntryNum(directionInfo.EntryNum);
            }
            
            // Both the whole event and the entry just set up are marked Active.
            directionManager.CurDirectionInfo.SetEventState(QuestState.Active);
            directionManager.CurDirectionInfo.SetEventEntryState(directionInfo.EntryNum, QuestState.Active);
        }

        public override void CompleteDirection(Welravia.DirectionManagerViewModel directionManager)
        {
            base.CompleteDirection(directionManager);
            Debug.Log("CompleteDirection");

            // CurDirectionInfo must be non-null here; every step below reads or changes this same
            // instance.
            EventDetailInfo info = directionManager.CurDirectionInfo;
            Debug.LogFormat("stoneNum : {0}, stoneSize : {1}, type : {2}", info.EntryNum, info.EntrySize, info.EventProgressType.ToString());
            // The last-saved names are written before the entry state changes, so they are set for
            // loop and non-loop events alike.
            DialogueLua.SetVariable("LastSavedDirectionMainName", directionManager.CurDirectionInfo.MainName);
            DialogueLua.SetVariable("LastSavedDirectionFullName", directionManager.CurDirectionInfo.FullName);
            
            // A loop event's entry goes back to Unassigned instead of Success. Any other progress
            // type marks it Success and sets the quest field IsCompletedAtLeastOnce to true under
            // the event's MainName.
            if (info.EventProgressType == EventProgressType.Loop)
            {
                info.SetEventEntryState(info.EntryNum, QuestState.Unassigned);
            }
            else
            {
                info.SetEventEntryState(info.EntryNum, QuestState.Success);
                DialogueLua.SetQuestField(info.MainName, "IsCompletedAtLeastOnce", true);
            }
        }
        
        public override void ResetDirection(Welravia.DirectionManagerViewModel directionManager)
        {
            base.ResetDirection(directionManager);
            Debug.Log("[ResetDirection]");

            // Clearing the held info together with both Lua variables leaves no trace of a current
            // direction.
            directionManager.CurDirectionInfo = null;
            DialogueLua.SetVariable("LastSavedDirectionMainName", String.Empty);
            DialogueLua.SetVariable("LastSavedDirectionFullName", String.Empty);
        }

        public override void RefreshDirection(Welravia.DirectionManagerViewModel directionManager, Welravia.EventDetailInfo directionDetailInfo)
        {
            base.RefreshDirection(directionManager, directionDetailInfo);
            // Everything is cleared first, so a null info or one whose event is Unassigned leaves
            // the manager fully reset.
            directionManager.ExecuteResetDirection();
            
            if (directionDetailInfo != null)
            {
                if (directionDetailInfo.GetEventState() != QuestState.Unassigned)
                {
                    // The names are restored only at entry 0 or when the current entry already
                    // succeeded. For example, entry 2 marked Success restores them, while entry 2
                    // still Active leaves them empty.
                    if (directionDetailInfo.EntryNum == 0 || 
                        directionDetailInfo.EntryNum != 0 && directionDetailInfo.GetEventEntryState(directionDetailInfo.EntryNum) == QuestState.Success)
                    {
                        DialogueLua.SetVariable("LastSavedDirectionMainName", directionDetailInfo.MainName);
                        DialogueLua.SetVariable("LastSavedDirectionFullName", directionDetailInfo.FullName);
                    }

                    // An event that is not yet Success, such as Active, becomes current again with
                    // its entry number set to 0. A finished event stays detached.
                    if (directionDetailInfo.GetEventState() != QuestState.Success)
                    {
                        directionManager.CurDirectionInfo = directionDetailInfo;
                        directionManager.CurDirectionInfo.SetEntryNum(0);
                    }
                }
            }
        }

        private void OnResetGameData()
        {
            EventManager.DirectionManager.ExecuteResetDirection();
        }

        private void OnDirectionPreEnd()
        {
            EventManager.DirectionManager.ExecuteCompleteDirection();
        }

        private void OnDirectionPostEnd()
        {
            // An event that IsCompleted does not yet report as done stays current at entry 0 for a
            // later entry. A completed one is released.
            if (!EventManager.DirectionManager.CurDirectionInfo.IsCompleted())
            {
                EventManager.DirectionManager.CurDirectionInfo.SetEntryNum(0);
            }
            else
            {
                EventManager.DirectionManager.CurDirectionInfo = null;
            }
        }
    }
    
}
