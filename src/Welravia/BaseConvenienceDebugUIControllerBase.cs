/*
 * Base controller for convenience debug screen view models, built on top of BaseDebugUIController.
 * uFrame's container injects a view model manager registered under the name
 * "BaseConvenienceDebugUI". Initialize adds each view model to that manager after the inherited
 * setup, and DisposingViewModel removes it after the inherited teardown. The manager therefore
 * tracks each view model from initialization until disposal.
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


    public class BaseConvenienceDebugUIControllerBase : BaseDebugUIController
    {

        /// <summary>
        /// This is null until the container injects it. It must be set before any view model is
        /// initialized, disposed or listed, because all three uses read it.
        /// </summary>
        private uFrame.MVVM.ViewModels.IViewModelManager _BaseConvenienceDebugUIViewModelManager;

        public BaseConvenienceDebugUIControllerBase()
        {
        }

        [uFrame.IOC.InjectAttribute("BaseConvenienceDebugUI")]
        public uFrame.MVVM.ViewModels.IViewModelManager BaseConvenienceDebugUIViewModelManager
        {
            get
            {
                return _BaseConvenienceDebugUIViewModelManager;
            }
            set
            {
                _BaseConvenienceDebugUIViewModelManager = value;
            }
        }

        public System.Collections.Generic.IEnumerable<BaseConvenienceDebugUIViewModel> BaseConvenienceDebugUIViewModels
        {
            get
            {
                // OfType filters lazily, so entries of other types are skipped and each
                // enumeration reflects the manager's contents at that moment.
                return BaseConvenienceDebugUIViewModelManager.OfType<BaseConvenienceDebugUIViewModel>();
            }


        }

        public override void Setup()
        {
            base.Setup();
        }
		
		public override void Initialize(ViewModel viewModel)
		{
			base.Initialize(viewModel);
            // The cast throws InvalidCastException if a different kind of view model reaches this
            // controller.
            InitializeBaseConvenienceDebugUI((BaseConvenienceDebugUIViewModel)viewModel);

		}
		
        /// <summary>
        /// This is a convenience method to create and initialize a BaseConvenienceDebugUI on the controller.
        ///<see cref="IRepository.Create{T}"/> 
        /// </summary>
        /// <returns>The viewmodel that was created</returns>
        public virtual BaseConvenienceDebugUIViewModel CreateBaseConvenienceDebugUI() {
            // A new GUID string is passed as the identifier to the inherited Create, so each call
            // requests a distinct view model.
            return (BaseConvenienceDebugUIViewModel)Create(System.Guid.NewGuid().ToString());
        }        
		
        public override ViewModel CreateEmpty()
        {
            // The new view model is given this controller's EventAggregator.
            return
            	new BaseConvenienceDebugUIViewModel(EventAggregator);
        }

        public virtual void InitializeBaseConvenienceDebugUI(BaseConvenienceDebugUIViewModel viewModel)
        {
          BaseConvenienceDebugUIViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // The inherited teardown runs before the manager drops the view model.
            BaseConvenienceDebugUIViewModelManager.Remove(viewModel);
        }
    }
}
