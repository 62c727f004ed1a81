/*
 * Letter cursor controller whose initializer just forwards to the base class initialization.
 */
using uFrame.MVVM.ViewModels;
using UniRx;

namespace Welravia
{
	public class LetterCursorController : LetterCursorControllerBase
	{
		public override void InitializeLetterCursor(LetterCursorViewModel viewModel)
		{ 
			base.InitializeLetterCursor(viewModel);
        }
    }
}
