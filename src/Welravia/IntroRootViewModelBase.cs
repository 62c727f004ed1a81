/*
 * Generated base of the intro root's view model; its Show, Hide, Hidden and Close commands come
 * from BasePopupUIViewModel.
 */
namespace Welravia
{
    public class IntroRootViewModelBase : BasePopupUIViewModel
    {
        public IntroRootViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
