/*
 * Base controller for dashboard debug screen view models, built on top of BaseDebugUIController.
 * The container injects a view model manager named "DashBoardDebugUI". Initialize runs the
 * inherited setup, then adds the view model to that manager. DisposingViewModel runs the inherited
 * teardown, then removes it. The manager thus follows each view model from initialization to
 * disposal.
 */
using JetBrains.Annotations;
using UnityEngine;
using uFrame.IOC;


namespace Welravia
{
    using System;
    using System.Linq;
    using uFrame.Kernel;
    using UnityEngine.Events;
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;
    using RSG;
    using Assets.Scripts.Data;


    public class DashBoardDebugUIControllerBase : BaseDebugUIController
    {

        /// <summary>
        /// This is null until the container injects it. Every method here that touches view models
        /// depends on it.
        /// </summary>
        private uFrame.MVVM.ViewModels.IViewModelManager _DashBoardDebugUIViewModelManager;

        public DashBoardDebugUIControllerBase()
        {
        }

        [uFrame.IOC.InjectAttribute("DashBoardDebugUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager DashBoardDebugUIViewModelManager
        {
            get
            {
                return _DashBoardDebugUIViewModelManager;
            }
            set
            {
                _DashBoardDebugUIViewModelManager = value;
            }
        }

        public System.Collections.Generic.IEnumerable<DashBoardDebugUIViewModel> DashBoardDebugUIViewModels
        {
            get
            {
                // The filtering is lazy, so the result reflects the manager at the moment it is
                // enumerated, and entries of other types are skipped.
                return DashBoardDebugUIViewModelManager.OfType<DashBoardDebugUIViewModel>();
            }


        }

        public override void Setup()
        {
            base.Setup();
        }
		
		public override void Initialize(ViewModel viewModel)
		{
			base.Initialize(viewModel);
            // Inherited initialization comes first. The cast throws InvalidCastException if the
            // view model is not a DashBoardDebugUIViewModel.
            InitializeDashBoardDebugUI((DashBoardDebugUIViewModel)viewModel);

		}
		
        /// <summary>
        /// This is a convenience method to create and initialize a DashBoardDebugUI on the controller.
        ///<see cref="IRepository.Create{T}"/> 
        /// </summary>
        /// <returns>The viewmodel that was created</returns>
        public virtual DashBoardDebugUIViewModel CreateDashBoardDebugUI() {
            // Each call passes a new GUID string to the inherited Create as the identifier.
            return (DashBoardDebugUIViewModel)Create(System.Guid.NewGuid().ToString());
        }        
		
        public override ViewModel CreateEmpty()
        {
            // The new view model shares this controller's EventAggregator.
            return
            	new DashBoardDebugUIViewModel(EventAggregator);
        }

        public virtual void InitializeDashBoardDebugUI(DashBoardDebugUIViewModel viewModel)
        {
          DashBoardDebugUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // The inherited teardown runs before the manager drops the view model.
            DashBoardDebugUIViewModelManager.Remove(viewModel);
        }
    }
}
