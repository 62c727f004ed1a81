/*
 * Gives BaseEventTileViewModel the same lifecycle as the other object types. CreateBaseEventTile
 * asks Create for a view model with a new GUID identifier, and CreateEmpty supplies the concrete
 * instance. Initialize runs the parent setup and then registers the view model with the manager
 * injected as "BaseEventTile". Disposal unregisters it after the parent's cleanup.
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
    public class BaseEventTileControllerBase : BaseObjectController {
        
        private uFrame.MVVM.ViewModels.IViewModelManager _BaseEventTileViewModelManager;

        [uFrame.IOC.Inject("BaseEventTile")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseEventTileViewModelManager {
            get { return _BaseEventTileViewModelManager; }
            set { _BaseEventTileViewModelManager = value; }
        }
        public System.Collections.Generic.IEnumerable<BaseEventTileViewModel> BaseEventTileViewModels {
            // Lazy OfType filter over the manager; entries of any other view model type are left
            // out.
            get { return BaseEventTileViewModelManager.OfType<BaseEventTileViewModel>(); }
        }

        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            InitializeBaseEventTile(((BaseEventTileViewModel)(viewModel)));
        }
        
        public virtual BaseEventTileViewModel CreateBaseEventTile() {
            // Identifier is a freshly generated GUID string, so separately created tiles get
            // distinct ids; the cast relies on CreateEmpty returning a BaseEventTileViewModel.
            return ((BaseEventTileViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new BaseEventTileViewModel(EventAggregator);
        }
        
        public virtual void InitializeBaseEventTile(BaseEventTileViewModel viewModel) {
            BaseEventTileViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removal runs after base.DisposingViewModel, mirroring Initialize, where registration
            // follows the base call.
            BaseEventTileViewModelManager.Remove(viewModel);
        }
    }
}
