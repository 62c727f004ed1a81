/*
 * Generated view base of the quest journal: binds the current quest order.
 */

namespace Welravia
{
    public class QuestJournalUIViewBase : BaseUIView
    {
        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("View Model Properties")]
        public int _CurrentQuestGameOrder;

        [UnityEngine.SerializeField, UnityEngine.HideInInspector, uFrame.MVVM.Attributes.UFGroup("CurrentQuestGameOrder")]
        protected bool _CurrentQuestGameOrderOnlyWhenChanged;

        [uFrame.MVVM.Attributes.UFToggleGroup("CurrentQuestGameOrder"), UnityEngine.HideInInspector]
        public bool _BindCurrentQuestGameOrder = true;

        public override System.Type ViewModelType
        {
            get { return typeof(QuestJournalViewModel); }
        }

        public QuestJournalViewModel QuestJournal
        {
            get { return (QuestJournalViewModel)ViewModelObject; }
        }

        protected override void InitializeViewModel(uFrame.MVVM.ViewModels.ViewModel model)
        {
            base.InitializeViewModel(model);
            var typedModel = (QuestJournalViewModel)model;
            typedModel.CurrentQuestGameOrder = _CurrentQuestGameOrder;
        }

        public override void Bind()
        {
            base.Bind();
            if (_BindCurrentQuestGameOrder)
            {
                uFrame.MVVM.Bindings.ViewBindings.BindProperty<int>(this, QuestJournal.CurrentQuestGameOrderProperty, CurrentQuestGameOrderChanged, _CurrentQuestGameOrderOnlyWhenChanged);
            }
        }

        public virtual void CurrentQuestGameOrderChanged(int arg1)
        {
        }
    }
}
