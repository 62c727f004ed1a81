/*
 * Plain data commands for gossip barks. Each carries a conversation title, the speaking Transform
 * and a BarkHistory, and the player variant also carries a listener.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine.Purchasing;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.Events;

namespace Welravia
{
    /// <summary>
    /// Published to ask the event manager to bark a conversation from an NPC speaker.
    /// </summary>
    public struct StartNPCGossipCommand {
        public string conversationTitle;
        public Transform speaker;
        public BarkHistory barkHistory;

        public StartNPCGossipCommand (string conversationTitle, Transform speaker, BarkHistory barkHistory) {
            this.conversationTitle = conversationTitle;
            this.speaker = speaker;
            this.barkHistory = barkHistory;
        }
    }

    public struct StartPlayerGossipCommand {
        public string conversationTitle;
        public Transform speaker;
        public Transform listener;
        public BarkHistory barkHistory;

        public StartPlayerGossipCommand (string converastionTitle, Transform speaker, Transform listener, BarkHistory barkHistory) {
            // conversationTitle needs no this. qualifier here because the parameter is named
            // converastionTitle.
            conversationTitle = converastionTitle;
            this.speaker = speaker;
            this.listener = listener;
            this.barkHistory = barkHistory;
        }
    }
}
