/*
 * Keeps the BasketUI view models of a popup controller in the manager injected under "BasketUI".
 * Initialize runs the base setup and then registers the model, and DisposingViewModel unregisters
 * it after the base teardown. CreateBasketUI makes a model under a new GUID identifier, and
 * CreateEmpty builds a bare one wired to the controller's EventAggregator.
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
    
    public class BasketUIControllerBase : BasePopupUIController
    {
        
        private IViewModelManager _BasketUIViewModelManager;
        
        [Inject("BasketUI")]
        public IViewModelManager BasketUIViewModelManager
        {
            get
            {
                return _BasketUIViewModelManager;
            }
            set
            {
                _BasketUIViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<BasketUIViewModel> BasketUIViewModels
        {
            get
            {
                return BasketUIViewModelManager.OfType<BasketUIViewModel>();
            }
        }
        
        public override void Setup()
        {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // Registration happens after base.Initialize, so the model joins BasketUIViewModels
            // only once the base setup has returned. A model of another type fails the cast here.
            InitializeBasketUI(((BasketUIViewModel)(viewModel)));
        }

        public virtual BasketUIViewModel CreateBasketUI()
        {
            return ((BasketUIViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty()
        {
            return new BasketUIViewModel(this.EventAggregator);
        }
        
        /// <summary>
        /// An override that skips this base call leaves the model out of BasketUIViewModelManager.
        /// </summary>
        public virtual void InitializeBasketUI(BasketUIViewModel viewModel)
        {
            BasketUIViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            BasketUIViewModelManager.Remove(viewModel);
        }
    }
}
