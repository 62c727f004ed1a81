/*
 * Generated view model of IllustGalleryUI; all its members come from BaseIllustGalleryUI.
 */

namespace Welravia
{
    public class IllustGalleryUIViewModelBase : BaseIllustGalleryUIViewModel
    {
        public IllustGalleryUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }

    public class IllustGalleryUIViewModel : IllustGalleryUIViewModelBase
    {
        public IllustGalleryUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
