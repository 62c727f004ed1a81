/*
 * Base controller for data debug screen view models, built on top of BaseDebugUIController. The
 * container injects a view model manager named "DataDebugUI". Initialize adds each view model to
 * it after the inherited setup, and DisposingViewModel removes it after the inherited teardown, so
 * the manager holds the view models between those two points.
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


    public class DataDebugUIControllerBase : BaseDebugUIController
    {

        /// <summary>
        /// This stays null until injection, and all of the view model bookkeeping below reads it.
        /// </summary>
        private uFrame.MVVM.ViewModels.IViewModelManager _DataDebugUIViewModelManager;

        public DataDebugUIControllerBase()
        {
        }

        [uFrame.IOC.InjectAttribute("DataDebugUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager DataDebugUIViewModelManager
        {
            get
            {
                return _DataDebugUIViewModelManager;
            }
            set
            {
                _DataDebugUIViewModelManager = value;
            }
        }

        public System.Collections.Generic.IEnumerable<DataDebugUIViewModel> DataDebugUIViewModels
        {
            get
            {
                // OfType is evaluated lazily and skips entries of other types, so each enumeration
                // reflects the manager's current contents.
                return DataDebugUIViewModelManager.OfType<DataDebugUIViewModel>();
            }


        }

        public override void Setup()
        {
            base.Setup();
        }
		
		public override void Initialize(ViewModel viewModel)
		{
			base.Initialize(viewModel);
            // The cast throws InvalidCastException for any view model that is not a
            // DataDebugUIViewModel.
            InitializeDataDebugUI((DataDebugUIViewModel)viewModel);

		}
		
        /// <summary>
        /// This is a convenience method to create and initialize a DataDebugUI on the controller.
        ///<see cref="IRepository.Create{T}"/> 
        /// </summary>
        /// <returns>The viewmodel that was created</returns>
        public virtual DataDebugUIViewModel CreateDataDebugUI() {
            // A new GUID string is passed to the inherited Create as the identifier.
            return (DataDebugUIViewModel)Create(System.Guid.NewGuid().ToString());
        }        
		
        public override ViewModel CreateEmpty()
        {
            // The new view model is given this controller's EventAggregator.
            return
            	new DataDebugUIViewModel(EventAggregator);
        }

        public virtual void InitializeDataDebugUI(DataDebugUIViewModel viewModel)
        {
          DataDebugUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removal happens after the inherited DisposingViewModel has run.
            DataDebugUIViewModelManager.Remove(viewModel);
        }
    }
}
