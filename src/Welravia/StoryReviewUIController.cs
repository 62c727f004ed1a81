/*
 * Controller for the story review UI. Its initialize override only calls the base implementation.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class StoryReviewUIController : StoryReviewUIControllerBase
		{
			public override void InitializeStoryReviewUI(StoryReviewUIViewModel viewModel)
			{
				base.InitializeStoryReviewUI(viewModel);
			}


			#region BASE_METHODS

		    #endregion
		}
}
