/*
 * Tracks BaseLevelManager view models for the MVVM kernel. Initialize casts the incoming view
 * model and adds it to the manager injected under "BaseLevelManager". DisposingViewModel removes
 * it, and BaseLevelManagerViewModels lists the manager's contents filtered by type. CreateEmpty
 * builds a view model bound to the controller's event aggregator. CreateBaseLevelManager goes
 * through Create with a fresh GUID string as its identifier. The derived class only forwards to
 * the base.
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
    public class BaseLevelManagerControllerBase : Controller {
        
        private uFrame.MVVM.ViewModels.IViewModelManager _BaseLevelManagerViewModelManager;
        
        /// <summary>
        /// Must be injected before Initialize or DisposingViewModel run, since both use it.
        /// </summary>
        [uFrame.IOC.Inject("BaseLevelManager")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseLevelManagerViewModelManager {
            get {
                return this._BaseLevelManagerViewModelManager;
            }
            set {
                this._BaseLevelManagerViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<BaseLevelManagerViewModel> BaseLevelManagerViewModels {
            get {
                return this.BaseLevelManagerViewModelManager.OfType<BaseLevelManagerViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException if a view model of another type is passed.
            this.InitializeBaseLevelManager(((BaseLevelManagerViewModel)(viewModel)));
        }
        
        public virtual BaseLevelManagerViewModel CreateBaseLevelManager() {
            return ((BaseLevelManagerViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new BaseLevelManagerViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeBaseLevelManager(BaseLevelManagerViewModel viewModel) {
            this.BaseLevelManagerViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            this.BaseLevelManagerViewModelManager.Remove(viewModel);
        }
    }
    
    public class BaseLevelManagerController : BaseLevelManagerControllerBase {

        public override void InitializeBaseLevelManager(BaseLevelManagerViewModel viewModel) {
            base.InitializeBaseLevelManager(viewModel);
        }
    }
}
