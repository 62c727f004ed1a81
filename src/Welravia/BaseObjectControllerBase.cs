/*
 * Root controller for the object view model hierarchy. Each view model initialized here is
 * registered in the injected "BaseObject" manager and has its SetObjectStatus, SetupObject and
 * Refresh commands bound to this controller's handlers. Each handler unpacks the command's Sender
 * and Argument and forwards them to a virtual method that does nothing here, so behavior comes
 * from overrides in derived controllers. Disposal removes the view model from the manager after
 * the base controller's cleanup.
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
    public class BaseObjectControllerBase : uFrame.MVVM.Controller {
        
        private uFrame.MVVM.ViewModels.IViewModelManager _BaseObjectViewModelManager;

        [uFrame.IOC.Inject("BaseObject")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseObjectViewModelManager {
            get { return _BaseObjectViewModelManager; }
            set { _BaseObjectViewModelManager = value; }
        }
        public System.Collections.Generic.IEnumerable<BaseObjectViewModel> BaseObjectViewModels {
            get { return BaseObjectViewModelManager.OfType<BaseObjectViewModel>(); }
        }

        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            InitializeBaseObject(((BaseObjectViewModel)(viewModel)));
        }
        
        public virtual BaseObjectViewModel CreateBaseObject() {
            return ((BaseObjectViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            return new BaseObjectViewModel(EventAggregator);
        }
        
        public virtual void InitializeBaseObject(BaseObjectViewModel viewModel) {
            // Assigning each command's Action routes its execution to the matching handler below;
            // this happens before registration, so a view model is already wired when it appears
            // in the manager.
            viewModel.SetObjectStatus.Action = SetObjectStatusHandler;
            viewModel.SetupObject.Action = SetupObjectHandler;
            viewModel.Refresh.Action = RefreshHandler;
            BaseObjectViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            BaseObjectViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Empty by default; the Refresh command reaches it through RefreshHandler, so an override
        /// here is what gives Refresh any effect.
        /// </summary>
        public virtual void Refresh(BaseObjectViewModel viewModel) {
        }
        
        public virtual void SetObjectStatusHandler(SetObjectStatusCommand command) {
            // The as cast yields null when the sender is not a BaseObjectViewModel, so overrides
            // of SetObjectStatus and SetupObject can receive a null viewModel.
            SetObjectStatus(command.Sender as BaseObjectViewModel, command.Argument);
        }
        
        public virtual void SetupObjectHandler(SetupObjectCommand command) {
            SetupObject(command.Sender as BaseObjectViewModel, command.Argument);
        }
        
        public virtual void RefreshHandler(RefreshCommand command) {
            Refresh(command.Sender as BaseObjectViewModel);
        }
        
        public virtual void SetObjectStatus(BaseObjectViewModel viewModel, ObjectStatus arg) {
        }
        
        public virtual void SetupObject(BaseObjectViewModel viewModel, UnityEngine.GameObject arg) {
        }
    }
}
