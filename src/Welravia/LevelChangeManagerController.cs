/*
 * Tracks a LevelChange event entry by entry on EventManager.LevelChangeManager, in the same shape
 * as the direction flow but simpler. Setup marks the event and entry Active. A LevelChange
 * conversation's PreEnd marks the entry Success, and its PostEnd always drops the current info.
 * There are no loop events, no Lua variable writes and no refresh here.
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
    public class LevelChangeManagerController : LevelChangeManagerControllerBase
    {
        public override void Setup()
        {
            base.Setup();
            this.OnEvent<ConversationEvent>().Where(a => a.EventType == EventType.LevelChange && a.State == ConversationEventState.PreEnd).Subscribe((_) => { this.OnLevelChangePreEnd(); }).DisposeWith(EventManager.LevelChangeManager); 
            this.OnEvent<ConversationEvent>().Where(a => a.EventType == EventType.LevelChange && a.State == ConversationEventState.PostEnd).Subscribe((_) => { this.OnLevelChangePostEnd(); }).DisposeWith(EventManager.LevelChangeManager); 
        }
        
        public override void SetupLevelChange(Welravia.LevelChangeManagerViewModel levelChangeManager, Welravia.EventDetailInfo levelChangeInfo)
        {
            base.SetupLevelChange(levelChangeManager, levelChangeInfo);
            Debug.Log("SetupLevelChange");
            // Entry 1 installs the incoming info. A later entry only updates the entry number on
            // the info already held, which must be non-null.
            if (levelChangeInfo.EntryNum == 1)
            {
                levelChangeManager.CurLevelChangeInfo = levelChangeInfo;
            }
            else
            {
                levelChangeManager.CurLevelChangeInfo.SetEntryNum(levelChangeInfo.EntryNum);
            }
            
            levelChangeManager.CurLevelChangeInfo.SetEventState(QuestState.Active);
            levelChangeManager.CurLevelChangeInfo.SetEventEntryState(levelChangeInfo.EntryNum, QuestState.Active);
        }

        public override void CompleteLevelChange(Welravia.LevelChangeManagerViewModel levelManager)
        {
            base.CompleteLevelChange(levelManager);
            
            EventDetailInfo info = levelManager.CurLevelChangeInfo;
            Debug.LogFormat("stoneNum : {0}, stoneSize : {1}, type : {2}", info.EntryNum, info.EntrySize, info.EventProgressType.ToString());

            // Every completed entry becomes Success, whatever the progress type;
            // CurLevelChangeInfo must be set.
            info.SetEventEntryState(info.EntryNum, QuestState.Success);
        }

        private void OnLevelChangePreEnd()
        {
            EventManager.LevelChangeManager.ExecuteCompleteLevelChange();
        }

        private void OnLevelChangePostEnd()
        {
            // Unlike the direction flow, the info is cleared whether or not every entry has
            // finished.
            EventManager.LevelChangeManager.CurLevelChangeInfo = null;
        }
    }
    
}
