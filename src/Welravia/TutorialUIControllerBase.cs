/*
 * Tracks tutorial view models in an injected manager registered under TutorialUI. Initialize casts
 * each view model and adds it through InitializeTutorialUI, and DisposingViewModel removes it
 * after the base cleanup.
 */
using System;
using System.Linq;
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class TutorialUIControllerBase : BasePopupUIController
	{
		
		[uFrame.IOC.Inject("TutorialUI")]
		public IViewModelManager TutorialUIViewModelManager {get;set;}
		
		public System.Collections.Generic.IEnumerable<TutorialUIViewModel> TutorialUIViewModels
		{
			get
			{
				// Filters the manager's contents down to this view model type each time it is
				// enumerated.
				return this.TutorialUIViewModelManager.OfType<TutorialUIViewModel>();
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
			this.InitializeTutorialUI((TutorialUIViewModel)viewModel);
		}
		
		public virtual TutorialUIViewModel CreateTutorialUI()
		{
			// Each created view model gets a fresh GUID string as its identifier.
			return (TutorialUIViewModel)Create(System.Guid.NewGuid().ToString());
		}
		
		public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
		{
			return new TutorialUIViewModel(EventAggregator);
		}

		public virtual void InitializeTutorialUI(TutorialUIViewModel viewModel)
		{
			this.TutorialUIViewModelManager.Add(viewModel);
		}
		
		public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
		{
			base.DisposingViewModel(viewModel);
			this.TutorialUIViewModelManager.Remove(viewModel);
		}
	}
}
