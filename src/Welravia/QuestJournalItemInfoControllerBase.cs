/*
 * Manages quest journal item info view models through a manager injected under the name
 * "QuestJournalItemInfo". A view model is added there when Initialize runs, after base
 * initialization and a cast to QuestJournalItemInfoViewModel. It is removed in DisposingViewModel
 * after the base disposal logic. CreateEmpty returns an instance bound to EventAggregator without
 * adding it, while CreateQuestJournalItemInfo routes through Create with a new GUID string as its
 * identifier.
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
    public class QuestJournalItemInfoControllerBase : Controller
    {
        private IViewModelManager _QuestJournalItemInfoViewModelManager;
        
        [Inject("QuestJournalItemInfo")]
        public IViewModelManager QuestJournalItemInfoViewModelManager
        {
            get { return _QuestJournalItemInfoViewModelManager; }
            set { _QuestJournalItemInfoViewModelManager = value; }
        }
        
        public System.Collections.Generic.IEnumerable<QuestJournalItemInfoViewModel> QuestJournalItemInfoViewModels
        {
            get
            {
                return QuestJournalItemInfoViewModelManager.OfType<QuestJournalItemInfoViewModel>();
            }
        }
        public override void Setup()
        {
            base.Setup();
        }
        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            InitializeQuestJournalItemInfo(((QuestJournalItemInfoViewModel)(viewModel)));
        }
        
        public virtual QuestJournalItemInfoViewModel CreateQuestJournalItemInfo()
        {
            // A new Guid on each call gives every created view model its own identifier string.
            return ((QuestJournalItemInfoViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty()
        {
            return new QuestJournalItemInfoViewModel(EventAggregator);
        }
        public virtual void InitializeQuestJournalItemInfo(QuestJournalItemInfoViewModel viewModel)
        {
            QuestJournalItemInfoViewModelManager.Add(viewModel);
        }
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Because removal follows the base call, the view model is still listed in the manager
            // while base disposal runs.
            QuestJournalItemInfoViewModelManager.Remove(viewModel);
        }
    }
}
