/*
 * Base controller for debug screen view models, built on top of BaseUIController. uFrame's
 * container injects a view model manager named "BaseDebugUI". Initialize registers each view model
 * in that manager after the inherited setup, and DisposingViewModel unregisters it after the
 * inherited teardown, so the manager holds the live view models.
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


    public class BaseDebugUIControllerBase : BaseUIController
    {

        /// <summary>
        /// This stays null until injection. Initialize, DisposingViewModel and
        /// BaseDebugUIViewModels all read it.
        /// </summary>
        private uFrame.MVVM.ViewModels.IViewModelManager _BaseDebugUIViewModelManager;

        public BaseDebugUIControllerBase()
        {
        }

        [uFrame.IOC.InjectAttribute("BaseDebugUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseDebugUIViewModelManager
        {
            get
            {
                return _BaseDebugUIViewModelManager;
            }
            set
            {
                _BaseDebugUIViewModelManager = value;
            }
        }

        public System.Collections.Generic.IEnumerable<BaseDebugUIViewModel> BaseDebugUIViewModels
        {
            get
            {
                // OfType yields lazily and drops entries of other types, so each enumeration shows
                // the current contents.
                return BaseDebugUIViewModelManager.OfType<BaseDebugUIViewModel>();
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
            // BaseDebugUIViewModel.
            InitializeBaseDebugUI((BaseDebugUIViewModel)viewModel);

		}
		
        /// <summary>
        /// This is a convenience method to create and initialize a BaseDebugUI on the controller.
        ///<see cref="IRepository.Create{T}"/> 
        /// </summary>
        /// <returns>The viewmodel that was created</returns>
        public virtual BaseDebugUIViewModel CreateBaseDebugUI() {
            // A fresh GUID string is used as the identifier handed to the inherited Create.
            return (BaseDebugUIViewModel)Create(System.Guid.NewGuid().ToString());
        }        
		
        public override ViewModel CreateEmpty()
        {
            // The new view model is built with this controller's EventAggregator.
            return
            	new BaseDebugUIViewModel(EventAggregator);
        }

        public virtual void InitializeBaseDebugUI(BaseDebugUIViewModel viewModel)
        {
          BaseDebugUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // The view model is removed only after the inherited DisposingViewModel has run.
            BaseDebugUIViewModelManager.Remove(viewModel);
        }
    }
}
