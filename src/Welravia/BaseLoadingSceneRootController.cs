/*
 * Tracks BaseLoadingSceneRoot view models for the MVVM kernel. Initialize casts the incoming view
 * model and adds it to the manager injected under "BaseLoadingSceneRoot". DisposingViewModel
 * removes it, and BaseLoadingSceneRootViewModels returns the manager's contents filtered by type.
 * CreateEmpty constructs a view model bound to the controller's event aggregator.
 * CreateBaseLoadingSceneRoot calls Create with a new GUID string as its identifier. The derived
 * class only calls the base.
 */
using System.Collections.Generic;
using System.Linq;
using uFrame.MVVM;
using uFrame.MVVM.Models;
using uFrame.MVVM.ViewModels;
using UnityEngine;
using UniRx;
using System;
using uFrame.IOC; 
using uFrame.MVVM.Services;
using uFrame.MVVM.EventSignals;
using uFrame.Serialization;


namespace Welravia {
    public class BaseLoadingSceneRootControllerBase : Controller {
        
        private uFrame.MVVM.ViewModels.IViewModelManager _BaseLoadingSceneRootViewModelManager;
        
        /// <summary>
        /// Must be injected before any view model is initialized or disposed, because both paths
        /// dereference it.
        /// </summary>
        [uFrame.IOC.Inject("BaseLoadingSceneRoot")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseLoadingSceneRootViewModelManager {
            get {
                return this._BaseLoadingSceneRootViewModelManager;
            }
            set {
                this._BaseLoadingSceneRootViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<BaseLoadingSceneRootViewModel> BaseLoadingSceneRootViewModels {
            get {
                return this.BaseLoadingSceneRootViewModelManager.OfType<BaseLoadingSceneRootViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException when given a view model of another type.
            this.InitializeBaseLoadingSceneRoot(((BaseLoadingSceneRootViewModel)(viewModel)));
        }
        
        public virtual BaseLoadingSceneRootViewModel CreateBaseLoadingSceneRoot() {
            return ((BaseLoadingSceneRootViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new BaseLoadingSceneRootViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeBaseLoadingSceneRoot(BaseLoadingSceneRootViewModel viewModel) {
            this.BaseLoadingSceneRootViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            this.BaseLoadingSceneRootViewModelManager.Remove(viewModel);
        }
    }
    
    public class BaseLoadingSceneRootController : BaseLoadingSceneRootControllerBase {

        public override void InitializeBaseLoadingSceneRoot(BaseLoadingSceneRootViewModel viewModel) {
            base.InitializeBaseLoadingSceneRoot(viewModel);
        }
    }
}
