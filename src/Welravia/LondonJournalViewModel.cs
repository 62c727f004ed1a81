/*
 * Generated view model of the London journal: its entries, their indices by chapter, the selected entry and the
 * commands LondonJournalController handles.
 */

namespace Welravia
{
    public class LondonJournalViewModelBase : BaseUIViewModel
    {
        private uFrame.MVVM.ViewModels.P<System.Collections.Generic.List<System.Collections.Generic.List<int>>> _ItemIndexByChapterProperty;
        private uFrame.MVVM.ViewModels.P<int> _SelectedItemProperty;
        private uFrame.MVVM.ViewModels.ModelCollection<LondonJournalItemViewModel> _ItemCollection;
        private uFrame.MVVM.ViewModels.Signal<SaveCommand> _Save;
        private uFrame.MVVM.ViewModels.Signal<LoadCommand> _Load;
        private uFrame.MVVM.ViewModels.Signal<ReloadCommand> _Reload;
        private uFrame.MVVM.ViewModels.Signal<UnlockLondonJournalItemCommand> _UnlockLondonJournalItem;
        private uFrame.MVVM.ViewModels.Signal<RestoreLondonJournalItemCommand> _RestoreLondonJournalItem;

        public LondonJournalViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<System.Collections.Generic.List<System.Collections.Generic.List<int>>> ItemIndexByChapterProperty
        {
            get { return _ItemIndexByChapterProperty; }
            set { _ItemIndexByChapterProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<int> SelectedItemProperty
        {
            get { return _SelectedItemProperty; }
            set { _SelectedItemProperty = value; }
        }

        public virtual System.Collections.Generic.List<System.Collections.Generic.List<int>> ItemIndexByChapter
        {
            get { return ItemIndexByChapterProperty.Value; }
            set { ItemIndexByChapterProperty.Value = value; }
        }

        public virtual int SelectedItem
        {
            get { return SelectedItemProperty.Value; }
            set { SelectedItemProperty.Value = value; }
        }

        public virtual uFrame.MVVM.ViewModels.ModelCollection<LondonJournalItemViewModel> ItemCollection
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

        public virtual uFrame.MVVM.ViewModels.Signal<UnlockLondonJournalItemCommand> UnlockLondonJournalItem
        {
            get { return _UnlockLondonJournalItem; }
            set { _UnlockLondonJournalItem = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<RestoreLondonJournalItemCommand> RestoreLondonJournalItem
        {
            get { return _RestoreLondonJournalItem; }
            set { _RestoreLondonJournalItem = value; }
        }

        public override void Bind()
        {
            base.Bind();
            Save = new uFrame.MVVM.ViewModels.Signal<SaveCommand>(this);
            Load = new uFrame.MVVM.ViewModels.Signal<LoadCommand>(this);
            Reload = new uFrame.MVVM.ViewModels.Signal<ReloadCommand>(this);
            UnlockLondonJournalItem = new uFrame.MVVM.ViewModels.Signal<UnlockLondonJournalItemCommand>(this);
            RestoreLondonJournalItem = new uFrame.MVVM.ViewModels.Signal<RestoreLondonJournalItemCommand>(this);
            _ItemIndexByChapterProperty = new uFrame.MVVM.ViewModels.P<System.Collections.Generic.List<System.Collections.Generic.List<int>>>(this, "ItemIndexByChapter");
            _SelectedItemProperty = new uFrame.MVVM.ViewModels.P<int>(this, "SelectedItem");
            _ItemCollection = new uFrame.MVVM.ViewModels.ModelCollection<LondonJournalItemViewModel>(this, "ItemCollection");
        }

        public virtual void ExecuteReload()
        {
            Reload.OnNext(new ReloadCommand());
        }

        public virtual void ExecuteRestoreLondonJournalItem()
        {
            RestoreLondonJournalItem.OnNext(new RestoreLondonJournalItemCommand());
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            SelectedItem = stream.DeserializeInt("SelectedItem");
            if (stream.DeepSerialize)
            {
                ItemCollection.Clear();
                ItemCollection.AddRange(stream.DeserializeObjectArray<LondonJournalItemViewModel>("ItemCollection"));
            }
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeInt("SelectedItem", SelectedItem);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<LondonJournalItemViewModel>("ItemCollection", ItemCollection);
            }
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Save", Save) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Load", Load) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Reload", Reload) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("UnlockLondonJournalItem", UnlockLondonJournalItem) { ParameterType = typeof(UnlockLondonJournalItemCommand) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("RestoreLondonJournalItem", RestoreLondonJournalItem) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_ItemIndexByChapterProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_SelectedItemProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_ItemCollection, true, true, false, false));
        }
    }

    public class LondonJournalViewModel : LondonJournalViewModelBase
    {
        public LondonJournalViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
