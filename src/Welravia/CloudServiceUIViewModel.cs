/*
 * Passes the event aggregator to CloudServiceUIViewModelBase and adds nothing else.
 */
using uFrame.MVVM;
using uFrame.IOC;
using uFrame.Kernel;
using UniRx;
namespace Welravia
{
	public class CloudServiceUIViewModel : CloudServiceUIViewModelBase
	{
		public CloudServiceUIViewModel(IEventAggregator aggregator)
			: base( aggregator)
		{
		}
	}
}
