/*
 * Generated base of the logo-only intro view. It binds to the intro system's IntroRootViewModel,
 * the intro's one element.
 */
namespace Welravia
{
    public class IntroSceneRootViewBase : uFrame.MVVM.Views.ViewBase
    {
        public override System.Type ViewModelType
        {
            get { return typeof(IntroRootViewModel); }
        }
    }
}
