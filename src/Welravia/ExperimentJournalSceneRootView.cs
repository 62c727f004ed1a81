namespace Welravia
{
    using UnityEngine;
    using UniRx;
    using uFrame.Kernel;
    using uFrame.MVVM;

    /// <summary>
    /// The root of ExperimentJournalScene, which LevelManagerView loads at a chapter change. It plays the experiment
    /// journal that is due through the game's event path and publishes ExperimentJournalEndEvent when it has ended,
    /// or at once when none is due.
    /// </summary>
    [ViewModel(typeof(RootViewModel))]
    public class ExperimentJournalSceneRootView : ExperimentJournalSceneRootViewBase, IConversationTrigger
    {
        // The conversation of the experiment journals (see ConversationCallback).
        const string ExperimentJournalConversation = "Quest/StrangeMan";

        public ConversationInfo ConversationInfo { get; set; }

        public override void Bind()
        {
            base.Bind();

            this.OnEvent<SceneLoaderEvent>()
                .Where(a => a.State == SceneState.Loaded && a.SceneRoot.Name.Equals("ExperimentJournalScene"))
                .Subscribe(_ => PlayExperimentJournal())
                .DisposeWith(this);

            this.OnEvent<ConversationEvent>()
                .Where(a => a.State == ConversationEventState.End && ConversationInfo != null && a.EventInfo != null
                    && a.EventInfo.ConversationName == ConversationInfo.ConversationName)
                .Subscribe(_ => Publish(new ExperimentJournalEndEvent()))
                .DisposeWith(this);
        }

        void PlayExperimentJournal()
        {
            Debug.Log("[PlayExperimentJournal]");

            Publish(new FindValidConversationCommand { AvailableConversationList = ExperimentJournalConversation, Sender = this });

            if (ConversationInfo == null)
            {
                Debug.Log("No experiment journal");
                Publish(new ExperimentJournalEndEvent());
                return;
            }

            Publish(new StartEventCommand { EventInfo = ConversationInfo as EventInfo, NoPopup = true });
        }
    }
}
