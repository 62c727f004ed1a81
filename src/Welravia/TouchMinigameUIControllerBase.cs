/*
 * Tracks touch minigame view models in an injected manager registered under TouchMinigameUI.
 * Initialize casts each view model and adds it to the manager through InitializeTouchMinigameUI.
 * DisposingViewModel removes it again after the base cleanup.
 */
using System;
using System.Linq;
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class TouchMinigameUIControllerBase : BasePopupUIController
	{
		
		[uFrame.IOC.Inject("TouchMinigameUI")]
		public IViewModelManager TouchMinigameUIViewModelManager {get;set;}
		
		public System.Collections.Generic.IEnumerable<TouchMinigameUIViewModel> TouchMinigameUIViewModels
		{
			get
			{
				// Filters the manager's contents down to this view model type each time it is
				// enumerated.
				return this.TouchMinigameUIViewModelManager.OfType<TouchMinigameUIViewModel>();
			}
		}
		
		public override void Setup()
		{
			base.Setup();
		}
		
		public override void Initialize(uFrame.MVVM.ViewModels.ViewModel viewModel)
		{
			base.Initialize(viewModel);
			// The cast throws if a view model of any other type is passed in.
			this.InitializeTouchMinigameUI((TouchMinigameUIViewModel)viewModel);
		}
		
		public virtual TouchMinigameUIViewModel CreateTouchMinigameUI()
		{
			// Each created view model gets a fresh GUID string as its identifier.
			return (TouchMinigameUIViewModel)Create(System.Guid.NewGuid().ToString());
		}
		
		public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
		{
			return new TouchMinigameUIViewModel(EventAggregator);
		}

		public virtual void InitializeTouchMinigameUI(TouchMinigameUIViewModel viewModel)
		{
			this.TouchMinigameUIViewModelManager.Add(viewModel);
		}
		
		public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
		{
			base.DisposingViewModel(viewModel);
			this.TouchMinigameUIViewModelManager.Remove(viewModel);
		}
	}
}
