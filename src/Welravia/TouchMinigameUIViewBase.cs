// Generated half of the touch-the-target minigame view (uFrame MVVM): binds it to TouchMinigameUIViewModel.
namespace Welravia
{
    public class TouchMinigameUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(TouchMinigameUIViewModel); }
        }

        public TouchMinigameUIViewModel TouchMinigameUI
        {
            get { return (TouchMinigameUIViewModel)ViewModelObject; }
        }
    }
}
