/*
 * Keeps an ordered list of Lua-condition and sequence pairs and plays the sequence of the first
 * pair whose condition is true. When a level scene starts setting up, the list is rebuilt from
 * game database records whose key matches the current level name or "All". A run command or the
 * in-game start-ready event then evaluates the list. The load must therefore come before the
 * start-ready event, or the event evaluates whatever the array held before.
 * CheckIfPlayableDirectionSequenceExists uses the same test but only reports whether a matching
 * sequence names a level change or start event.
 */
using System;
using System.Linq;
using GameDataEditor;
using Welravia;
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using UniRx;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// 다이얼로그 시퀀스 트리거.
/// </summary>
public class MMSequenceTrigger : uFrameComponent
{
    [Serializable]
    public struct SequenceAction//시퀀스 처리 단위
    {
        public string condition;
        public string sequence;
    }

    /// <summary>
    /// Set in the inspector or replaced by the level load; entries are tested in array order, so
    /// earlier ones take priority.
    /// </summary>
    public SequenceAction[] sequenceAction;

    #region Unity lifecycle
    protected override void Start()
    {
        base.Start();
        this.OnEvent<LevelSceneSetupEvent>().Where(a => a.State == LevelSceneSetupEventState.SetupStart).Subscribe(_ =>
        {
            LoadGDESequenceTriggerData();
        });

        this.OnEvent<RunSequenceTriggerCommand>().Subscribe(_ =>
        {
            TryActions(sequenceAction);
        });

        this.OnEvent<InGameStartReadyEvent>().Where(a => a.State == InGameStartReadyEventState.Start).Subscribe(_ =>
        {
            TryActions(sequenceAction);
        });
    }
    #endregion

    #region sequence trigger logic
    private void LoadGDESequenceTriggerData()
    {
        Debug.Log($"LoadGDESequenceTriggerData");

        // Requires an active object tagged LevelScene that carries a LevelScene component, or this
        // line throws.
        var levelName = GameObject.FindGameObjectWithTag("LevelScene").GetComponent<LevelScene>().levelName;

        if (!GDEDataManager.GetAllDataKeysBySchema("Game_SequenceTrigger", out var gameTriggerKeys))
        {
            Debug.Log($"Could not found sequenceTrigger in this scene");
            return;
        }

        // Keeps keys whose second underscore-separated segment matches, e.g. "Seq_Stage1_01" for
        // levelName "Stage1"; every key must contain an underscore, since index 1 is read.
        gameTriggerKeys = gameTriggerKeys.FindAll(key => string.Equals(key.Split('_')[1], levelName) || string.Equals(key.Split('_')[1], "All"));

        // Blanks the current entries first; if no key matches, the old array stays with empty
        // conditions, so TryActions plays nothing.
        ResetSequenceAction();

        if (gameTriggerKeys.Count > 0)
        {
            sequenceAction = new SequenceAction[gameTriggerKeys.Count];

            for (int i = 0; i < gameTriggerKeys.Count; i++)
            {
                Debug.Log($"key : {gameTriggerKeys[i]}");
                var data = GDEHelper.Instance.GetData<GDEGame_SequenceTriggerData>(gameTriggerKeys[i]);
                sequenceAction[i].condition = data.luaCondition;
                sequenceAction[i].sequence = data.sequence;
            }
        }
    }

    /// <summary>
    /// condition을 확인하여 액션을 수행
    /// </summary>
    /// <param name="actions">컨디션, 액션</param>
    public void TryActions(SequenceAction[] actions)//데이터들을 체크하고 시퀀스를 실행
    {
        Debug.Log("[TryAction]");
        if (actions == null)
        {
            return;
        }

        foreach (var action in actions)
        {
            Debug.LogFormat("condition : {0}, sequence : {1}", action.condition, action.sequence);
            // Entries with an empty condition are skipped without calling Lua.
            if (!string.IsNullOrEmpty(action.condition) && Lua.IsTrue(action.condition))//Lua.IsTrue(, var result); 이런 형태는 사용할수 없는듯
            {
                DoAction(action);
                break;//하나의 시퀀스가 실행했다면 멈춤
            }
        }
    }

    private void DoAction(SequenceAction action)//트리거 시퀀스를 실행시키는 역할
    {
        Debug.Log("[DoAction]");
        //run Sequence
        Debug.LogFormat("condition : {0}, sequence : {1}", action.condition, action.sequence);
        // An entry whose condition holds but whose sequence is empty plays nothing, yet TryActions
        // still stops there.
        if (!string.IsNullOrEmpty(action.sequence))
        {
            DialogueManager.PlaySequence(action.sequence);
        }
    }

    private void ResetSequenceAction()
    {   
        //초기화
        //Array.Clear(sequenceAction, 0, sequenceAction.Length);로는 누를 때마다 초기화되어 timeout으로 시퀀스가 실행되지 않음
        for(int i = 0 ; i < sequenceAction.Length ; i++)
        {
            // Overwrites the elements in place and keeps the same array instance and length.
            sequenceAction[i].condition = string.Empty;
            sequenceAction[i].sequence = string.Empty;
        }
    }
    #endregion

    public bool CheckIfPlayableDirectionSequenceExists()
    {
        string[] playAbleDirectionSequenceNames = { "ChangeLevel", "StartEvent" };
        bool isAlreadySequenceExists = false;
        for (int i = 0; i < sequenceAction.Length; i++)
        {
            // The array Contains is the StringExtension overload, true when either name is a
            // substring of the sequence.
            if (!string.IsNullOrEmpty(sequenceAction[i].condition) && Lua.IsTrue(sequenceAction[i].condition) && sequenceAction[i].sequence.Contains(playAbleDirectionSequenceNames))
            {
                isAlreadySequenceExists = true;
                break;
            }
        }

        return isAlreadySequenceExists;
    }
}
