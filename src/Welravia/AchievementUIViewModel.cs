/*
 * Generated view model of the achievement popup: its items, the refresh flag and the commands AchievementUIController handles.
 */

namespace Welravia
{
    public class AchievementUIViewModelBase : BasePopupUIViewModel
    {
        private uFrame.MVVM.ViewModels.P<bool> _ShouldRefreshUIProperty;
        private uFrame.MVVM.ViewModels.ModelCollection<AchievementItemViewModel> _AchievementItemCollection;
        private uFrame.MVVM.ViewModels.Signal<ReloadCommand> _Reload;
        private uFrame.MVVM.ViewModels.Signal<LoadCommand> _Load;
        private uFrame.MVVM.ViewModels.Signal<SaveCommand> _Save;
        private uFrame.MVVM.ViewModels.Signal<UnlockWelraviaAchievementCommand> _UnlockWelraviaAchievement;
        private uFrame.MVVM.ViewModels.Signal<RestoreAchievementItemCommand> _RestoreAchievementItem;

        public AchievementUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> ShouldRefreshUIProperty
        {
            get { return _ShouldRefreshUIProperty; }
            set { _ShouldRefreshUIProperty = value; }
        }

        public virtual bool ShouldRefreshUI
        {
            get { return ShouldRefreshUIProperty.Value; }
            set { ShouldRefreshUIProperty.Value = value; }
        }

        public virtual uFrame.MVVM.ViewModels.ModelCollection<AchievementItemViewModel> AchievementItemCollection
        {
            get { return _AchievementItemCollection; }
            set { _AchievementItemCollection = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<ReloadCommand> Reload
        {
            get { return _Reload; }
            set { _Reload = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<LoadCommand> Load
        {
            get { return _Load; }
            set { _Load = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<SaveCommand> Save
        {
            get { return _Save; }
            set { _Save = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<UnlockWelraviaAchievementCommand> UnlockWelraviaAchievement
        {
            get { return _UnlockWelraviaAchievement; }
            set { _UnlockWelraviaAchievement = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<RestoreAchievementItemCommand> RestoreAchievementItem
        {
            get { return _RestoreAchievementItem; }
            set { _RestoreAchievementItem = value; }
        }

        public override void Bind()
        {
            base.Bind();
            Reload = new uFrame.MVVM.ViewModels.Signal<ReloadCommand>(this);
            Load = new uFrame.MVVM.ViewModels.Signal<LoadCommand>(this);
            Save = new uFrame.MVVM.ViewModels.Signal<SaveCommand>(this);
            UnlockWelraviaAchievement = new uFrame.MVVM.ViewModels.Signal<UnlockWelraviaAchievementCommand>(this);
            RestoreAchievementItem = new uFrame.MVVM.ViewModels.Signal<RestoreAchievementItemCommand>(this);
            _ShouldRefreshUIProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "ShouldRefreshUI");
            _AchievementItemCollection = new uFrame.MVVM.ViewModels.ModelCollection<AchievementItemViewModel>(this, "AchievementItemCollection");
        }

        public virtual void ExecuteRestoreAchievementItem()
        {
            RestoreAchievementItem.OnNext(new RestoreAchievementItemCommand());
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            ShouldRefreshUI = stream.DeserializeBool("ShouldRefreshUI");
            if (stream.DeepSerialize)
            {
                AchievementItemCollection.Clear();
                AchievementItemCollection.AddRange(stream.DeserializeObjectArray<AchievementItemViewModel>("AchievementItemCollection"));
            }
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("ShouldRefreshUI", ShouldRefreshUI);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<AchievementItemViewModel>("AchievementItemCollection", AchievementItemCollection);
            }
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Reload", Reload) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Load", Load) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Save", Save) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("UnlockWelraviaAchievement", UnlockWelraviaAchievement) { ParameterType = typeof(UnlockWelraviaAchievementCommand) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("RestoreAchievementItem", RestoreAchievementItem) { ParameterType = typeof(void) });
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_ShouldRefreshUIProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_AchievementItemCollection, true, true, false, false));
        }
    }

    public class AchievementUIViewModel : AchievementUIViewModelBase
    {
        public AchievementUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
