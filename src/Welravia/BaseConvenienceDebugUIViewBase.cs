// Generated half of the convenience debug screen view (uFrame MVVM): binds it to BaseConvenienceDebugUIViewModel.
namespace Welravia
{
    public class BaseConvenienceDebugUIViewBase : BaseDebugUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseConvenienceDebugUIViewModel); }
        }
    }
}
