/*
 * View base of a popup root that hosts several child popups: its active flag calls OnActive/OnInactive once it
 * changes, Show sets the flag, and Close goes through BasePopupUIController.
 */
namespace Welravia
{
    public class PromotionPopupRootViewBase : uFrame.MVVM.Views.ViewBase
    {
        public override string DefaultIdentifier
        {
            get { return base.DefaultIdentifier; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(BasePopupUIViewModel); }
        }

        public BasePopupUIViewModel BasePopupUI
        {
            get { return (BasePopupUIViewModel)ViewModelObject; }
        }

        public override void Bind()
        {
            base.Bind();
            uFrame.MVVM.Bindings.ViewBindings.BindProperty<bool>(this, BasePopupUI.IsActiveProperty, IsActiveChanged, true);
            uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted<ShowCommand>(this, BasePopupUI.Show, ShowExecuted);
            SubscribeEvent();
        }

        public virtual void IsActiveChanged(bool active)
        {
            if (active) OnActive();
            else OnInactive();
        }

        public virtual void ShowExecuted(ShowCommand command)
        {
            if (!BasePopupUI.IsActive) BasePopupUI.IsActive = true;
        }

        protected virtual void SubscribeEvent()
        {
        }

        protected virtual void OnActive()
        {
        }

        protected virtual void OnInactive()
        {
        }

        public virtual void ExecuteShow()
        {
            var command = new ShowCommand();
            command.Sender = BasePopupUI;
            BasePopupUI.Show.OnNext(command);
        }

        public virtual void ExecuteClose()
        {
            var command = new CloseCommand();
            command.Sender = BasePopupUI;
            BasePopupUI.Close.OnNext(command);
        }
    }
}
