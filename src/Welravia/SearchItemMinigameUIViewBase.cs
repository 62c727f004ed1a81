// Generated half of the search-the-items minigame view (uFrame MVVM): binds it to SearchItemMinigameUIViewModel.
namespace Welravia
{
    public class SearchItemMinigameUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(SearchItemMinigameUIViewModel); }
        }

        public SearchItemMinigameUIViewModel SearchItemMinigameUI
        {
            get { return (SearchItemMinigameUIViewModel)ViewModelObject; }
        }
    }
}
