/*
 * Controller for the puzzle minigame UI. Its initialize override only calls the base
 * implementation.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class PuzzleMinigameUIController : PuzzleMinigameUIControllerBase
		{
			public override void InitializePuzzleMinigameUI(PuzzleMinigameUIViewModel viewModel)
			{
				base.InitializePuzzleMinigameUI(viewModel);
            }

			#region BASE_METHODS

		    #endregion
		}
}
