/*
 * Manages BaseItemViewModel instances through the object controller flow. New items get a GUID
 * identifier via Create, and CreateEmpty builds the concrete type. Initialize hands the view model
 * to the parent first and then adds it to the manager injected as "BaseItem". DisposingViewModel
 * removes it once the parent has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using uFrame.IOC;
using UnityEngine;
using Fungus;
using PixelCrushers.DialogueSystem;
using uFrame.MVVM.Events;
using uFrame.MVVM.Services;
 
namespace Welravia {
    public class BaseItemControllerBase : BaseObjectController {
        
        private uFrame.MVVM.ViewModels.IViewModelManager _BaseItemViewModelManager;

        [uFrame.IOC.Inject("BaseItem")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseItemViewModelManager {
            get { return _BaseItemViewModelManager; }
            set { _BaseItemViewModelManager = value; }
        }
        public System.Collections.Generic.IEnumerable<BaseItemViewModel> BaseItemViewModels {
            // Enumerates only the BaseItemViewModel entries of the manager, re-filtering on each
            // enumeration.
            get { return BaseItemViewModelManager.OfType<BaseItemViewModel>(); }
        }

        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // Casts unconditionally, so only BaseItemViewModel instances may reach this
            // controller's Initialize; any other type throws.
            InitializeBaseItem(((BaseItemViewModel)(viewModel)));
        }
        
        public virtual BaseItemViewModel CreateBaseItem() {
            return ((BaseItemViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new BaseItemViewModel(EventAggregator);
        }
        
        public virtual void InitializeBaseItem(BaseItemViewModel viewModel) {
            BaseItemViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removal comes after base.DisposingViewModel, the reverse position of registration in
            // Initialize, which follows the base call.
            BaseItemViewModelManager.Remove(viewModel);
        }
    }
}
