/*
 * Timeline view models are created through the inherited Create with a new GUID string, or as bare
 * instances via CreateEmpty. Initialize funnels each one into InitializeTimelineUI, which
 * registers it in the injected manager. DisposingViewModel removes it again, and
 * TimelineUIViewModels reads the manager's current contents, so the manager must be injected
 * before any of these calls.
 */
using System.Linq;
namespace Welravia {
    using System;
    using System.Collections.Generic;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.IOC;
    using uFrame.MVVM.Services;
    using uFrame.MVVM.Databinding;
    using uFrame.Attributes;
    
    public class TimelineUIControllerBase : BasePopupUIController {
        
        private uFrame.MVVM.ViewModels.IViewModelManager _TimelineUIViewModelManager;

        public TimelineUIControllerBase() {
        }

        /// <summary>
        /// The "TimelineUI" key selects which registered manager the container injects.
        /// </summary>
        [uFrame.IOC.Inject("TimelineUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager TimelineUIViewModelManager {
            get {
                return _TimelineUIViewModelManager;
            }
            set {
                _TimelineUIViewModelManager = value;
            }
        }

        /// <summary>
        /// Accessor for TimelineUIViewModels
        /// </summary>
        public System.Collections.Generic.IEnumerable<TimelineUIViewModel> TimelineUIViewModels {
            get {
                // OfType drops manager entries of other types and is evaluated lazily, so each
                // enumeration reflects the manager's contents at that moment.
                return this.TimelineUIViewModelManager.OfType<TimelineUIViewModel>();
            }
        }

        public override void Setup() {
            base.Setup();            
        }

        /// <summary>
        /// Initializes the given view model
        /// </summary>
        /// <param name="viewModel"></param>
        public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any other view model type, so only
            // TimelineUIViewModel instances are added to the manager.
            this.InitializeTimelineUI(((TimelineUIViewModel)(viewModel)));
        }

		public virtual Welravia.TimelineUIViewModel CreateTimelineUI()
		{
			return ((TimelineUIViewModel)(this.Create(System.Guid.NewGuid().ToString())));
		}

        /// <summary>
        /// Creates a new ViewModel of type <see cref="Welravia.TimelineUIViewModel" /> without initializing it.
        /// </summary>
        public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty() {
            // Passing the controller's EventAggregator gives the new instance the same aggregator
            // as the controller.
            return new TimelineUIViewModel(this.EventAggregator);
        }

        /// <summary>
        /// Initialize TimelineUI
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual void InitializeTimelineUI(TimelineUIViewModel viewModel) {
            this.TimelineUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removal follows the base disposal step.
            this.TimelineUIViewModelManager.Remove(viewModel);
        }    
   
        
    }
}
