/*
 * Controller for the letter-reading minigame UI. Its initialize override only calls the base
 * implementation.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class ReadLetterMinigameUIController : ReadLetterMinigameUIControllerBase
		{
			public override void InitializeReadLetterMinigameUI(ReadLetterMinigameUIViewModel viewModel)
			{
				base.InitializeReadLetterMinigameUI(viewModel);
            }

			#region BASE_METHODS

		    #endregion
		}
}
