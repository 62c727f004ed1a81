/*
 * Generated base of the ending scene's view model; it has no properties or commands of its own.
 */
namespace Welravia
{
    public class EndingViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        public EndingViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
