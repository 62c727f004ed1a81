/*
 * Tracks search-item minigame view models in an injected manager registered under
 * SearchItemMinigameUI. Initialize casts each view model and adds it to the manager through
 * InitializeSearchItemMinigameUI. DisposingViewModel removes it again after the base cleanup.
 */
using System;
using System.Linq;
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class SearchItemMinigameUIControllerBase : BasePopupUIController
	{
		
		[uFrame.IOC.Inject("SearchItemMinigameUI")]
		public IViewModelManager SearchItemMinigameUIViewModelManager {get;set;}
		
		public System.Collections.Generic.IEnumerable<SearchItemMinigameUIViewModel> SearchItemMinigameUIViewModels
		{
			get
			{
				// Filters the manager's contents down to this view model type, and the filter is
				// evaluated again on each enumeration.
				return this.SearchItemMinigameUIViewModelManager.OfType<SearchItemMinigameUIViewModel>();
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
			this.InitializeSearchItemMinigameUI((SearchItemMinigameUIViewModel)viewModel);
		}
		
		public virtual SearchItemMinigameUIViewModel CreateSearchItemMinigameUI()
		{
			// Each created view model gets a fresh GUID string as its identifier.
			return (SearchItemMinigameUIViewModel)Create(System.Guid.NewGuid().ToString());
		}
		
		public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
		{
			return new SearchItemMinigameUIViewModel(EventAggregator);
		}

		public virtual void InitializeSearchItemMinigameUI(SearchItemMinigameUIViewModel viewModel)
		{
			this.SearchItemMinigameUIViewModelManager.Add(viewModel);
		}
		
		public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
		{
			base.DisposingViewModel(viewModel);
			this.SearchItemMinigameUIViewModelManager.Remove(viewModel);
		}
	}
}
