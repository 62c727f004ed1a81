/*
 * Generated view base of the London journal: binds the selected entry.
 */

namespace Welravia
{
    public class LondonJournalUIViewBase : BaseUIView
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public int _SelectedItem;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("SelectedItem")]
        protected bool _SelectedItemOnlyWhenChanged;

        [uFrame.MVVM.Attributes.UFToggleGroup("SelectedItem"), UnityEngine.HideInInspector]
        public bool _BindSelectedItem = true;

        public override System.Type ViewModelType
        {
            get { return typeof(LondonJournalViewModel); }
        }

        public LondonJournalViewModel LondonJournal
        {
            get { return (LondonJournalViewModel)ViewModelObject; }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            var typedModel = (LondonJournalViewModel)model;
            typedModel.SelectedItem = _SelectedItem;
        }

        public override void Bind()
        {
            base.Bind();
            if (_BindSelectedItem)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<int>(this, LondonJournal.SelectedItemProperty, SelectedItemChanged, _SelectedItemOnlyWhenChanged);
            }
        }

        public virtual void SelectedItemChanged(int arg1)
        {
        }
    }
}
