/*
 * Generated view model of one character-journal entry.
 */

namespace Welravia
{
    public class CharacterJournalItemViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        private uFrame.MVVM.ViewModels.P<string> _CharacterNameProperty;
        private uFrame.MVVM.ViewModels.P<string> _CharInfoIDProperty;
        private uFrame.MVVM.ViewModels.P<string> _DescriptionKeyProperty;
        private uFrame.MVVM.ViewModels.P<string> _PortraitKeyProperty;
        private uFrame.MVVM.ViewModels.P<bool> _IsUnlockedProperty;

        public CharacterJournalItemViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<string> CharacterNameProperty
        {
            get { return _CharacterNameProperty; }
            set { _CharacterNameProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<string> CharInfoIDProperty
        {
            get { return _CharInfoIDProperty; }
            set { _CharInfoIDProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<string> DescriptionKeyProperty
        {
            get { return _DescriptionKeyProperty; }
            set { _DescriptionKeyProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<string> PortraitKeyProperty
        {
            get { return _PortraitKeyProperty; }
            set { _PortraitKeyProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsUnlockedProperty
        {
            get { return _IsUnlockedProperty; }
            set { _IsUnlockedProperty = value; }
        }

        public virtual string CharacterName
        {
            get { return CharacterNameProperty.Value; }
            set { CharacterNameProperty.Value = value; }
        }

        public virtual string CharInfoID
        {
            get { return CharInfoIDProperty.Value; }
            set { CharInfoIDProperty.Value = value; }
        }

        public virtual string DescriptionKey
        {
            get { return DescriptionKeyProperty.Value; }
            set { DescriptionKeyProperty.Value = value; }
        }

        public virtual string PortraitKey
        {
            get { return PortraitKeyProperty.Value; }
            set { PortraitKeyProperty.Value = value; }
        }

        public virtual bool IsUnlocked
        {
            get { return IsUnlockedProperty.Value; }
            set { IsUnlockedProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _CharacterNameProperty = new uFrame.MVVM.ViewModels.P<string>(this, "CharacterName");
            _CharInfoIDProperty = new uFrame.MVVM.ViewModels.P<string>(this, "CharInfoID");
            _DescriptionKeyProperty = new uFrame.MVVM.ViewModels.P<string>(this, "DescriptionKey");
            _PortraitKeyProperty = new uFrame.MVVM.ViewModels.P<string>(this, "PortraitKey");
            _IsUnlockedProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsUnlocked");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            CharacterName = stream.DeserializeString("CharacterName");
            CharInfoID = stream.DeserializeString("CharInfoID");
            DescriptionKey = stream.DeserializeString("DescriptionKey");
            PortraitKey = stream.DeserializeString("PortraitKey");
            IsUnlocked = stream.DeserializeBool("IsUnlocked");
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeString("CharacterName", CharacterName);
            stream.SerializeString("CharInfoID", CharInfoID);
            stream.SerializeString("DescriptionKey", DescriptionKey);
            stream.SerializeString("PortraitKey", PortraitKey);
            stream.SerializeBool("IsUnlocked", IsUnlocked);
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_CharacterNameProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_CharInfoIDProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_DescriptionKeyProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_PortraitKeyProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsUnlockedProperty, false, false, false, false));
        }
    }

    public class CharacterJournalItemViewModel : CharacterJournalItemViewModelBase
    {
        public CharacterJournalItemViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
