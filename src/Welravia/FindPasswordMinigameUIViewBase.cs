// Generated half of the find-the-password minigame view (uFrame MVVM): binds it to FindPasswordMinigameUIViewModel.
namespace Welravia
{
    public class FindPasswordMinigameUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(FindPasswordMinigameUIViewModel); }
        }

        public FindPasswordMinigameUIViewModel FindPasswordMinigameUI
        {
            get { return (FindPasswordMinigameUIViewModel)ViewModelObject; }
        }
    }
}
