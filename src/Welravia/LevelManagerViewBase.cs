/*
 * Generated base of the level manager view. It binds to the LevelManager instance that the scene
 * transition system registers; the level setup itself is BaseLevelManagerView's.
 */
namespace Welravia
{
    public class LevelManagerViewBase : BaseLevelManagerView
    {
        public override string DefaultIdentifier
        {
            get { return "LevelManager"; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(LevelManagerViewModel); }
        }

        public LevelManagerViewModel LevelManager
        {
            get { return ((LevelManagerViewModel)(this.ViewModelObject)); }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
        }
    }
}
