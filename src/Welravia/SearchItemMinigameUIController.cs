/*
 * Controller for the item-search minigame UI. Its initialize override only calls the base
 * implementation.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class SearchItemMinigameUIController : SearchItemMinigameUIControllerBase
		{
			public override void InitializeSearchItemMinigameUI(SearchItemMinigameUIViewModel viewModel)
			{
				base.InitializeSearchItemMinigameUI(viewModel);
            }

			#region BASE_METHODS

		    #endregion
		}
}
