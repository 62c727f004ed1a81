/*
 * Tracks the live achievement popup view models in an injected manager and passes their five
 * commands to methods a subclass overrides. A view model joins the manager when Initialize binds
 * its commands, and leaves it in DisposingViewModel. AchievementUIViewModels therefore lists only
 * view models that have been initialized and not yet disposed. Each command's Action points at a
 * Handler method, which reads the sender as an AchievementUIViewModel and calls the like-named
 * method. That method does nothing here until a subclass overrides it.
 */
using System;
using System.Collections.Generic; 
using System.Linq;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;


namespace Welravia { 
    /// <summary>
    /// This class is a generated base class for Welravia:AchievementUIController.
    /// 
    /// </summary>
    public class AchievementUIControllerBase : BasePopupUIController {
        
        /// <summary>
        /// Stays null until injection fills it, and every member that adds, removes or lists view
        /// models reads it.
        /// </summary>
        private IViewModelManager _AchievementUIViewModelManager;
        
        public AchievementUIControllerBase() : 
                base() {
        }
        
        /// <summary>
        /// Constructor dependency.
        /// </summary>
        [Inject("AchievementUI")]
        public IViewModelManager AchievementUIViewModelManager {
            // Filled by injection under the "AchievementUI" key; this one manager object is shared
            // by all the tracking code below.
            get {
                return _AchievementUIViewModelManager;
            }
            set {
                _AchievementUIViewModelManager = value;
            }
        }
        
        public IEnumerable<AchievementUIViewModel> AchievementUIViewModels {
            get {
                // OfType filters lazily, so each enumeration reads the manager's current contents
                // and skips entries of other types; it throws ArgumentNullException while the
                // manager is still null.
                return this.AchievementUIViewModelManager.OfType<AchievementUIViewModel>();
            }
        }
        
        /// <summary>
        /// Gets fired once the dependency properties are injected.
        /// </summary>
        public override void Setup() {
            base.Setup();
        }
        
        /// <summary>
        /// Gets called when a new viewmodel has been created (aka when an entity is created)
        /// </summary>
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The direct cast throws InvalidCastException for any other view model type, before
            // any command is bound or the view model is tracked.
            this.InitializeAchievementUI(((AchievementUIViewModel)(viewModel)));
        }
        
        /// <summary>
        /// Creates a new AchievementUIViewModel instance.
        /// </summary>
        public virtual AchievementUIViewModel CreateAchievementUI() {
            // A fresh GUID string is the identifier, so each call asks for a distinct one; the
            // cast throws if Create hands back a view model of another type.
            return ((AchievementUIViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // The new view model gets the controller's own EventAggregator instance.
            return new AchievementUIViewModel(EventAggregator);
        }

        /// <summary>
        /// Binds the commands methods
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void InitializeAchievementUI(AchievementUIViewModel viewModel) {
				// Assigning Action replaces any earlier binding, so rebinding one view model still
				// leaves a single handler per command.
				viewModel.Reload.Action = new System.Action<ReloadCommand>(this.ReloadHandler);
				viewModel.Load.Action = new System.Action<LoadCommand>(this.LoadHandler);
				viewModel.Save.Action = new System.Action<SaveCommand>(this.SaveHandler);
				viewModel.UnlockWelraviaAchievement.Action = new System.Action<UnlockWelraviaAchievementCommand>(this.UnlockWelraviaAchievementHandler);
				viewModel.RestoreAchievementItem.Action = new System.Action<RestoreAchievementItemCommand>(this.RestoreAchievementItemHandler);
            // Adding only after the five bindings means a view model never appears in
            // AchievementUIViewModels with unbound commands.
            this.AchievementUIViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Base disposal runs while the view model is still in the manager; removing it
            // afterwards stops AchievementUIViewModels from listing it.
            this.AchievementUIViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Command Handler
        /// </summary>
        public virtual void Reload(AchievementUIViewModel viewModel) {
        }
        
        /// <summary>
        /// Command Handler
        /// </summary>
        public virtual void Load(AchievementUIViewModel viewModel) {
        }
        
        /// <summary>
        /// Command Handler
        /// </summary>
        public virtual void Save(AchievementUIViewModel viewModel) {
        }
        
        /// <summary>
        /// Command Handler
        /// </summary>
        public virtual void RestoreAchievementItem(AchievementUIViewModel viewModel) {
        }
        
        public virtual void ReloadHandler(ReloadCommand command) {
            // The as cast gives null when the sender is not an AchievementUIViewModel, so an
            // override of Reload must allow for null; the command object is dropped.
            this.Reload(command.Sender as AchievementUIViewModel);
        }
        
        public virtual void LoadHandler(LoadCommand command) {
            // Same forwarding as ReloadHandler: only the sender reaches Load, and it is null if it
            // is of another type.
            this.Load(command.Sender as AchievementUIViewModel);
        }
        
        public virtual void SaveHandler(SaveCommand command) {
            // Overriding this handler instead of Save skips the forwarding to Save entirely.
            this.Save(command.Sender as AchievementUIViewModel);
        }
        
        public virtual void UnlockWelraviaAchievementHandler(UnlockWelraviaAchievementCommand command) {
            // Unlike the other handlers, this one passes the command as well, so the
            // UnlockWelraviaAchievement override can read the command's data; the sender may still
            // be null.
            this.UnlockWelraviaAchievement(command.Sender as AchievementUIViewModel, command);
        }
        
        public virtual void RestoreAchievementItemHandler(RestoreAchievementItemCommand command) {
            // RestoreAchievementItem receives only the sender view model, or null for another
            // type.
            this.RestoreAchievementItem(command.Sender as AchievementUIViewModel);
        }
        
        /// <summary>
        /// This method must be overridden and will be called after UnlockWelraviaAchievement Command is executed. It will contain game logic.
        /// </summary>
        /// <param name="arg">The UnlockWelraviaAchievementCommand dto</param>
        public virtual void UnlockWelraviaAchievement(AchievementUIViewModel viewModel, UnlockWelraviaAchievementCommand arg) {
        }
    }
}
