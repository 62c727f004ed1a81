// Generated half of the shared debug screen view (uFrame MVVM): binds it to BaseDebugUIViewModel.
namespace Welravia
{
    public class BaseDebugUIViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseDebugUIViewModel); }
        }
    }
}
