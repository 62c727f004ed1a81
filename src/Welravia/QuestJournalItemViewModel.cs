/*
 * Generated view model of one quest-journal entry and its stones.
 */

namespace Welravia
{
    public class QuestJournalItemViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        private uFrame.MVVM.ViewModels.P<string> _QuestNameProperty;
        private uFrame.MVVM.ViewModels.P<int> _ItemNumProperty;
        private uFrame.MVVM.ViewModels.P<bool> _IsUnlockedProperty;
        private uFrame.MVVM.ViewModels.ModelCollection<QuestJournalItemInfoViewModel> _InfoCollection;

        public QuestJournalItemViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<string> QuestNameProperty
        {
            get { return _QuestNameProperty; }
            set { _QuestNameProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<int> ItemNumProperty
        {
            get { return _ItemNumProperty; }
            set { _ItemNumProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsUnlockedProperty
        {
            get { return _IsUnlockedProperty; }
            set { _IsUnlockedProperty = value; }
        }

        public virtual string QuestName
        {
            get { return QuestNameProperty.Value; }
            set { QuestNameProperty.Value = value; }
        }

        public virtual int ItemNum
        {
            get { return ItemNumProperty.Value; }
            set { ItemNumProperty.Value = value; }
        }

        public virtual bool IsUnlocked
        {
            get { return IsUnlockedProperty.Value; }
            set { IsUnlockedProperty.Value = value; }
        }

        public virtual uFrame.MVVM.ViewModels.ModelCollection<QuestJournalItemInfoViewModel> InfoCollection
        {
            get { return _InfoCollection; }
            set { _InfoCollection = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _QuestNameProperty = new uFrame.MVVM.ViewModels.P<string>(this, "QuestName");
            _ItemNumProperty = new uFrame.MVVM.ViewModels.P<int>(this, "ItemNum");
            _IsUnlockedProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsUnlocked");
            _InfoCollection = new uFrame.MVVM.ViewModels.ModelCollection<QuestJournalItemInfoViewModel>(this, "InfoCollection");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            QuestName = stream.DeserializeString("QuestName");
            ItemNum = stream.DeserializeInt("ItemNum");
            IsUnlocked = stream.DeserializeBool("IsUnlocked");
            if (stream.DeepSerialize)
            {
                InfoCollection.Clear();
                InfoCollection.AddRange(stream.DeserializeObjectArray<QuestJournalItemInfoViewModel>("InfoCollection"));
            }
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeString("QuestName", QuestName);
            stream.SerializeInt("ItemNum", ItemNum);
            stream.SerializeBool("IsUnlocked", IsUnlocked);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<QuestJournalItemInfoViewModel>("InfoCollection", InfoCollection);
            }
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_QuestNameProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_ItemNumProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsUnlockedProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_InfoCollection, true, true, false, false));
        }
    }

    public class QuestJournalItemViewModel : QuestJournalItemViewModelBase
    {
        public QuestJournalItemViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
