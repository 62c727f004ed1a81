/*
 * Keeps the container-supplied "OptionUI" view model manager in step with the lifetime of option
 * popup view models. CreateOptionUI asks the base Create for a view model under a fresh GUID
 * string identifier. CreateEmpty builds the bare view model with the shared EventAggregator.
 * Initialize casts each view model and passes it to the overridable InitializeOptionUI, which
 * registers it. On disposal the view model is removed from the same manager after the base step
 * runs.
 */
using System;
using System.Collections.Generic;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using UniRx;
using UnityEngine.EventSystems;
using UnityEngine;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.ViewModels;
using uFrame.ECS;
using uFrame.ECS.ViewModels;

namespace Welravia
{
    public class OptionUIControllerBase : BasePopupUIController
    {
        private uFrame.MVVM.ViewModels.IViewModelManager<Welravia.OptionUIViewModel> _OptionUIViewModelManager;
        /// <summary>
        /// Filled by injection under the "OptionUI" name; while it is null, reading
        /// OptionUIViewModels or registering a view model throws a NullReferenceException.
        /// </summary>
        [uFrame.IOC.InjectAttribute("OptionUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager<Welravia.OptionUIViewModel> OptionUIViewModelManager
        {
            get
            {
                return _OptionUIViewModelManager;
            }
            set
            {
                _OptionUIViewModelManager = value;
            }
        }
        public System.Collections.Generic.IEnumerable<Welravia.OptionUIViewModel> OptionUIViewModels
        {
            get
            {
                return OptionUIViewModelManager.ViewModels;
            }
        }
        public override void Setup()
        {
            base.Setup();
        }
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException if any view model other than an
            // OptionUIViewModel reaches this controller.
            InitializeOptionUI(((Welravia.OptionUIViewModel)(viewModel)));
        }
        public virtual Welravia.OptionUIViewModel CreateOptionUI()
        {
            // A new GUID string per call gives each popup its own identifier.
            return ((Welravia.OptionUIViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
        {
            return new Welravia.OptionUIViewModel(EventAggregator);
        }
        public virtual void InitializeOptionUI(Welravia.OptionUIViewModel viewModel)
        {
            // Overrides should call this base version; otherwise the view model never appears in
            // OptionUIViewModels.
            OptionUIViewModelManager.Add(viewModel);
        }
        /// <summary>
        /// The non-generic manager interface is used for Remove because the argument is typed as
        /// the base ViewModel.
        /// </summary>
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            ((uFrame.MVVM.ViewModels.IViewModelManager)OptionUIViewModelManager).Remove(viewModel);
        }
    }
}
