/*
 * Base controller for portal view models: it tracks them in an injected manager, wires each
 * model's SetupNextLevel signal to a handler during Initialize, and drops models on disposal. The
 * handler unwraps the command's sender and calls SetupNextLevel, which does nothing here and is
 * overridden to do the work.
 */
namespace Welravia {
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using UniRx;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.Registrations;
    using uFrame.MVVM;
    using uFrame.MVVM.Commands;
    using uFrame.MVVM.Events;
    using uFrame.MVVM.Services;
    using uFrame.MVVM.ViewModels;
    using uFrame.IOC;

    /// <summary>
    /// Inheriting BaseObjectController gives portals the shared Refresh, SetupObject and
    /// SetObjectStatus handling.
    /// </summary>
    public class BasePortalControllerBase : BaseObjectController
    {
        
        private IViewModelManager _BasePortalViewModelManager;
        
        public BasePortalControllerBase()
        {
            
        }
        
        [Inject("BasePortal")]
        public IViewModelManager BasePortalViewModelManager
        {
            get
            {
                return this._BasePortalViewModelManager;
            }
            set
            {
                this._BasePortalViewModelManager = value;
            }
        }
        
        public IEnumerable<BasePortalViewModel> BasePortalViewModels
        {
            get
            {
                // Lazily filters the manager's contents down to portal models each time it is
                // enumerated.
                return BasePortalViewModelManager.OfType<BasePortalViewModel>();
            }
        }
        
        
        public override void Setup()
        {
            base.Setup();
            
        }
        
        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeBasePortal((BasePortalViewModel)(viewModel));
        }
        
        public virtual BasePortalViewModel CreateBasePortal()
        {
            // New portals get a fresh GUID string as identifier.
            return ((BasePortalViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty()
        {
            return new BasePortalViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeBasePortal(BasePortalViewModel viewModel)
        {
            // After this assignment, ExecuteSetupNextLevel on the model reaches
            // SetupNextLevelHandler.
            viewModel.SetupNextLevel.Action = this.SetupNextLevelHandler;
            this.BasePortalViewModelManager.Add(viewModel);
            
        }
        
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.BasePortalViewModelManager.Remove(viewModel);
        }
        
        public virtual void SetupNextLevel(BasePortalViewModel viewModel)
        {
        }
        
        public virtual void SetupNextLevelHandler(SetupNextLevelCommand command)
        {
            // A sender that is not a portal model reaches SetupNextLevel as null.
            this.SetupNextLevel((command.Sender as BasePortalViewModel));
        }
    }
}
