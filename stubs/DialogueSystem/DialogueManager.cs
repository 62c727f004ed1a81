// Stand-in for the Dialogue System's manager, conversation model and barks (not Pixel Crushers' code).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public delegate bool IsDialogueEntryValidDelegate(DialogueEntry dialogueEntry);

    public class Response
    {
        public DialogueEntry destinationEntry;
        public bool enabled = true;
        public Response(DialogueEntry destinationEntry) { this.destinationEntry = destinationEntry; }
    }

    public class Subtitle
    {
        public DialogueEntry dialogueEntry;
        public Transform speaker, listener;
        public string formattedText;
        public string sequence;
        public Subtitle(DialogueEntry entry, Transform speaker, Transform listener)
        {
            dialogueEntry = entry; this.speaker = speaker; this.listener = listener;
            formattedText = entry.LocalizedDialogueText; sequence = entry.Sequence;
        }
    }

    public class ConversationState
    {
        public Subtitle subtitle;
        public Response[] npcResponses, pcResponses;
        public bool HasAnyResponses => npcResponses.Length > 0 || pcResponses.Length > 0;
        public bool HasNPCResponse => npcResponses.Length > 0;
        public bool HasPCResponses => pcResponses.Length > 0;
    }

    public class ConversationModel
    {
        readonly DialogueDatabase database;
        readonly Transform actor, conversant;
        readonly bool allowLuaExceptions;
        readonly IsDialogueEntryValidDelegate isDialogueEntryValid;
        public ConversationState FirstState { get; }
        public bool HasValidEntry => FirstState != null && FirstState.HasAnyResponses;

        public ConversationModel(DialogueDatabase database, string title, Transform actor, Transform conversant, bool allowLuaExceptions,
            IsDialogueEntryValidDelegate isDialogueEntryValid = null, int initialDialogueEntryID = -1, bool stopAtFirstValid = false, bool skipExecution = false)
        {
            this.database = database; this.actor = actor; this.conversant = conversant;
            this.allowLuaExceptions = allowLuaExceptions; this.isDialogueEntryValid = isDialogueEntryValid;
            var conversation = database?.GetConversation(title);
            if (conversation == null)
            {
                if (DialogueDebug.LogWarnings) Debug.LogWarning(string.Format("{0}: Conversation '{1}' not found in database.", DialogueDebug.Prefix, title));
                return;
            }
            var entry = initialDialogueEntryID >= 0 ? conversation.GetDialogueEntry(initialDialogueEntryID) : null;
            FirstState = GetState(entry ?? conversation.GetFirstDialogueEntry(), stopAtFirstValid, skipExecution);
        }

        // Runs the entry's script (unless skipped), then sorts the links whose conditions pass into PC and NPC responses.
        public ConversationState GetState(DialogueEntry entry, bool stopAtFirstValid = false, bool skipExecution = false)
        {
            if (entry == null) return null;
            if (!skipExecution) Lua.Run(entry.userScript, false, allowLuaExceptions);
            var npc = new List<Response>(); var pc = new List<Response>();
            foreach (var link in entry.outgoingLinks)
            {
                var dest = database.GetDialogueEntry(link);
                if (dest == null || !Lua.IsTrue(dest.conditionsString, false, allowLuaExceptions)) continue;
                if (isDialogueEntryValid != null && !isDialogueEntryValid(dest)) continue;
                (database.IsPlayerID(dest.ActorID) ? pc : npc).Add(new Response(dest));
                if (stopAtFirstValid) break;
            }
            bool playerSpeaks = database.IsPlayerID(entry.ActorID);
            return new ConversationState
            {
                subtitle = new Subtitle(entry, playerSpeaks ? actor : conversant ?? actor, playerSpeaks ? conversant : actor),
                npcResponses = npc.ToArray(), pcResponses = pc.ToArray()
            };
        }
    }

    public enum BarkOrder { Random, Sequential, RoundRobin }

    public class BarkHistory
    {
        public BarkOrder order;
        public int index;
        public BarkHistory(BarkOrder order) { this.order = order; }

        public int GetNextIndex(int count)
        {
            if (count <= 0) return -1;
            switch (order)
            {
                case BarkOrder.Random: return UnityEngine.Random.Range(0, count);
                case BarkOrder.Sequential: { var i = Mathf.Min(index, count - 1); index = i + 1; return i; }
                default: { var i = index % count; index = (i + 1) % count; return i; }
            }
        }
    }

    public static class DialogueManager
    {
        static DialogueSystemController instance;

        public static DialogueSystemController Instance
        {
            get
            {
                if (instance == null) instance = Object.FindObjectOfType<DialogueSystemController>();
                if (instance == null) instance = new GameObject("Dialogue Manager").AddComponent<DialogueSystemController>();
                return instance;
            }
        }
        internal static void Forget() => instance = null;
        internal static bool Register(DialogueSystemController controller)
        {
            if (instance != null && instance != controller) return false;
            instance = controller;
            return true;
        }

        public static DialogueDatabase MasterDatabase => Instance.MasterDatabase;
        public static DatabaseManager DatabaseManager => Instance.DatabaseManager;
        public static bool AllowLuaExceptions { get => Instance.allowLuaExceptions; set => Instance.allowLuaExceptions = value; }
        public static string LastConversationStarted => Instance.LastConversationStarted;
        public static ConversationState CurrentConversationState => Instance.CurrentConversationState;
        public static bool IsConversationActive => Instance.IsConversationActive;

        public static void StartConversation(string title, Transform actor = null, Transform conversant = null, int initialDialogueEntryID = -1)
            => Instance.StartConversation(title, actor, conversant, initialDialogueEntryID);
        public static bool ConversationHasValidEntry(string title, Transform actor = null, Transform conversant = null, int initialDialogueEntryID = -1)
            => new ConversationModel(MasterDatabase, title, actor, conversant, AllowLuaExceptions, null, initialDialogueEntryID, true, true).HasValidEntry;
        public static void Bark(string conversationTitle, Transform speaker, BarkHistory barkHistory) => Instance.Bark(conversationTitle, speaker, null, barkHistory);
        public static Sequencer PlaySequence(string sequence, Transform speaker = null, Transform listener = null) => Instance.PlaySequence(sequence, speaker, listener);
        public static void ResetDatabase(DatabaseResetOptions databaseResetOptions) => Instance.ResetDatabase(databaseResetOptions);
    }

    // The Dialogue Manager component. Loads initialDatabase (or Resources "Data/dialogue_database") in Awake.
    public class DialogueSystemController : MonoBehaviour
    {
        public const string DefaultDatabaseResource = "Data/dialogue_database";
        public DialogueDatabase initialDatabase;
        public bool allowLuaExceptions;
        public bool dontDestroyOnLoad = true;

        public DatabaseManager DatabaseManager { get; } = new DatabaseManager();
        public DialogueDatabase MasterDatabase => DatabaseManager.MasterDatabase;
        public string LastConversationStarted { get; private set; } = string.Empty;
        public ConversationState CurrentConversationState { get; private set; }
        public bool IsConversationActive => conversation != null;

        Coroutine conversation;
        Sequencer conversationSequencer;
        Transform conversationActor, conversationConversant;

        void Awake()
        {
            if (!DialogueManager.Register(this)) { Destroy(this); return; }
            if (dontDestroyOnLoad && transform.parent == null) DontDestroyOnLoad(gameObject);
            if (initialDatabase == null)
            {
                var text = Resources.Load<TextAsset>(DefaultDatabaseResource);
                if (text != null) initialDatabase = DialogueDatabase.FromJson(text.text);
                else Debug.LogError(string.Format("{0}: No dialogue database at Resources/{1}", DialogueDebug.Prefix, DefaultDatabaseResource));
            }
            DatabaseManager.Add(initialDatabase);
            DatabaseManager.Reset(DatabaseResetOptions.KeepAllLoaded);
            if (initialDatabase != null) Debug.Log(string.Format("{0}: loaded the dialogue database ({1} conversations)", DialogueDebug.Prefix, initialDatabase.conversations.Count));
        }

        public void ResetDatabase(DatabaseResetOptions options) => DatabaseManager.Reset(options);

        public void StartConversation(string title, Transform actor, Transform conversant, int initialDialogueEntryID = -1)
        {
            if (IsConversationActive) StopConversation();
            var model = new ConversationModel(MasterDatabase, title, actor, conversant, allowLuaExceptions, null, initialDialogueEntryID);
            if (model.FirstState == null) return;
            LastConversationStarted = title;
            conversationActor = actor; conversationConversant = conversant;
            CurrentConversationState = model.FirstState;
            conversation = StartCoroutine(RunConversation(model));
        }

        public void StopConversation()
        {
            if (!IsConversationActive) return;
            StopCoroutine(conversation);
            EndConversation();
        }

        void Notify(string message, Transform a, Transform b, object arg)
        {
            if (a != null) a.BroadcastMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (b != null && b != a) b.BroadcastMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (transform != a && transform != b) BroadcastMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        // Plays each state's sequence to its end, then follows the first valid NPC response, or the
        // first PC response (there is no response menu), until an entry has no valid links.
        IEnumerator RunConversation(ConversationModel model)
        {
            Notify("OnConversationStart", conversationActor, conversationConversant, conversationConversant ?? conversationActor);
            yield return null;
            var state = model.FirstState;
            while (state != null)
            {
                CurrentConversationState = state;
                var entry = state.subtitle.dialogueEntry;
                if (!string.IsNullOrWhiteSpace(entry.Sequence))
                {
                    conversationSequencer = PlaySequence(entry.Sequence, state.subtitle.speaker, state.subtitle.listener);
                    while (conversationSequencer != null && conversationSequencer.IsPlaying) yield return null;
                    conversationSequencer = null;
                }
                var next = state.HasNPCResponse ? state.npcResponses[0] : state.HasPCResponses ? state.pcResponses[0] : null;
                state = next == null ? null : model.GetState(next.destinationEntry);
            }
            EndConversation();
        }

        void EndConversation()
        {
            if (conversationSequencer != null) conversationSequencer.Stop();
            conversationSequencer = null;
            conversation = null;
            CurrentConversationState = null;
            Notify("OnConversationEnd", conversationActor, conversationConversant, conversationConversant ?? conversationActor);
        }

        public Sequencer PlaySequence(string sequence, Transform speaker, Transform listener)
        {
            var go = new GameObject("Sequencer");
            go.transform.SetParent(transform);
            var sequencer = go.AddComponent<Sequencer>();
            sequencer.Play(sequence, speaker, listener);
            return sequencer;
        }

        public void Bark(string conversationTitle, Transform speaker, Transform listener, BarkHistory barkHistory)
        {
            var model = new ConversationModel(MasterDatabase, conversationTitle, speaker, listener, allowLuaExceptions);
            if (model.FirstState == null) return;
            var responses = model.FirstState.HasNPCResponse ? model.FirstState.npcResponses : model.FirstState.pcResponses;
            if (responses.Length == 0)
            {
                if (DialogueDebug.LogWarnings) Debug.LogWarning(string.Format("{0}: Bark '{1}' has no valid entry.", DialogueDebug.Prefix, conversationTitle));
                return;
            }
            var state = model.GetState(responses[(barkHistory ?? new BarkHistory(BarkOrder.Random)).GetNextIndex(responses.Length)].destinationEntry);
            StartCoroutine(RunBark(new Subtitle(state.subtitle.dialogueEntry, speaker, listener)));
        }

        IEnumerator RunBark(Subtitle subtitle)
        {
            var speaker = subtitle.speaker; var listener = subtitle.listener;
            Notify("OnBarkStart", speaker, listener, listener ?? speaker);
            var ui = speaker != null ? speaker.GetComponentInChildren<TextMeshPro.TextMeshProBarkUI>(true) : null;
            if (ui != null) ui.Bark(subtitle);
            if (speaker != null) speaker.BroadcastMessage("OnBarkLine", subtitle, SendMessageOptions.DontRequireReceiver);
            var sequencer = string.IsNullOrWhiteSpace(subtitle.sequence) ? null : PlaySequence(subtitle.sequence, speaker, listener);
            float end = Sequencer.Now + (ui != null ? ui.duration : 0f);
            while ((sequencer != null && sequencer.IsPlaying) || Sequencer.Now < end) yield return null;
            if (ui != null) ui.Finish();
            Notify("OnBarkEnd", speaker, listener, listener ?? speaker);
        }
    }
}
