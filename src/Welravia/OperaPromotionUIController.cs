/*
 * Concrete OperaPromotionUI controller. Its initialization override only calls the base, which
 * registers the view model with the injected manager.
 */
using uFrame.MVVM.Services;
using uFrame.Kernel;
using uFrame.ECS;
using uFrame.MVVM;
using uFrame.Serialization;
using uFrame.Serialization.Surrogates;
using UnityEngine.Events;

namespace Welravia
{
	public class OperaPromotionUIController : OperaPromotionUIControllerBase
	{
		//methods
		public override void InitializeOperaPromotionUI(OperaPromotionUIViewModel viewModel)
		{
			base.InitializeOperaPromotionUI(viewModel);
		}
		
	}
}
