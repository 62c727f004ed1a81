/*
 * Generated view model of one stone (clue) of a quest-journal entry.
 */

namespace Welravia
{
    public class QuestJournalItemInfoViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        private uFrame.MVVM.ViewModels.P<string> _QuestNameProperty;
        private uFrame.MVVM.ViewModels.P<string> _TitleProperty;
        private uFrame.MVVM.ViewModels.P<int> _OrderNumProperty;
        private uFrame.MVVM.ViewModels.P<int> _StoneNumProperty;
        private uFrame.MVVM.ViewModels.P<string> _LocalizedTitleGDEKeyProperty;
        private uFrame.MVVM.ViewModels.P<string> _LocalizedDescriptionGDEKeyProperty;
        private uFrame.MVVM.ViewModels.P<string> _SpriteGDEKeyProperty;
        private uFrame.MVVM.ViewModels.P<bool> _IsEssentialProperty;
        private uFrame.MVVM.ViewModels.P<bool> _IsUnlockedProperty;
        private uFrame.MVVM.ViewModels.P<bool> _IsVerifiedProperty;

        public QuestJournalItemInfoViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<string> QuestNameProperty
        {
            get { return _QuestNameProperty; }
            set { _QuestNameProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<string> TitleProperty
        {
            get { return _TitleProperty; }
            set { _TitleProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<int> OrderNumProperty
        {
            get { return _OrderNumProperty; }
            set { _OrderNumProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<int> StoneNumProperty
        {
            get { return _StoneNumProperty; }
            set { _StoneNumProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<string> LocalizedTitleGDEKeyProperty
        {
            get { return _LocalizedTitleGDEKeyProperty; }
            set { _LocalizedTitleGDEKeyProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<string> LocalizedDescriptionGDEKeyProperty
        {
            get { return _LocalizedDescriptionGDEKeyProperty; }
            set { _LocalizedDescriptionGDEKeyProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<string> SpriteGDEKeyProperty
        {
            get { return _SpriteGDEKeyProperty; }
            set { _SpriteGDEKeyProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsEssentialProperty
        {
            get { return _IsEssentialProperty; }
            set { _IsEssentialProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsUnlockedProperty
        {
            get { return _IsUnlockedProperty; }
            set { _IsUnlockedProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsVerifiedProperty
        {
            get { return _IsVerifiedProperty; }
            set { _IsVerifiedProperty = value; }
        }

        public virtual string QuestName
        {
            get { return QuestNameProperty.Value; }
            set { QuestNameProperty.Value = value; }
        }

        public virtual string Title
        {
            get { return TitleProperty.Value; }
            set { TitleProperty.Value = value; }
        }

        public virtual int OrderNum
        {
            get { return OrderNumProperty.Value; }
            set { OrderNumProperty.Value = value; }
        }

        public virtual int StoneNum
        {
            get { return StoneNumProperty.Value; }
            set { StoneNumProperty.Value = value; }
        }

        public virtual string LocalizedTitleGDEKey
        {
            get { return LocalizedTitleGDEKeyProperty.Value; }
            set { LocalizedTitleGDEKeyProperty.Value = value; }
        }

        public virtual string LocalizedDescriptionGDEKey
        {
            get { return LocalizedDescriptionGDEKeyProperty.Value; }
            set { LocalizedDescriptionGDEKeyProperty.Value = value; }
        }

        public virtual string SpriteGDEKey
        {
            get { return SpriteGDEKeyProperty.Value; }
            set { SpriteGDEKeyProperty.Value = value; }
        }

        public virtual bool IsEssential
        {
            get { return IsEssentialProperty.Value; }
            set { IsEssentialProperty.Value = value; }
        }

        public virtual bool IsUnlocked
        {
            get { return IsUnlockedProperty.Value; }
            set { IsUnlockedProperty.Value = value; }
        }

        public virtual bool IsVerified
        {
            get { return IsVerifiedProperty.Value; }
            set { IsVerifiedProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _QuestNameProperty = new uFrame.MVVM.ViewModels.P<string>(this, "QuestName");
            _TitleProperty = new uFrame.MVVM.ViewModels.P<string>(this, "Title");
            _OrderNumProperty = new uFrame.MVVM.ViewModels.P<int>(this, "OrderNum");
            _StoneNumProperty = new uFrame.MVVM.ViewModels.P<int>(this, "StoneNum");
            _LocalizedTitleGDEKeyProperty = new uFrame.MVVM.ViewModels.P<string>(this, "LocalizedTitleGDEKey");
            _LocalizedDescriptionGDEKeyProperty = new uFrame.MVVM.ViewModels.P<string>(this, "LocalizedDescriptionGDEKey");
            _SpriteGDEKeyProperty = new uFrame.MVVM.ViewModels.P<string>(this, "SpriteGDEKey");
            _IsEssentialProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsEssential");
            _IsUnlockedProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsUnlocked");
            _IsVerifiedProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsVerified");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            QuestName = stream.DeserializeString("QuestName");
            Title = stream.DeserializeString("Title");
            OrderNum = stream.DeserializeInt("OrderNum");
            StoneNum = stream.DeserializeInt("StoneNum");
            LocalizedTitleGDEKey = stream.DeserializeString("LocalizedTitleGDEKey");
            LocalizedDescriptionGDEKey = stream.DeserializeString("LocalizedDescriptionGDEKey");
            SpriteGDEKey = stream.DeserializeString("SpriteGDEKey");
            IsEssential = stream.DeserializeBool("IsEssential");
            IsUnlocked = stream.DeserializeBool("IsUnlocked");
            IsVerified = stream.DeserializeBool("IsVerified");
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeString("QuestName", QuestName);
            stream.SerializeString("Title", Title);
            stream.SerializeInt("OrderNum", OrderNum);
            stream.SerializeInt("StoneNum", StoneNum);
            stream.SerializeString("LocalizedTitleGDEKey", LocalizedTitleGDEKey);
            stream.SerializeString("LocalizedDescriptionGDEKey", LocalizedDescriptionGDEKey);
            stream.SerializeString("SpriteGDEKey", SpriteGDEKey);
            stream.SerializeBool("IsEssential", IsEssential);
            stream.SerializeBool("IsUnlocked", IsUnlocked);
            stream.SerializeBool("IsVerified", IsVerified);
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_QuestNameProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_TitleProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_OrderNumProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_StoneNumProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_LocalizedTitleGDEKeyProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_LocalizedDescriptionGDEKeyProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_SpriteGDEKeyProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsEssentialProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsUnlockedProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsVerifiedProperty, false, false, false, false));
        }
    }

    public class QuestJournalItemInfoViewModel : QuestJournalItemInfoViewModelBase
    {
        public QuestJournalItemInfoViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
