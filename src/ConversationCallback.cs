/*
 * Turns conversation start and end callbacks into uFrame events, classifying each conversation by
 * substrings of DialogueManager.LastConversationStarted. Each ConversationEvent carries that
 * EventType and, except PostEnd, GameManager.EventManager.CurEventInfo. At the end, event-type
 * conversations run a coroutine that publishes either Cancel or PreEnd, End and PostEnd, sets the
 * game status to EventEnd and, unless excluded, sends readiness events over two frames before
 * returning the status to Normal. The Lua variable IsConversationCanceled is read and reset there,
 * so dialogue must set it before the conversation ends.
 */
using PixelCrushers.DialogueSystem;
using uFrame.Kernel;
using System.Collections;
using static MMTools;
using System;
using UnityEngine;

public class ConversationCallback : uFrameComponent
{
    public void OnConversationStart(Transform actor)
    {
        Debug.Log("---- OnConversationStart ----");

        var eventType = GetEventTypeOfLastEvent();
        Debug.Log("EventType : " + eventType.ToString());
        Publish(new Welravia.ConversationEvent()
        {
            State = Welravia.ConversationEventState.Start,
            EventType = eventType,
            EventInfo = GameManager.EventManager.CurEventInfo
        });
    }

    public void OnConversationEnd(Transform actor)
    {
        Debug.Log("---- OnConversationEnd ----");

        var convType = GetConversationTypeOfLastEvent();
        var eventType = GetEventTypeOfLastEvent();
        // The test compares enum member names: a ConversationType whose name also exists in
        // EventType, such as Quest or None, takes the coroutine path, and any other goes to
        // ProcessNotEventType. A title under "Quest/" yields ConversationType.Quest here and
        // EventType.Quest for the coroutine.
        if (System.Enum.IsDefined(typeof(Welravia.EventType), convType.ToString()))
        {
            StartCoroutine(ProcessEventType(eventType));
        }
        else
        {
            ProcessNotEventType(convType);
        }
    }

    public IEnumerator ProcessEventType(Welravia.EventType eventType)
    {
        Debug.Log("EventType : " + eventType);
        Lua.Result result = DialogueLua.GetVariable("IsConversationCanceled");
        bool isConversationCanceled = result.AsBool;
        if (isConversationCanceled)
        {
            Debug.Log("---- ConversationEvent - Cancel ----");
            Publish(new Welravia.ConversationEvent()
            {
                State = Welravia.ConversationEventState.Cancel,
                EventType = eventType,
                EventInfo = GameManager.EventManager.CurEventInfo
            });
            // Reset so this conversation's cancel flag does not make the next one cancel too.
            DialogueLua.SetVariable("IsConversationCanceled", false);
        }
        else
        {
            Debug.Log("---- ConversationEvent - PreEnd ----");
            // Listeners receive PreEnd, End and PostEnd synchronously in this order, and PostEnd
            // is sent without EventInfo.
            Publish(new Welravia.ConversationEvent()
            {
                State = Welravia.ConversationEventState.PreEnd,
                EventType = eventType,
                EventInfo = GameManager.EventManager.CurEventInfo
            });

            Debug.Log("---- ConversationEvent - End ----");
            Publish(new Welravia.ConversationEvent()
            {
                State = Welravia.ConversationEventState.End,
                EventType = eventType,
                EventInfo = GameManager.EventManager.CurEventInfo
            });

            Debug.Log("---- ConversationEvent - PostEnd ----");
            Publish(new Welravia.ConversationEvent()
            {
                State = Welravia.ConversationEventState.PostEnd,
                EventType = eventType,
            });

        }

        Publish(new Welravia.GameStatusChangeCommand()
        {
            NextStatus = Welravia.GameStatus.EventEnd,
        });

        // In these cases the coroutine stops here, with the status at EventEnd and no readiness
        // events sent; nothing in this method moves it on to Normal.
        if (IsExperimentJournalEventAndNotEndingExperimentJournal() || eventType == Welravia.EventType.LevelChange)
            yield break;

        Publish(new Welravia.InGameStartReadyEvent() { State = Welravia.InGameStartReadyEventState.Start });

        // One frame passes between the Start and End readiness events.
        yield return null;
        Publish(new Welravia.InGameStartReadyEvent() { State = Welravia.InGameStartReadyEventState.End });

        // Checked again because a handler may have changed the status during that frame; only a
        // status still at EventEnd becomes Normal.
        if (GameManager.GameStatus == Welravia.GameStatus.EventEnd)
        {
            Publish(new Welravia.GameStatusChangeCommand()
            {
                NextStatus = Welravia.GameStatus.Normal
            });
        }
    }

    void ProcessNotEventType(Welravia.ConversationType convType)
    {
        if (convType == Welravia.ConversationType.Minigame)
        {
            Debug.Log("MinigameConversationEvent");
            Publish(new Welravia.MinigameConversationEndEvent());
        }
    }

    bool IsExperimentJournalEventAndNotEndingExperimentJournal()
    {
        // True only for a title exactly "Quest/StrangeMan" while LastSavedQuestMainName is not
        // "Quest_105"; with that value the conversation takes the full readiness path.
        return string.Equals(DialogueManager.LastConversationStarted, "Quest/StrangeMan") &&
            !string.Equals(DialogueLua.GetVariable("LastSavedQuestMainName").AsString, "Quest_105");
    }

    private Welravia.ConversationType GetConversationTypeOfLastEvent()
    {
        // Checks run in this order and the first match wins; Contains matches anywhere, so
        // "Quest/Tutorial/A" is Quest. No match returns None.
        if (DialogueManager.LastConversationStarted.Contains("Quest/"))
        {
            return Welravia.ConversationType.Quest;
        }
        if (DialogueManager.LastConversationStarted.Contains("Tutorial/"))
        {
            return Welravia.ConversationType.Tutorial;
        }
        if (DialogueManager.LastConversationStarted.Contains("Direction/"))
        {
            return Welravia.ConversationType.Direction;
        }
        if (DialogueManager.LastConversationStarted.Contains("LevelChange/"))
        {
            return Welravia.ConversationType.LevelChange;
        }
        if (DialogueManager.LastConversationStarted.Contains("Minigame/"))
        {
            return Welravia.ConversationType.Minigame;
        }
        if (DialogueManager.LastConversationStarted.Contains("Gallery/"))
        {
            return Welravia.ConversationType.Gallery;
        }

        return Welravia.ConversationType.None;
    }


    private Welravia.EventType GetEventTypeOfLastEvent()
    {
        // Same checks without a Minigame branch, so a title whose only match is "Minigame/"
        // returns EventType.None.
        if (DialogueManager.LastConversationStarted.Contains("Quest/"))
        {
            return Welravia.EventType.Quest;
        }
        if (DialogueManager.LastConversationStarted.Contains("Tutorial/"))
        {
            return Welravia.EventType.Tutorial;
        }
        if (DialogueManager.LastConversationStarted.Contains("Direction/"))
        {
            return Welravia.EventType.Direction;
        }
        if (DialogueManager.LastConversationStarted.Contains("LevelChange/"))
        {
            return Welravia.EventType.LevelChange;
        }
        if (DialogueManager.LastConversationStarted.Contains("Gallery/"))
        {
            return Welravia.EventType.Gallery;
        }

        return Welravia.EventType.None;
    }
}
