/*
 * Controller for the promotion UI. Its initialize override only calls the base implementation.
 */
using MEC;
using WelraviaEnums;
using Welravia;
using UnityEngine;

namespace Welravia
{
		public class PromotionUIController : PromotionUIControllerBase
		{
			public override void InitializePromotionUI(PromotionUIViewModel viewModel)
			{
				base.InitializePromotionUI(viewModel);
            }

			#region BASE_METHODS

		    #endregion
		}
}
