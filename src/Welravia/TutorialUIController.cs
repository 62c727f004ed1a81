/*
 * Controller for the tutorial UI. Its initialize override only defers to the base class.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class TutorialUIController : TutorialUIControllerBase
		{
			public override void InitializeTutorialUI(TutorialUIViewModel viewModel)
			{
				base.InitializeTutorialUI(viewModel);
            }

			#region BASE_METHODS

		    #endregion
		}
}
