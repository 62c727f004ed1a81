/*
 * Generated view base of the achievement popup: binds ShouldRefreshUI and sends UnlockWelraviaAchievement.
 */

namespace Welravia
{
    public class AchievementUIViewBase : BasePopupUIView
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public bool _ShouldRefreshUI;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("ShouldRefreshUI")]
        protected bool _ShouldRefreshUIOnlyWhenChanged;

        [uFrame.MVVM.Attributes.UFToggleGroup("ShouldRefreshUI"), UnityEngine.HideInInspector]
        public bool _BindShouldRefreshUI = true;

        public override System.Type ViewModelType
        {
            get { return typeof(AchievementUIViewModel); }
        }

        public AchievementUIViewModel AchievementUI
        {
            get { return (AchievementUIViewModel)ViewModelObject; }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            var typedModel = (AchievementUIViewModel)model;
            typedModel.ShouldRefreshUI = _ShouldRefreshUI;
        }

        public override void Bind()
        {
            base.Bind();
            if (_BindShouldRefreshUI)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<bool>(this, AchievementUI.ShouldRefreshUIProperty, ShouldRefreshUIChanged, _ShouldRefreshUIOnlyWhenChanged);
            }
        }

        public virtual void ShouldRefreshUIChanged(bool arg1)
        {
        }

        public virtual void ExecuteUnlockWelraviaAchievement(UnlockWelraviaAchievementCommand command)
        {
            command.Sender = AchievementUI;
            AchievementUI.UnlockWelraviaAchievement.OnNext(command);
        }
    }
}
