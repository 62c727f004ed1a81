// Generated half of the make-the-drug minigame view (uFrame MVVM): binds it to MakeDrugMinigameUIViewModel.
namespace Welravia
{
    public class MakeDrugMinigameUIViewBase : BasePopupUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(MakeDrugMinigameUIViewModel); }
        }

        public MakeDrugMinigameUIViewModel MakeDrugMinigameUI
        {
            get { return (MakeDrugMinigameUIViewModel)ViewModelObject; }
        }
    }
}
