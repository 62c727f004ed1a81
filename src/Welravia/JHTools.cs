/*
 * Small questions about the story state that many views ask, answered from the dialogue database's
 * Lua state.
 */
using PixelCrushers.DialogueSystem;

namespace Welravia
{
    public static class JHTools
    {
        /// <summary>True while a purchased side story (IAP quest event) is being played; IAPEventService sets and clears its name.</summary>
        public static bool IsOnIAPQuestEvent()
        {
            return !string.IsNullOrEmpty(DialogueLua.GetVariable("CurIAPQuestEventMainName").AsString);
        }

        /// <summary>True for a quest that belongs to the experiment journal instead of the main story.</summary>
        public static bool IsExperimentJournal(string questMainName)
        {
            return DialogueLua.GetQuestField(questMainName, "IsExperimentJournal").AsBool;
        }
    }
}
