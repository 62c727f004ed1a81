/*
 * Manages BuffUI view models for a popup controller, holding each live one in the
 * IViewModelManager injected under "BuffUI". Models enter that manager through Initialize and
 * leave it through DisposingViewModel. BuffUIViewModels reads the manager back, filtered to
 * BuffUIViewModel.
 */
namespace Welravia
{
    using System;
    using System.Linq;
    using UnityEngine;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Services;
    using uFrame.MVVM.ViewModels;
    using uFrame.IOC;
    
    public class BuffUIControllerBase : BasePopupUIController
    {
        
        private IViewModelManager _BuffUIViewModelManager;
        
        [Inject("BuffUI")]
        public IViewModelManager BuffUIViewModelManager
        {
            get
            {
                return _BuffUIViewModelManager;
            }
            set
            {
                _BuffUIViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<BuffUIViewModel> BuffUIViewModels
        {
            get
            {
                return BuffUIViewModelManager.OfType<BuffUIViewModel>();
            }
        }
        
        public override void Setup()
        {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            InitializeBuffUI(((BuffUIViewModel)(viewModel)));
        }

        public virtual BuffUIViewModel CreateBuffUI()
        {
            // The cast throws if the created model isn't a BuffUIViewModel; the GUID string keeps
            // identifiers distinct between calls.
            return ((BuffUIViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty()
        {
            // The new view model is built with this controller's EventAggregator.
            return new BuffUIViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeBuffUI(BuffUIViewModel viewModel)
        {
            BuffUIViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removal comes after base.DisposingViewModel, so the model is still listed in
            // BuffUIViewModels while the base teardown runs.
            BuffUIViewModelManager.Remove(viewModel);
        }
    }
}
