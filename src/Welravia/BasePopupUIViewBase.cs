/*
 * Generated view base of BasePopupUI: the popup type a new view model starts with.
 */

namespace Welravia
{
    public class BasePopupUIViewBase : BaseUIView
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public PopupType _PopupType;

        // Popups that must not close on the back key clear it; BasePopupUIView pushes ExecuteClose without reading it.
        protected UnityEngine.Events.UnityAction _uiDepthChangedAction;

        public override System.Type ViewModelType
        {
            get { return typeof(BasePopupUIViewModel); }
        }

        public BasePopupUIViewModel BasePopupUI
        {
            get { return (BasePopupUIViewModel)ViewModelObject; }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            var typedModel = (BasePopupUIViewModel)model;
            typedModel.PopupType = _PopupType;
        }
    }
}
