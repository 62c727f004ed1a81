/*
 * Controller for the drug-making minigame UI. Its initialize override only calls the base
 * implementation.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class MakeDrugMinigameUIController : MakeDrugMinigameUIControllerBase
		{
			public override void InitializeMakeDrugMinigameUI(MakeDrugMinigameUIViewModel viewModel)
			{
				base.InitializeMakeDrugMinigameUI(viewModel);
            }

			#region BASE_METHODS

		    #endregion
		}
}
