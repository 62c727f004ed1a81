/*
 * Generated view model of one achievement: the GDE record it shows.
 */
using GameDataEditor;

namespace Welravia
{
    public class AchievementItemViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        private uFrame.MVVM.ViewModels.P<GDEUser_AchievementItemData> _GDEDataProperty;

        public AchievementItemViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<GDEUser_AchievementItemData> GDEDataProperty
        {
            get { return _GDEDataProperty; }
            set { _GDEDataProperty = value; }
        }

        public virtual GDEUser_AchievementItemData GDEData
        {
            get { return GDEDataProperty.Value; }
            set { GDEDataProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _GDEDataProperty = new uFrame.MVVM.ViewModels.P<GDEUser_AchievementItemData>(this, "GDEData");
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_GDEDataProperty, false, false, false, false));
        }
    }

    public class AchievementItemViewModel : AchievementItemViewModelBase
    {
        public AchievementItemViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
