/*
 * Passes basket UI initialization to the base class without adding behavior.
 */
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class BasketUIController : BasketUIControllerBase
	{
		public override void InitializeBasketUI(BasketUIViewModel viewModel)
		{ 
			base.InitializeBasketUI(viewModel);
        }
    }
}
