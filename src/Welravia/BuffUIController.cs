/*
 * Passes buff UI initialization to the base class, adding nothing else.
 */
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class BuffUIController : BuffUIControllerBase
	{
		public override void InitializeBuffUI(BuffUIViewModel viewModel)
		{ 
			base.InitializeBuffUI(viewModel);
        }
    }
}
