/*
 * Generated base of the ending scene's view, bound to EndingViewModel.
 */
namespace Welravia
{
    public class EndingViewBase : uFrame.MVVM.Views.ViewBase
    {
        public override System.Type ViewModelType
        {
            get { return typeof(EndingViewModel); }
        }
    }
}
