/*
 * Handles BaseNPCViewModel on top of the character controller. Initialize passes the view model up
 * to BaseCharacterController first and then adds it to the manager injected as "BaseNPC".
 * CreateBaseNPC obtains a new instance with a GUID identifier. Disposal removes the view model
 * from that manager after the parent's disposal has run.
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
    public class BaseNPCControllerBase : BaseCharacterController {
        
        private uFrame.MVVM.ViewModels.IViewModelManager _BaseNPCViewModelManager;

        [uFrame.IOC.Inject("BaseNPC")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseNPCViewModelManager {
            get { return _BaseNPCViewModelManager; }
            set { _BaseNPCViewModelManager = value; }
        }
        public System.Collections.Generic.IEnumerable<BaseNPCViewModel> BaseNPCViewModels {
            get { return BaseNPCViewModelManager.OfType<BaseNPCViewModel>(); }
        }

        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // The base call comes first, so the parent controller's handling of the view model is
            // complete before the NPC manager receives it.
            InitializeBaseNPC(((BaseNPCViewModel)(viewModel)));
        }
        
        public virtual BaseNPCViewModel CreateBaseNPC() {
            return ((BaseNPCViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            // Overriding CreateEmpty makes Create yield a BaseNPCViewModel, which the casts in
            // CreateBaseNPC and Initialize depend on.
            return new BaseNPCViewModel(EventAggregator);
        }
        
        public virtual void InitializeBaseNPC(BaseNPCViewModel viewModel) {
            BaseNPCViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            BaseNPCViewModelManager.Remove(viewModel);
        }
    }
}
