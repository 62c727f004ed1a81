/*
 * Keeps the in-app shop popup's view models in an injected manager; the shop binds no commands
 * here. Initialize casts each new view model and adds it, and DisposingViewModel removes it after
 * the base disposal. IAPShopUIViewModels lists the shop view models that are currently alive.
 */
using System;
using System.Collections.Generic; 
using System.Linq;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;


namespace Welravia { 
    /// <summary>
    /// This class is a generated base class for Welravia:IAPShopUIController.
    /// 
    /// </summary>
    public class IAPShopUIControllerBase : BasePopupUIController {
        
        /// <summary>
        /// Null until injection fills it; all tracking depends on it.
        /// </summary>
        private IViewModelManager _IAPShopUIViewModelManager;
        
        public IAPShopUIControllerBase() : 
                base() {
        }
        
        /// <summary>
        /// Constructor dependency.
        /// </summary>
        [Inject("IAPShopUI")]
        public IViewModelManager IAPShopUIViewModelManager {
            // Filled by injection under the "IAPShopUI" key.
            get {
                return _IAPShopUIViewModelManager;
            }
            set {
                _IAPShopUIViewModelManager = value;
            }
        }
        
        public IEnumerable<IAPShopUIViewModel> IAPShopUIViewModels {
            get {
                // Lazy: each enumeration re-reads the manager and skips entries of other types; it
                // throws before injection.
                return this.IAPShopUIViewModelManager.OfType<IAPShopUIViewModel>();
            }
        }
        
        /// <summary>
        /// Gets fired once the dependency properties are injected.
        /// </summary>
        public override void Setup() {
            base.Setup();
        }
        
        /// <summary>
        /// Gets called when a new viewmodel has been created (aka when an entity is created)
        /// </summary>
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // Throws InvalidCastException for another view model type before that view model is
            // tracked.
            this.InitializeIAPShopUI(((IAPShopUIViewModel)(viewModel)));
        }
        
        /// <summary>
        /// Creates a new IAPShopUIViewModel instance.
        /// </summary>
        public virtual IAPShopUIViewModel CreateIAPShopUI() {
            // Uses a new GUID string as the identifier; the cast throws if Create returns another
            // type.
            return ((IAPShopUIViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // The new view model gets the controller's EventAggregator instance.
            return new IAPShopUIViewModel(EventAggregator);
        }

        /// <summary>
        /// Binds the commands methods
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void InitializeIAPShopUI(IAPShopUIViewModel viewModel) {
            // Adding to the manager is the only setup step.
            this.IAPShopUIViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Runs after the base disposal, so the shop view model is still listed while that
            // completes.
            this.IAPShopUIViewModelManager.Remove(viewModel);
        }
        

    }
}
