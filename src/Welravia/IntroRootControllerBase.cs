 /*
  * Manages IntroRoot view models on top of BasePopupUIController. Initialize casts the model,
  * InitializeIntroRoot adds it to the manager injected under "IntroRoot", and DisposingViewModel
  * removes it, keeping IntroRootViewModels in step with live models. New models come from
  * CreateEmpty with the controller's EventAggregator.
  */
 using System;
 using System.Collections.Generic;
 using System.Linq;
 using uFrame.IOC;
 using uFrame.MVVM;
 using uFrame.MVVM.ViewModels;
 using uFrame.Unity.Desktop;
 using uFrame.Kernel;
using Random = UnityEngine.Random;
namespace Welravia {
    public class IntroRootControllerBase : BasePopupUIController {
        private IViewModelManager _IntroRootViewModelManager;

        /// <summary>
        /// Creates a new <see cref="IntroRootControllerBase"/> instance.
        /// </summary>
        public IntroRootControllerBase() {
        }

        [Inject("IntroRoot")]
        public IViewModelManager IntroRootViewModelManager {
            get {
                return _IntroRootViewModelManager;
            }
            set {
                _IntroRootViewModelManager = value;
            }
        }

        /// <summary>
        /// Gets the view models managed by this controller.
        /// </summary>
        public IEnumerable<IntroRootViewModel> IntroRootViewModels {
            get { return IntroRootViewModelManager.OfType<IntroRootViewModel>(); }
        }

        public override void Setup() {
            base.Setup();
        }

        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // Passing any other view model type makes this cast throw.
            this.InitializeIntroRoot(((IntroRootViewModel)(viewModel)));
        }

        /// <summary>
        /// Create method generated for viewmodel public method.
        /// </summary>
        public virtual IntroRootViewModel CreateIntroRoot() {
            // Each call uses a new Guid string as the identifier.
            return ((IntroRootViewModel)(this.Create(Guid.NewGuid().ToString())));
        }

        public override ViewModel CreateEmpty() {
            return new IntroRootViewModel(this.EventAggregator);
        }

        public virtual void InitializeIntroRoot(IntroRootViewModel viewModel) {
            // Unlike the conversation controller, this binds no commands; registration is all it
            // does.
            this.IntroRootViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            this.IntroRootViewModelManager.Remove(viewModel);
        }
    }
}
