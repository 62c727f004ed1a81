/*
 * A conversation found for a trigger: its title, the type taken from the title's first segment,
 * the dialogue entry to start from, and, for quest-like conversations, the quest's details.
 * EventInfo and GossipInfo derive from it through their generated bases.
 */
using System;

namespace Welravia
{
    public class ConversationInfo
    {
        /// <summary>The full conversation title, as the dialogue database names it.</summary>
        public string Name { get; protected set; }

        /// <summary>The title used to start the conversation; subclasses may rebuild it.</summary>
        public string ConversationName { get; set; }

        public ConversationType ConversationType { get; set; }

        public ConversationType Type { get { return ConversationType; } }

        public int StartDialogueEntryID { get; set; }

        public EventDetailInfo EventDetailInfo { get; set; }

        public ConversationInfo() { }

        /// <summary>
        /// "Quest/Quest_5_1" gives the type Quest; a first segment that names no ConversationType
        /// gives None.
        /// </summary>
        public ConversationInfo(string conversationTitle)
        {
            Name = conversationTitle;
            ConversationName = conversationTitle;
            ConversationType type;
            string head = string.IsNullOrEmpty(conversationTitle) ? string.Empty : conversationTitle.Split('/')[0];
            ConversationType = Enum.TryParse(head, out type) ? type : ConversationType.None;
        }

        /// <summary>True for the conversations that run as an event (the game status becomes Event).</summary>
        public bool IsEvent()
        {
            switch (ConversationType)
            {
                case ConversationType.Quest:
                case ConversationType.Direction:
                case ConversationType.LevelChange:
                case ConversationType.Tutorial:
                case ConversationType.Gallery:
                case ConversationType.Minigame:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>A trigger that asks FindValidConversationCommand for its conversation and keeps the answer.</summary>
    public interface IConversationTrigger
    {
        ConversationInfo ConversationInfo { get; set; }
    }

    /// <summary>Marks a view that ObjectPoolingManager may hand out again after ResetObject.</summary>
    public interface IObjectPoolingAble
    {
    }
}
