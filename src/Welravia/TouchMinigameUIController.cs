/*
 * Controller for the touch minigame UI. Its initialize override only calls the base
 * implementation.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class TouchMinigameUIController : TouchMinigameUIControllerBase
		{
			public override void InitializeTouchMinigameUI(TouchMinigameUIViewModel viewModel)
			{
				base.InitializeTouchMinigameUI(viewModel);
            }

			#region BASE_METHODS

		    #endregion
		}
}
