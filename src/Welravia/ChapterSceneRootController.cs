/*
 * Tracks ChapterSceneRoot view models for the MVVM kernel. Initialize casts each view model and
 * adds it to the manager injected under "ChapterSceneRoot", and DisposingViewModel removes it.
 * ChapterSceneRootViewModels filters the manager by type. CreateEmpty binds a new view model to
 * the event aggregator, and CreateChapterSceneRoot creates one with a fresh GUID string as its
 * identifier. The derived class adds nothing.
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
    public class ChapterSceneRootControllerBase : Controller {
        
        private uFrame.MVVM.ViewModels.IViewModelManager _ChapterSceneRootViewModelManager;
        
        /// <summary>
        /// Must be injected before Initialize or DisposingViewModel run, since both use it.
        /// </summary>
        [uFrame.IOC.Inject("ChapterSceneRoot")]
        public uFrame.MVVM.ViewModels.IViewModelManager ChapterSceneRootViewModelManager {
            get {
                return this._ChapterSceneRootViewModelManager;
            }
            set {
                this._ChapterSceneRootViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<ChapterSceneRootViewModel> ChapterSceneRootViewModels {
            get {
                return this.ChapterSceneRootViewModelManager.OfType<ChapterSceneRootViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for a view model of another type.
            this.InitializeChapterSceneRoot(((ChapterSceneRootViewModel)(viewModel)));
        }
        
        public virtual ChapterSceneRootViewModel CreateChapterSceneRoot() {
            return ((ChapterSceneRootViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new ChapterSceneRootViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeChapterSceneRoot(ChapterSceneRootViewModel viewModel) {
            this.ChapterSceneRootViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            this.ChapterSceneRootViewModelManager.Remove(viewModel);
        }
    }
    
    public class ChapterSceneRootController : ChapterSceneRootControllerBase {
    }
}
