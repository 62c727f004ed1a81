// Generated half of the shared minigame frame view (uFrame MVVM): binds it to MinigameUIViewModel.
namespace Welravia
{
    public class MinigameUIViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(MinigameUIViewModel); }
        }

        public MinigameUIViewModel MinigameUI
        {
            get { return (MinigameUIViewModel)ViewModelObject; }
        }
    }
}
