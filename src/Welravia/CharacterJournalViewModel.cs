/*
 * Generated view model of the character journal: its characters, the one shown, its entries and the commands
 * CharacterJournalController handles.
 */

namespace Welravia
{
    public class CharacterJournalViewModelBase : BaseUIViewModel
    {
        private uFrame.MVVM.ViewModels.P<System.Collections.Generic.List<string>> _CharacterNamesProperty;
        private uFrame.MVVM.ViewModels.P<FellowName> _CurrentCharacterProperty;
        private uFrame.MVVM.ViewModels.ModelCollection<CharacterJournalItemViewModel> _ItemCollection;
        private uFrame.MVVM.ViewModels.Signal<SaveCommand> _Save;
        private uFrame.MVVM.ViewModels.Signal<UnlockCharacterJournalItemInfoCommand> _UnlockCharacterJournalItemInfo;
        private uFrame.MVVM.ViewModels.Signal<LoadCommand> _Load;
        private uFrame.MVVM.ViewModels.Signal<ReloadCommand> _Reload;
        private uFrame.MVVM.ViewModels.Signal<LoadCharacterJournalGameDataCommand> _LoadCharacterJournalGameData;

        public CharacterJournalViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<System.Collections.Generic.List<string>> CharacterNamesProperty
        {
            get { return _CharacterNamesProperty; }
            set { _CharacterNamesProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<FellowName> CurrentCharacterProperty
        {
            get { return _CurrentCharacterProperty; }
            set { _CurrentCharacterProperty = value; }
        }

        public virtual System.Collections.Generic.List<string> CharacterNames
        {
            get { return CharacterNamesProperty.Value; }
            set { CharacterNamesProperty.Value = value; }
        }

        public virtual FellowName CurrentCharacter
        {
            get { return CurrentCharacterProperty.Value; }
            set { CurrentCharacterProperty.Value = value; }
        }

        public virtual uFrame.MVVM.ViewModels.ModelCollection<CharacterJournalItemViewModel> ItemCollection
        {
            get { return _ItemCollection; }
            set { _ItemCollection = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SaveCommand> Save
        {
            get { return _Save; }
            set { _Save = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<UnlockCharacterJournalItemInfoCommand> UnlockCharacterJournalItemInfo
        {
            get { return _UnlockCharacterJournalItemInfo; }
            set { _UnlockCharacterJournalItemInfo = value; }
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

        public virtual uFrame.MVVM.ViewModels.Signal<LoadCharacterJournalGameDataCommand> LoadCharacterJournalGameData
        {
            get { return _LoadCharacterJournalGameData; }
            set { _LoadCharacterJournalGameData = value; }
        }

        public override void Bind()
        {
            base.Bind();
            Save = new uFrame.MVVM.ViewModels.Signal<SaveCommand>(this);
            UnlockCharacterJournalItemInfo = new uFrame.MVVM.ViewModels.Signal<UnlockCharacterJournalItemInfoCommand>(this);
            Load = new uFrame.MVVM.ViewModels.Signal<LoadCommand>(this);
            Reload = new uFrame.MVVM.ViewModels.Signal<ReloadCommand>(this);
            LoadCharacterJournalGameData = new uFrame.MVVM.ViewModels.Signal<LoadCharacterJournalGameDataCommand>(this);
            _CharacterNamesProperty = new uFrame.MVVM.ViewModels.P<System.Collections.Generic.List<string>>(this, "CharacterNames");
            _CurrentCharacterProperty = new uFrame.MVVM.ViewModels.P<FellowName>(this, "CurrentCharacter");
            _ItemCollection = new uFrame.MVVM.ViewModels.ModelCollection<CharacterJournalItemViewModel>(this, "ItemCollection");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            CurrentCharacter = (FellowName)stream.DeserializeInt("CurrentCharacter");
            if (stream.DeepSerialize)
            {
                ItemCollection.Clear();
                ItemCollection.AddRange(stream.DeserializeObjectArray<CharacterJournalItemViewModel>("ItemCollection"));
            }
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeInt("CurrentCharacter", (int)CurrentCharacter);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<CharacterJournalItemViewModel>("ItemCollection", ItemCollection);
            }
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Save", Save) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("UnlockCharacterJournalItemInfo", UnlockCharacterJournalItemInfo) { ParameterType = typeof(UnlockCharacterJournalItemInfoCommand) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Load", Load) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Reload", Reload) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("LoadCharacterJournalGameData", LoadCharacterJournalGameData) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_CharacterNamesProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_CurrentCharacterProperty, false, false, true, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_ItemCollection, true, true, false, false));
        }
    }

    public class CharacterJournalViewModel : CharacterJournalViewModelBase
    {
        public CharacterJournalViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
