/*
 * Decides, just before the level scene starts, whether the experiment journal and the chapter
 * direction play first. ReadyToStartLevelScene picks the first Game_ChapterDirection entry whose
 * Lua condition is true. It loads ExperimentJournalScene only when such an entry exists, the
 * dialogue variable IsChapterChanged is true, and JHTools reports no IAP quest event; otherwise it
 * defers to the base. The journal end event unloads that scene and loads ChapterScene with the
 * chosen key. The chapter end event unloads ChapterScene and runs StartLevelScene. The key is kept
 * in a field across these steps.
 */
using System.Collections.Generic;
using GameDataEditor;
using PixelCrushers.DialogueSystem;
using UniRx;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Services;


namespace Welravia
{
    public class LevelManagerView : LevelManagerViewBase
    {
        /// <summary>
        /// Set in ReadyToStartLevelScene and read later by PlayChapterDirection. Null when no
        /// condition matched.
        /// </summary>
        private string _chapterDirectionGDEKey;
        
        public override void Bind()
        {
            base.Bind();

            this.OnEvent<ExperimentJournalEndEvent>()
                .Subscribe(_ =>
                {
                    Publish(new UnloadSceneCommand() {SceneName = "ExperimentJournalScene"});
                    PlayChapterDirection();
                })
                .DisposeWith(this);

            this.OnEvent<ChapterDirectionEndEvent>()
                .Subscribe(_ =>
                {
                    Publish(new UnloadSceneCommand() { SceneName = "ChapterScene"});
                    StartCoroutine(StartLevelScene());
                })
                .DisposeWith(this);
        }

        protected override void ReadyToStartLevelScene()
        {
            bool IsChapterChanged = DialogueLua.GetVariable("IsChapterChanged").AsBool;
            // The key is computed on every call, so all Lua conditions are evaluated even when the
            // other checks fail.
            _chapterDirectionGDEKey = GetChapterDirectionGDEKey();
            
            if (!JHTools.IsOnIAPQuestEvent() && IsChapterChanged != false && !string.IsNullOrEmpty(_chapterDirectionGDEKey))
            {
                PlayExperimentJournal();
            }
            else
            {
                base.ReadyToStartLevelScene();
            }
        }
        
        private void PlayExperimentJournal()
        {
            Debug.Log("PlayExperimentJournal");
            Publish(new LoadSceneCommand() { SceneName = "ExperimentJournalScene"});
        }
        
        private void PlayChapterDirection()
        {
            Debug.Log("PlayChapterDirection");
            Publish(
                new LoadSceneCommand() { SceneName = "ChapterScene", Settings = new ChapterSceneSettings(){ gdeChapterDirectionKey = _chapterDirectionGDEKey}});
        }
        
        /// <summary>
        /// Keys are checked in the order the schema lookup returns them, and the first true
        /// condition wins. With keys A, B, C where B and C are true, B is chosen. An empty list or
        /// no true condition returns null.
        /// </summary>
        private string GetChapterDirectionGDEKey()
        {
            string chapterDirectionGDEKey = null;
                
            List<string> chapterDirectionKeys;
            GDEDataManager.GetAllDataKeysBySchema("Game_ChapterDirection", out chapterDirectionKeys);

            for (var i = 0; i < chapterDirectionKeys.Count; i++)
            {
                var gdeGameChapterDirectionData = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_ChapterDirectionData>(chapterDirectionKeys[i]);
                
                Debug.LogFormat("key : {0}, condition : {1}", gdeGameChapterDirectionData.Key, gdeGameChapterDirectionData.condition);
                bool isCondition = Lua.IsTrue(gdeGameChapterDirectionData.condition);
                if (isCondition)
                {
                    Debug.Log("condition == true");
                    chapterDirectionGDEKey = chapterDirectionKeys[i];
                    break;
                }
            }

            return chapterDirectionGDEKey;
        }
    }
}
