/*
 * Generated base of the quest manager's controller: it keeps QuestManagerViewModels in their manager
 * and routes each command of one to an overridable method. GameManager and EventManager are the
 * kernel's instances.
 */
namespace Welravia
{
    public partial class QuestManagerControllerBase : uFrame.MVVM.Controller
    {
        private uFrame.MVVM.ViewModels.IViewModelManager _QuestManagerViewModelManager;

        private GameManagerViewModel _GameManager;
        private EventManagerViewModel _EventManager;

        [uFrame.IOC.Inject("QuestManager")]
        public uFrame.MVVM.ViewModels.IViewModelManager QuestManagerViewModelManager
        {
            get { return this._QuestManagerViewModelManager; }
            set { this._QuestManagerViewModelManager = value; }
        }

        [uFrame.IOC.Inject("GameManager")]
        public GameManagerViewModel GameManager
        {
            get { return this._GameManager; }
            set { this._GameManager = value; }
        }

        [uFrame.IOC.Inject("EventManager")]
        public EventManagerViewModel EventManager
        {
            get { return this._EventManager; }
            set { this._EventManager = value; }
        }

        public System.Collections.Generic.IEnumerable<QuestManagerViewModel> QuestManagerViewModels
        {
            get { return System.Linq.Enumerable.OfType<QuestManagerViewModel>(this.QuestManagerViewModelManager); }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeQuestManager(((QuestManagerViewModel)(viewModel)));
        }

        public virtual QuestManagerViewModel CreateQuestManager()
        {
            return ((QuestManagerViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }

        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new QuestManagerViewModel(this.EventAggregator);
        }

        public virtual void InitializeQuestManager(QuestManagerViewModel viewModel)
        {
            viewModel.RefreshQuest.Action = new System.Action<RefreshQuestCommand>(this.RefreshQuestHandler);
            viewModel.ResetQuest.Action = new System.Action<ResetQuestCommand>(this.ResetQuestHandler);
            viewModel.CompleteQuest.Action = new System.Action<CompleteQuestCommand>(this.CompleteQuestHandler);
            viewModel.SetupQuest.Action = new System.Action<SetupQuestCommand>(this.SetupQuestHandler);
            viewModel.CancelQuest.Action = new System.Action<CancelQuestCommand>(this.CancelQuestHandler);
            this.QuestManagerViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.QuestManagerViewModelManager.Remove(viewModel);
        }

        public virtual void RefreshQuestHandler(RefreshQuestCommand command)
        {
            this.RefreshQuest((command.Sender as QuestManagerViewModel), command.Argument);
        }

        public virtual void RefreshQuest(QuestManagerViewModel viewModel, EventDetailInfo arg)
        {
        }

        public virtual void ResetQuestHandler(ResetQuestCommand command)
        {
            this.ResetQuest((command.Sender as QuestManagerViewModel));
        }

        public virtual void ResetQuest(QuestManagerViewModel viewModel)
        {
        }

        public virtual void CompleteQuestHandler(CompleteQuestCommand command)
        {
            this.CompleteQuest((command.Sender as QuestManagerViewModel));
        }

        public virtual void CompleteQuest(QuestManagerViewModel viewModel)
        {
        }

        public virtual void SetupQuestHandler(SetupQuestCommand command)
        {
            this.SetupQuest((command.Sender as QuestManagerViewModel), command.Argument);
        }

        public virtual void SetupQuest(QuestManagerViewModel viewModel, EventDetailInfo arg)
        {
        }

        public virtual void CancelQuestHandler(CancelQuestCommand command)
        {
            this.CancelQuest((command.Sender as QuestManagerViewModel));
        }

        public virtual void CancelQuest(QuestManagerViewModel viewModel)
        {
        }
    }
}
