/*
 * Popup controller that creates, tracks and releases OperaPromotionUI view models. An injected
 * manager bound under the "OperaPromotionUI" key holds the live instances. Initialize casts the
 * incoming view model and passes it to InitializeOperaPromotionUI, which adds it, and
 * DisposingViewModel removes it once the base cleanup has run.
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
    public class OperaPromotionUIControllerBase : BasePopupUIController
    {
        //fields
        IViewModelManager<OperaPromotionUIViewModel> _OperaPromotionUIViewModelManager;
        //properties
        [uFrame.IOC.Inject("OperaPromotionUI")]
        public IViewModelManager<OperaPromotionUIViewModel> OperaPromotionUIViewModelManager
        {
            get
            {
                return _OperaPromotionUIViewModelManager;
            }
            set
            {
                _OperaPromotionUIViewModelManager = value;
            }

        }

        public IEnumerable<OperaPromotionUIViewModel> OperaPromotionUIViewModels
        {
            get
            {
                // Reads through the manager, so using it before injection has set the manager
                // fails with a null reference.
                return OperaPromotionUIViewModelManager.ViewModels;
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
            // The cast throws InvalidCastException for any other view model type, so only
            // OperaPromotionUIViewModel instances may reach this controller.
            InitializeOperaPromotionUI((OperaPromotionUIViewModel)viewModel);
        }

        public virtual OperaPromotionUIViewModel CreateOperaPromotionUI()
        {
            // A fresh GUID string is the identifier, so each call gets a distinct one.
            return (OperaPromotionUIViewModel)Create(System.Guid.NewGuid().ToString());
        }

        public override ViewModel CreateEmpty()
        {
            // Returns a bare view model wired to the controller's EventAggregator.
            return new OperaPromotionUIViewModel(EventAggregator);
        }

        /// <summary>
        /// This method is called when a requested OperaPromotionUI is initialized.
        /// </summary>
        public virtual void InitializeOperaPromotionUI(OperaPromotionUIViewModel viewModel)
        {
            // Overrides must call this base method, or the view model is never added and
            // OperaPromotionUIViewModels will not list it.
            OperaPromotionUIViewModelManager.Add(viewModel);
        }

        /// <summary>
        /// This method will be called when the OperaPromotionUI is being disposed.
        /// </summary>
        /// <param name="viewModel">The OperaPromotionUI being disposed.</param>
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removal runs after the base cleanup, so the instance stays listed while that cleanup
            // executes.
            OperaPromotionUIViewModelManager.Remove(viewModel);
        }

    }
}
