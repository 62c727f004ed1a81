/*
 * Generated view model of the quest journal: its entries, the unlocked entry of each quest order, the current order
 * and the commands QuestJournalController handles.
 */

namespace Welravia
{
    public class QuestJournalViewModelBase : BaseUIViewModel
    {
        private uFrame.MVVM.ViewModels.P<int> _CurrentQuestGameOrderProperty;
        private uFrame.MVVM.ViewModels.P<System.Collections.Generic.SortedDictionary<int, int>> _UnlockedItemNumDictProperty;
        private uFrame.MVVM.ViewModels.ModelCollection<QuestJournalItemViewModel> _ItemCollection;
        private uFrame.MVVM.ViewModels.Signal<SaveCommand> _Save;
        private uFrame.MVVM.ViewModels.Signal<LoadCommand> _Load;
        private uFrame.MVVM.ViewModels.Signal<ReloadCommand> _Reload;
        private uFrame.MVVM.ViewModels.Signal<SetQuestJournalItemSaveDataCommand> _SetQuestJournalItemSaveData;
        private uFrame.MVVM.ViewModels.Signal<UnlockQuestJournalItemInfoCommand> _UnlockQuestJournalItemInfo;

        public QuestJournalViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<int> CurrentQuestGameOrderProperty
        {
            get { return _CurrentQuestGameOrderProperty; }
            set { _CurrentQuestGameOrderProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<System.Collections.Generic.SortedDictionary<int, int>> UnlockedItemNumDictProperty
        {
            get { return _UnlockedItemNumDictProperty; }
            set { _UnlockedItemNumDictProperty = value; }
        }

        public virtual int CurrentQuestGameOrder
        {
            get { return CurrentQuestGameOrderProperty.Value; }
            set { CurrentQuestGameOrderProperty.Value = value; }
        }

        public virtual System.Collections.Generic.SortedDictionary<int, int> UnlockedItemNumDict
        {
            get { return UnlockedItemNumDictProperty.Value; }
            set { UnlockedItemNumDictProperty.Value = value; }
        }

        public virtual uFrame.MVVM.ViewModels.ModelCollection<QuestJournalItemViewModel> ItemCollection
        {
            get { return _ItemCollection; }
            set { _ItemCollection = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SaveCommand> Save
        {
            get { return _Save; }
            set { _Save = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<LoadCommand> Load
        {
            get { return _Load; }
            set { _Load = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<ReloadCommand> Reload
        {
            get { return _Reload; }
            set { _Reload = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SetQuestJournalItemSaveDataCommand> SetQuestJournalItemSaveData
        {
            get { return _SetQuestJournalItemSaveData; }
            set { _SetQuestJournalItemSaveData = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<UnlockQuestJournalItemInfoCommand> UnlockQuestJournalItemInfo
        {
            get { return _UnlockQuestJournalItemInfo; }
            set { _UnlockQuestJournalItemInfo = value; }
        }

        public override void Bind()
        {
            base.Bind();
            Save = new uFrame.MVVM.ViewModels.Signal<SaveCommand>(this);
            Load = new uFrame.MVVM.ViewModels.Signal<LoadCommand>(this);
            Reload = new uFrame.MVVM.ViewModels.Signal<ReloadCommand>(this);
            SetQuestJournalItemSaveData = new uFrame.MVVM.ViewModels.Signal<SetQuestJournalItemSaveDataCommand>(this);
            UnlockQuestJournalItemInfo = new uFrame.MVVM.ViewModels.Signal<UnlockQuestJournalItemInfoCommand>(this);
            _CurrentQuestGameOrderProperty = new uFrame.MVVM.ViewModels.P<int>(this, "CurrentQuestGameOrder");
            _UnlockedItemNumDictProperty = new uFrame.MVVM.ViewModels.P<System.Collections.Generic.SortedDictionary<int, int>>(this, "UnlockedItemNumDict");
            _ItemCollection = new uFrame.MVVM.ViewModels.ModelCollection<QuestJournalItemViewModel>(this, "ItemCollection");
        }

        public virtual void ExecuteReload()
        {
            Reload.OnNext(new ReloadCommand());
        }

        public virtual void ExecuteSetQuestJournalItemSaveData()
        {
            SetQuestJournalItemSaveData.OnNext(new SetQuestJournalItemSaveDataCommand());
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            CurrentQuestGameOrder = stream.DeserializeInt("CurrentQuestGameOrder");
            if (stream.DeepSerialize)
            {
                ItemCollection.Clear();
                ItemCollection.AddRange(stream.DeserializeObjectArray<QuestJournalItemViewModel>("ItemCollection"));
            }
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeInt("CurrentQuestGameOrder", CurrentQuestGameOrder);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<QuestJournalItemViewModel>("ItemCollection", ItemCollection);
            }
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Save", Save) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Load", Load) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Reload", Reload) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("SetQuestJournalItemSaveData", SetQuestJournalItemSaveData) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("UnlockQuestJournalItemInfo", UnlockQuestJournalItemInfo) { ParameterType = typeof(UnlockQuestJournalItemInfoCommand) });
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_CurrentQuestGameOrderProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_UnlockedItemNumDictProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_ItemCollection, true, true, false, false));
        }
    }

    public class QuestJournalViewModel : QuestJournalViewModelBase
    {
        public QuestJournalViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
