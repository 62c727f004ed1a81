/*
 * Controller for the general minigame UI. Its initialize override only defers to the base class.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class MinigameUIController : MinigameUIControllerBase
		{
			public override void InitializeMinigameUI(MinigameUIViewModel viewModel)
			{
				base.InitializeMinigameUI(viewModel);
            }

			#region BASE_METHODS

		    #endregion
		}
}
