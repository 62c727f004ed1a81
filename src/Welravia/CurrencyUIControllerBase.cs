/*
 * Keeps the currency display's view models in an injected manager; this screen has no commands to
 * bind. Initialize casts each new view model and adds it, and DisposingViewModel removes it after
 * the base disposal. CurrencyUIViewModels lists what is currently tracked.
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
    /// This class is a generated base class for Welravia:CurrencyUIController.
    /// 
    /// </summary>
    public class CurrencyUIControllerBase : BaseUIController {
        
        /// <summary>
        /// Null until injected; adding, removing and listing all depend on it.
        /// </summary>
        private IViewModelManager _CurrencyUIViewModelManager;
        
        public CurrencyUIControllerBase() : 
                base() {
        }
        
        /// <summary>
        /// Constructor dependency.
        /// </summary>
        [Inject("CurrencyUI")]
        public IViewModelManager CurrencyUIViewModelManager {
            // Filled by injection under the "CurrencyUI" key.
            get {
                return _CurrencyUIViewModelManager;
            }
            set {
                _CurrencyUIViewModelManager = value;
            }
        }
        
        public IEnumerable<CurrencyUIViewModel> CurrencyUIViewModels {
            get {
                // Evaluated lazily on each enumeration, skipping entries of other types; throws if
                // the manager is still null.
                return this.CurrencyUIViewModelManager.OfType<CurrencyUIViewModel>();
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
            // The cast throws for a view model of another type, so that view model is never
            // tracked.
            this.InitializeCurrencyUI(((CurrencyUIViewModel)(viewModel)));
        }
        
        /// <summary>
        /// Creates a new CurrencyUIViewModel instance.
        /// </summary>
        public virtual CurrencyUIViewModel CreateCurrencyUI() {
            // A new GUID string becomes the identifier; the cast throws if Create yields another
            // type.
            return ((CurrencyUIViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // The new view model gets the controller's EventAggregator.
            return new CurrencyUIViewModel(EventAggregator);
        }

        /// <summary>
        /// Binds the commands methods
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void InitializeCurrencyUI(CurrencyUIViewModel viewModel) {
            // Adding is the only setup, since there are no commands.
            this.CurrencyUIViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Runs after the base disposal, so the view model stays listed until that has
            // finished.
            this.CurrencyUIViewModelManager.Remove(viewModel);
        }
        

    }
}
