 /*
  * Binds ConversationManager view models to this controller. Initialize casts the view model,
  * InitializeConversationManager attaches the three command handlers and adds the model to the
  * injected manager, and DisposingViewModel removes it again. Each handler casts the command's
  * Sender back to ConversationManagerViewModel and forwards it, plus the argument for setup, to an
  * empty virtual hook that subclasses override. The command classes here are the payloads; only
  * SetupConversationDataCommand carries data, a ConversationInfo.
  */
 using System;
 using System.Collections.Generic;
 using System.Linq;
 using uFrame.IOC;
 using uFrame.MVVM;
 using uFrame.MVVM.ViewModels;
 using uFrame.Unity.Desktop;
 using uFrame.Kernel;
using Random = UnityEngine.Random;
namespace Welravia {
    public class ConversationManagerControllerBase : uFrame.MVVM.Controller {
        private IViewModelManager _ConversationManagerViewModelManager;

        private GameManagerViewModel _GameManager;

        private ConversationManagerViewModel _ConversationManager;

        /// <summary>
        /// Creates a new <see cref="ConversationManagerControllerBase"/> instance.
        /// </summary>
        public ConversationManagerControllerBase() {
        }

        /// <summary>
        /// Resolved under the same "ConversationManager" key as the ConversationManager view model
        /// below, but as the IViewModelManager that tracks every registered model.
        /// </summary>
        [Inject("ConversationManager")]
        public IViewModelManager ConversationManagerViewModelManager {
            get {
                return _ConversationManagerViewModelManager;
            }
            set {
                _ConversationManagerViewModelManager = value;
            }
        }

        [Inject("GameManager")]
        public GameManagerViewModel GameManager {
            get {
                return _GameManager;
            }
            set {
                _GameManager = value;
            }
        }

        [Inject("ConversationManager")]
        public ConversationManagerViewModel ConversationManager {
            get {
                return _ConversationManager;
            }
            set {
                _ConversationManager = value;
            }
        }

        /// <summary>
        /// Gets the view models managed by this controller.
        /// </summary>
        public IEnumerable<ConversationManagerViewModel> ConversationManagerViewModels {
            // Filters the manager's contents by type, so anything registered that is not a
            // ConversationManagerViewModel is skipped.
            get { return ConversationManagerViewModelManager.OfType<ConversationManagerViewModel>(); }
        }

        public override void Setup() {
            base.Setup();
        }

        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // A view model of any other type makes this cast throw InvalidCastException.
            this.InitializeConversationManager(((ConversationManagerViewModel)(viewModel)));
        }

        /// <summary>
        /// Create method generated for viewmodel public method.
        /// </summary>
        public virtual ConversationManagerViewModel CreateConversationManager() {
            // A fresh Guid string serves as the identifier, so each call yields a separately
            // identified model.
            return ((ConversationManagerViewModel)(this.Create(Guid.NewGuid().ToString())));
        }

        public override ViewModel CreateEmpty() {
            return new ConversationManagerViewModel(this.EventAggregator);
        }

        /// <summary>
        /// An override that calls this base first gets the command actions wired and the model
        /// registered before its own setup runs.
        /// </summary>
        public virtual void InitializeConversationManager(ConversationManagerViewModel viewModel) {
            // Each Action routes its command into the matching handler below, which unpacks it and
            // calls the overridable hook.
            viewModel.SetupConversationData.Action = new System.Action<SetupConversationDataCommand>(this.SetupConversationDataHandler);
            viewModel.ResetAllConversationData.Action = new System.Action<ResetAllConversationDataCommand>(this.ResetAllConversationDataHandler);
            viewModel.ResetConversationData.Action = new System.Action<ResetConversationDataCommand>(this.ResetConversationDataHandler);
            this.ConversationManagerViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Keeps the manager in step with the live models, so ConversationManagerViewModels no
            // longer yields a disposed one.
            this.ConversationManagerViewModelManager.Remove(viewModel);
        }

        /// <summary>
        /// This function should define command binding
        /// </summary>
        public virtual void ResetAllConversationData(ConversationManagerViewModel viewModel) {
        }

        /// <summary>
        /// This function should define command binding
        /// </summary>
        public virtual void ResetConversationData(ConversationManagerViewModel viewModel) {
        }

        public virtual void SetupConversationDataHandler(SetupConversationDataCommand command) {
            // The as-cast yields null when Sender is not a ConversationManagerViewModel, and that
            // null is passed on to the hook.
            this.SetupConversationData((command.Sender as ConversationManagerViewModel), command.Argument);
        }

        public virtual void ResetAllConversationDataHandler(ResetAllConversationDataCommand command) {
            this.ResetAllConversationData((command.Sender as ConversationManagerViewModel));
        }

        public virtual void ResetConversationDataHandler(ResetConversationDataCommand command) {
            this.ResetConversationData((command.Sender as ConversationManagerViewModel));
        }

        public virtual void SetupConversationData(ConversationManagerViewModel viewModel, ConversationInfo arg) {
        }
    }

    /// <summary>
    /// Carries the ConversationInfo that SetupConversationData receives as its arg.
    /// </summary>
    public class SetupConversationDataCommand : ViewModelCommand {
        private ConversationInfo _Argument;

        /// <summary>
        /// Creates a new <see cref="SetupConversationDataCommand"/> instance.
        /// </summary>
        public SetupConversationDataCommand() {
        }

        public ConversationInfo Argument {
            get {
                return _Argument;
            }
            set {
                _Argument = value;
            }
        }
    }

    /// <summary>
    /// Carries no payload; the Sender alone identifies the view model to reset.
    /// </summary>
    public class ResetAllConversationDataCommand : ViewModelCommand {

        /// <summary>
        /// Creates a new <see cref="ResetAllConversationDataCommand"/> instance.
        /// </summary>
        public ResetAllConversationDataCommand() {
        }
    }

    public class ResetConversationDataCommand : ViewModelCommand {

        /// <summary>
        /// Creates a new <see cref="ResetConversationDataCommand"/> instance.
        /// </summary>
        public ResetConversationDataCommand() {
        }
    }
}
