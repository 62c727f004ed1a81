/*
 * Controller for the pause UI. Its initialize override only defers to the base class.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class PauseUIController : PauseUIControllerBase
		{
			public override void InitializePauseUI(PauseUIViewModel viewModel)
			{
				base.InitializePauseUI(viewModel);
            }

			#region BASE_METHODS

		    #endregion
		}
}
