/*
 * Generated view base of BaseUI: binds the active flag and the four commands to overridable hooks, and sends the
 * commands for the view.
 */

namespace Welravia
{
    public class BaseUIViewBase : uFrame.MVVM.Views.ViewBase
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public bool _IsActive;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public bool _IsUFrameBindingFinished;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("IsActive")]
        protected bool _IsActiveOnlyWhenChanged;

        [uFrame.MVVM.Attributes.UFToggleGroup("IsActive"), UnityEngine.HideInInspector]
        public bool _BindIsActive = true;

        [uFrame.MVVM.Attributes.UFToggleGroup("Show"), UnityEngine.HideInInspector]
        public bool _BindShow = true;

        [uFrame.MVVM.Attributes.UFToggleGroup("Hide"), UnityEngine.HideInInspector]
        public bool _BindHide = true;

        [uFrame.MVVM.Attributes.UFToggleGroup("Hidden"), UnityEngine.HideInInspector]
        public bool _BindHidden = true;

        [uFrame.MVVM.Attributes.UFToggleGroup("Close"), UnityEngine.HideInInspector]
        public bool _BindClose = true;

        public override System.Type ViewModelType
        {
            get { return typeof(BaseUIViewModel); }
        }

        public BaseUIViewModel BaseUI
        {
            get { return (BaseUIViewModel)ViewModelObject; }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            var typedModel = (BaseUIViewModel)model;
            typedModel.IsActive = _IsActive;
            typedModel.IsUFrameBindingFinished = _IsUFrameBindingFinished;
        }

        public override void Bind()
        {
            base.Bind();
            if (_BindIsActive)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<bool>(this, BaseUI.IsActiveProperty, IsActiveChanged, _IsActiveOnlyWhenChanged);
            }
            if (_BindShow)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted<ShowCommand>(this, BaseUI.Show, ShowExecuted);
            }
            if (_BindHide)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted<HideCommand>(this, BaseUI.Hide, HideExecuted);
            }
            if (_BindHidden)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted<HiddenCommand>(this, BaseUI.Hidden, HiddenExecuted);
            }
            if (_BindClose)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted<CloseCommand>(this, BaseUI.Close, CloseExecuted);
            }
        }

        public virtual void IsActiveChanged(bool arg1)
        {
        }

        public virtual void ShowExecuted(ShowCommand command)
        {
        }

        public virtual void HideExecuted(HideCommand command)
        {
        }

        public virtual void HiddenExecuted(HiddenCommand command)
        {
        }

        public virtual void CloseExecuted(CloseCommand command)
        {
        }

        public virtual void ExecuteShow()
        {
            var command = new ShowCommand();
            command.Sender = BaseUI;
            BaseUI.Show.OnNext(command);
        }

        public virtual void ExecuteHidden()
        {
            var command = new HiddenCommand();
            command.Sender = BaseUI;
            BaseUI.Hidden.OnNext(command);
        }

        public virtual void ExecuteClose()
        {
            var command = new CloseCommand();
            command.Sender = BaseUI;
            BaseUI.Close.OnNext(command);
        }
    }
}
