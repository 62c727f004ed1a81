/*
 * Tracks promotion popup view models in a manager injected under the name "PromotionUI".
 * Initialize casts the incoming view model and adds it, DisposingViewModel removes it after the
 * base class has run, and PromotionUIViewModels reads the manager back. CreateEmpty builds a bare
 * view model wired to the controller's EventAggregator, and CreatePromotionUI goes through Create
 * with a fresh GUID string as its identifier.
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
    public class PromotionUIControllerBase : BasePopupUIController
    {
        private IViewModelManager _PromotionUIViewModelManager;
        
        /// <summary>
        /// The name must match the key the manager was registered under, and the property stays
        /// null until injection runs.
        /// </summary>
        [Inject("PromotionUI")]
        public IViewModelManager PromotionUIViewModelManager
        {
            get { return _PromotionUIViewModelManager; }
            set { _PromotionUIViewModelManager = value; }
        }
        
        public System.Collections.Generic.IEnumerable<PromotionUIViewModel> PromotionUIViewModels
        {
            get
            {
                return PromotionUIViewModelManager.OfType<PromotionUIViewModel>();
            }
        }
        public override void Setup()
        {
            base.Setup();
        }
        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any other view model type, so only
            // PromotionUIViewModel instances reach the manager.
            InitializePromotionUI(((PromotionUIViewModel)(viewModel)));
        }
        
        public virtual PromotionUIViewModel CreatePromotionUI()
        {
            return ((PromotionUIViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty()
        {
            return new PromotionUIViewModel(EventAggregator);
        }
        public virtual void InitializePromotionUI(PromotionUIViewModel viewModel)
        {
            PromotionUIViewModelManager.Add(viewModel);
        }
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            PromotionUIViewModelManager.Remove(viewModel);
        }
    }
}
