/*
 * Generated view base of SNSRewardUI.
 */

namespace Welravia
{
    public class SNSRewardUIViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseUIViewModel); }
        }
    }
}
