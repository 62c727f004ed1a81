/*
 * Passes keyword bar initialization to the base class and adds nothing else.
 */
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class KeywordBarController : KeywordBarControllerBase
	{
		public override void InitializeKeywordBar(KeywordBarViewModel viewModel)
		{ 
			base.InitializeKeywordBar(viewModel);
        }
    }
}
