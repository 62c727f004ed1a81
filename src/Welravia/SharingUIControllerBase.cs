/*
 * Controller that creates, tracks and releases SharingUI view models, built on BaseUIController. A
 * manager injected under the "SharingUI" key holds the live instances. Initialize casts and
 * forwards to InitializeSharingUI, which adds the view model, and DisposingViewModel removes it
 * after the base cleanup.
 */
using System.Collections;
using System.Collections.Generic;
using uFrame.MVVM.Services;
using uFrame.Kernel;
using uFrame.ECS;
using uFrame.MVVM;
using uFrame.Serialization;
using uFrame.Serialization.Surrogates;
using UnityEngine.Events;
using uFrame.MVVM.ViewModels;

namespace Welravia
{
    public class SharingUIControllerBase : BaseUIController
    {
        //fields
        IViewModelManager<SharingUIViewModel> _SharingUIViewModelManager;
        //properties
        [uFrame.IOC.Inject("SharingUI")]
        public IViewModelManager<SharingUIViewModel> SharingUIViewModelManager
        {
            get
            {
                return _SharingUIViewModelManager;
            }
            set
            {
                _SharingUIViewModelManager = value;
            }

        }

        public IEnumerable<SharingUIViewModel> SharingUIViewModels
        {
            get
            {
                // Fails with a null reference if read before injection sets the manager.
                return SharingUIViewModelManager.ViewModels;
            }
        }
        //ctor methods

        public override void Setup()
        {
            base.Setup();
        }

        //methods
        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any other view model type.
            InitializeSharingUI((SharingUIViewModel)viewModel);
        }

        public virtual SharingUIViewModel CreateSharingUI()
        {
            // A new GUID string gives each created view model a distinct identifier.
            return (SharingUIViewModel)Create(System.Guid.NewGuid().ToString());
        }

        public override ViewModel CreateEmpty()
        {
            // Returns a bare view model wired to the controller's EventAggregator.
            return new SharingUIViewModel(EventAggregator);
        }

        /// <summary>
        /// This method is called when a requested SharingUI is initialized.
        /// </summary>
        public virtual void InitializeSharingUI(SharingUIViewModel viewModel)
        {
            // Overrides must call this base method, or the view model is never listed in
            // SharingUIViewModels.
            SharingUIViewModelManager.Add(viewModel);
        }

        /// <summary>
        /// This method will be called when the SharingUI is being disposed.
        /// </summary>
        /// <param name="viewModel">The SharingUI being disposed.</param>
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removal follows the base cleanup, so the instance is still listed while that cleanup
            // runs.
            SharingUIViewModelManager.Remove(viewModel);
        }

    }
}
