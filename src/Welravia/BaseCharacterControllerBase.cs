/*
 * Extends the object controller flow for BaseCharacterViewModel. Create, given a fresh GUID,
 * builds the view model through CreateEmpty. Initialize lets the parent controller set it up, then
 * adds it to the manager injected under "BaseCharacter". DisposingViewModel removes it again after
 * the parent's cleanup. The manager must be injected before any view model is initialized or
 * listed.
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
    public class BaseCharacterControllerBase : BaseObjectController {
        
        private uFrame.MVVM.ViewModels.IViewModelManager _BaseCharacterViewModelManager;

        [uFrame.IOC.Inject("BaseCharacter")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseCharacterViewModelManager {
            get { return _BaseCharacterViewModelManager; }
            set { _BaseCharacterViewModelManager = value; }
        }
        public System.Collections.Generic.IEnumerable<BaseCharacterViewModel> BaseCharacterViewModels {
            // OfType skips manager entries of other types instead of failing, and is evaluated
            // lazily each time the sequence is enumerated.
            get { return BaseCharacterViewModelManager.OfType<BaseCharacterViewModel>(); }
        }

        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // A view model that is not a BaseCharacterViewModel throws InvalidCastException here,
            // after base.Initialize has already run on it.
            InitializeBaseCharacter(((BaseCharacterViewModel)(viewModel)));
        }
        
        public virtual BaseCharacterViewModel CreateBaseCharacter() {
            // The identifier is a newly generated GUID string, so characters created by separate
            // calls get distinct ids.
            return ((BaseCharacterViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new BaseCharacterViewModel(EventAggregator);
        }
        
        public virtual void InitializeBaseCharacter(BaseCharacterViewModel viewModel) {
            BaseCharacterViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            BaseCharacterViewModelManager.Remove(viewModel);
        }
    }
}
