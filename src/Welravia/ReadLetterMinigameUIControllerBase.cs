/*
 * Tracks read-letter minigame view models in an injected manager registered under
 * ReadLetterMinigameUI. Initialize casts each view model and adds it to the manager through
 * InitializeReadLetterMinigameUI. DisposingViewModel removes it again after the base cleanup.
 */
using System;
using System.Linq;
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class ReadLetterMinigameUIControllerBase : BasePopupUIController
	{
		
		[uFrame.IOC.Inject("ReadLetterMinigameUI")]
		public IViewModelManager ReadLetterMinigameUIViewModelManager {get;set;}
		
		public System.Collections.Generic.IEnumerable<ReadLetterMinigameUIViewModel> ReadLetterMinigameUIViewModels
		{
			get
			{
				// Filters the manager's contents down to this view model type, and the filter is
				// evaluated again on each enumeration.
				return this.ReadLetterMinigameUIViewModelManager.OfType<ReadLetterMinigameUIViewModel>();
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
			this.InitializeReadLetterMinigameUI((ReadLetterMinigameUIViewModel)viewModel);
		}
		
		public virtual ReadLetterMinigameUIViewModel CreateReadLetterMinigameUI()
		{
			// Each created view model gets a fresh GUID string as its identifier.
			return (ReadLetterMinigameUIViewModel)Create(System.Guid.NewGuid().ToString());
		}
		
		public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
		{
			return new ReadLetterMinigameUIViewModel(EventAggregator);
		}

		public virtual void InitializeReadLetterMinigameUI(ReadLetterMinigameUIViewModel viewModel)
		{
			this.ReadLetterMinigameUIViewModelManager.Add(viewModel);
		}
		
		public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
		{
			base.DisposingViewModel(viewModel);
			this.ReadLetterMinigameUIViewModelManager.Remove(viewModel);
		}
	}
}
