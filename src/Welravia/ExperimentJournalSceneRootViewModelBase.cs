/*
 * Generated base of the experiment journal scene root's view model; it has no properties or commands of its own.
 */
namespace Welravia
{
    public class ExperimentJournalSceneRootViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        public ExperimentJournalSceneRootViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
