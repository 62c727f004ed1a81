/*
 * Generated view model of one London-journal entry: the GDE record it shows.
 */
using GameDataEditor;

namespace Welravia
{
    public class LondonJournalItemViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        private uFrame.MVVM.ViewModels.P<GDEUser_LondonJournalItemData> _GDEDataProperty;

        public LondonJournalItemViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<GDEUser_LondonJournalItemData> GDEDataProperty
        {
            get { return _GDEDataProperty; }
            set { _GDEDataProperty = value; }
        }

        public virtual GDEUser_LondonJournalItemData GDEData
        {
            get { return GDEDataProperty.Value; }
            set { GDEDataProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _GDEDataProperty = new uFrame.MVVM.ViewModels.P<GDEUser_LondonJournalItemData>(this, "GDEData");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_GDEDataProperty, false, false, false, false));
        }
    }

    public class LondonJournalItemViewModel : LondonJournalItemViewModelBase
    {
        public LondonJournalItemViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
