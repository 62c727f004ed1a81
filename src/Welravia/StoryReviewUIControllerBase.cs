/*
 * Tracks story review view models in an injected manager registered under StoryReviewUI, building
 * on the base story review controller. Initialize casts each view model and adds it through
 * InitializeStoryReviewUI, and DisposingViewModel removes it after the base cleanup.
 */
using System;
using System.Linq;
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class StoryReviewUIControllerBase : BaseStoryReviewUIController
	{
		
		[uFrame.IOC.Inject("StoryReviewUI")]
		public IViewModelManager StoryReviewUIViewModelManager {get;set;}
		
		public System.Collections.Generic.IEnumerable<StoryReviewUIViewModel> StoryReviewUIViewModels
		{
			get
			{
				// Filters the manager's contents down to this view model type each time it is
				// enumerated.
				return this.StoryReviewUIViewModelManager.OfType<StoryReviewUIViewModel>();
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
			this.InitializeStoryReviewUI((StoryReviewUIViewModel)viewModel);
		}
		
		public virtual StoryReviewUIViewModel CreateStoryReviewUI()
		{
			// Each created view model gets a fresh GUID string as its identifier.
			return (StoryReviewUIViewModel)Create(System.Guid.NewGuid().ToString());
		}
		
		public override uFrame.MVVM.ViewModels.ViewModel CreateEmpty()
		{
			return new StoryReviewUIViewModel(EventAggregator);
		}

		public virtual void InitializeStoryReviewUI(StoryReviewUIViewModel viewModel)
		{
			this.StoryReviewUIViewModelManager.Add(viewModel);
		}
		
		public override void DisposingViewModel(uFrame.MVVM.ViewModels.ViewModel viewModel)
		{
			base.DisposingViewModel(viewModel);
			this.StoryReviewUIViewModelManager.Remove(viewModel);
		}
	}
}
