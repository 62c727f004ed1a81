// Generated half of the puzzle minigame view (uFrame MVVM): binds it to PuzzleMinigameUIViewModel.
namespace Welravia
{
    public class PuzzleMinigameUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(PuzzleMinigameUIViewModel); }
        }

        public PuzzleMinigameUIViewModel PuzzleMinigameUI
        {
            get { return (PuzzleMinigameUIViewModel)ViewModelObject; }
        }
    }
}
