/*
 * Keeps a registry of quest journal item view models in step with this controller's lifecycle.
 * Each view model passed to Initialize is cast and added to the manager injected as
 * "QuestJournalItem", and DisposingViewModel drops it once base cleanup has run. New instances
 * come either from CreateEmpty, which only binds the EventAggregator, or from
 * CreateQuestJournalItem, which asks Create for one keyed by a new GUID string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;
using UniRx;
using uFrame.Attributes;
using Welravia;

namespace Welravia
{
    public class QuestJournalItemControllerBase : Controller
    {
        private IViewModelManager _QuestJournalItemViewModelManager;
        
        [Inject("QuestJournalItem")]
        public IViewModelManager QuestJournalItemViewModelManager
        {
            get { return _QuestJournalItemViewModelManager; }
            set { _QuestJournalItemViewModelManager = value; }
        }
        
        public System.Collections.Generic.IEnumerable<QuestJournalItemViewModel> QuestJournalItemViewModels
        {
            get
            {
                // OfType is deferred, so entries of other types are skipped and the sequence
                // reflects the manager's contents at the time it is enumerated.
                return QuestJournalItemViewModelManager.OfType<QuestJournalItemViewModel>();
            }
        }
        public override void Setup()
        {
            base.Setup();
        }
        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            InitializeQuestJournalItem(((QuestJournalItemViewModel)(viewModel)));
        }
        
        public virtual QuestJournalItemViewModel CreateQuestJournalItem()
        {
            return ((QuestJournalItemViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty()
        {
            return new QuestJournalItemViewModel(EventAggregator);
        }
        public virtual void InitializeQuestJournalItem(QuestJournalItemViewModel viewModel)
        {
            QuestJournalItemViewModelManager.Add(viewModel);
        }
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            QuestJournalItemViewModelManager.Remove(viewModel);
        }
    }
}
