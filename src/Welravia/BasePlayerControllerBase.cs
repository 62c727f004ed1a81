/*
 * Base controller for player view models: it keeps them in an injected manager, wires each model's
 * SetPlayerCharacterType and SetObjectStatusWithEffect signals to handler methods during
 * Initialize, and removes models on disposal. The handlers unwrap each command and call
 * overridable methods that do nothing here, so subclasses supply the behavior.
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
    /// Deriving from BaseCharacterController means player setup also runs the character setup
    /// first.
    /// </summary>
    public class BasePlayerControllerBase : BaseCharacterController
    {
        
        private IViewModelManager _BasePlayerViewModelManager;
        
        public BasePlayerControllerBase()
        {
            
        }
        
        [Inject("BasePlayer")]
        public IViewModelManager BasePlayerViewModelManager
        {
            get
            {
                return this._BasePlayerViewModelManager;
            }
            set
            {
                this._BasePlayerViewModelManager = value;
            }
        }
        
        public IEnumerable<BasePlayerViewModel> BasePlayerViewModels
        {
            get
            {
                // Filters the manager's contents to player models; the sequence is evaluated
                // lazily on each enumeration.
                return BasePlayerViewModelManager.OfType<BasePlayerViewModel>();
            }
        }
        
        
        public override void Setup()
        {
            base.Setup();
            
        }
        
        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast requires the model to be a BasePlayerViewModel, or it throws.
            this.InitializeBasePlayer((BasePlayerViewModel)(viewModel));
        }
        
        public virtual BasePlayerViewModel CreateBasePlayer()
        {
            // Each created model gets a fresh GUID string as identifier.
            return ((BasePlayerViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty()
        {
            return new BasePlayerViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeBasePlayer(BasePlayerViewModel viewModel)
        {
            // Assigning Action routes commands sent through these signals to the handlers below.
            viewModel.SetPlayerCharacterType.Action = this.SetPlayerCharacterTypeHandler;
            viewModel.SetObjectStatusWithEffect.Action = this.SetObjectStatusWithEffectHandler;
            this.BasePlayerViewModelManager.Add(viewModel);
            
        }
        
        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Disposed models are taken out of the manager, so BasePlayerViewModels no longer
            // yields them.
            this.BasePlayerViewModelManager.Remove(viewModel);
        }
        
        public virtual void SetPlayerCharacterTypeHandler(SetPlayerCharacterTypeCommand command)
        {
            // The sender is cast with as, so a non-player sender reaches the override as null.
            this.SetPlayerCharacterType((command.Sender as BasePlayerViewModel), command);
        }
        
        public virtual void SetObjectStatusWithEffectHandler(SetObjectStatusWithEffectCommand command)
        {
            this.SetObjectStatusWithEffect((command.Sender as BasePlayerViewModel), command.Argument);
        }
        
        public virtual void SetPlayerCharacterType(BasePlayerViewModel viewModel, SetPlayerCharacterTypeCommand arg)
        {
        }
        
        public virtual void SetObjectStatusWithEffect(BasePlayerViewModel viewModel, ObjectStatus arg)
        {
        }
    }
}
