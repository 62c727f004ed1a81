/*
 * Generated view base of the main menu root. It binds to the "MainMenuRoot" instance and passes
 * each change of CurrentScreenType to CurrentScreenTypeChanged.
 */
namespace Welravia
{
    public class MainMenuRootViewBase : uFrame.MVVM.Views.ViewBase
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("CurrentScreenType")]
        protected bool _CurrentScreenTypeOnlyWhenChanged;

        [uFrame.MVVM.Attributes.UFToggleGroup("CurrentScreenType"), UnityEngine.HideInInspector]
        public bool _BindCurrentScreenType = true;

        public override string DefaultIdentifier
        {
            get { return "MainMenuRoot"; }
        }

        public override System.Type ViewModelType
        {
            get { return typeof(MainMenuRootViewModel); }
        }

        public MainMenuRootViewModel MainMenuRoot
        {
            get { return ((MainMenuRootViewModel)(this.ViewModelObject)); }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
            if (this._BindCurrentScreenType)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<System.Type>(this, this.MainMenuRoot.CurrentScreenTypeProperty, this.CurrentScreenTypeChanged, this._CurrentScreenTypeOnlyWhenChanged);
            }
        }

        public virtual void CurrentScreenTypeChanged(System.Type arg1)
        {
        }
    }
}
