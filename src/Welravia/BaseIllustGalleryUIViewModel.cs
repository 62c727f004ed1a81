/*
 * Generated view model of the illustration gallery: its items and the load, reset and unlock commands.
 */

namespace Welravia
{
    public class BaseIllustGalleryUIViewModelBase : BasePopupUIViewModel
    {
        private uFrame.MVVM.ViewModels.ModelCollection<BaseIllustItemViewModel> _IllustItemCollection;
        private uFrame.MVVM.ViewModels.Signal<LoadCommand> _Load;
        private uFrame.MVVM.ViewModels.Signal<ResetIllustCommand> _ResetIllust;
        private uFrame.MVVM.ViewModels.Signal<UnlockIllustCommand> _UnlockIllust;

        public BaseIllustGalleryUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.ModelCollection<BaseIllustItemViewModel> IllustItemCollection
        {
            get { return _IllustItemCollection; }
            set { _IllustItemCollection = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<LoadCommand> Load
        {
            get { return _Load; }
            set { _Load = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<ResetIllustCommand> ResetIllust
        {
            get { return _ResetIllust; }
            set { _ResetIllust = value; }
        }

        public virtual uFrame.MVVM.ViewModels.Signal<UnlockIllustCommand> UnlockIllust
        {
            get { return _UnlockIllust; }
            set { _UnlockIllust = value; }
        }

        public override void Bind()
        {
            base.Bind();
            Load = new uFrame.MVVM.ViewModels.Signal<LoadCommand>(this);
            ResetIllust = new uFrame.MVVM.ViewModels.Signal<ResetIllustCommand>(this);
            UnlockIllust = new uFrame.MVVM.ViewModels.Signal<UnlockIllustCommand>(this);
            _IllustItemCollection = new uFrame.MVVM.ViewModels.ModelCollection<BaseIllustItemViewModel>(this, "IllustItemCollection");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            if (stream.DeepSerialize)
            {
                IllustItemCollection.Clear();
                IllustItemCollection.AddRange(stream.DeserializeObjectArray<BaseIllustItemViewModel>("IllustItemCollection"));
            }
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            if (stream.DeepSerialize)
            {
                stream.SerializeArray<BaseIllustItemViewModel>("IllustItemCollection", IllustItemCollection);
            }
        }

        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("Load", Load) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("ResetIllust", ResetIllust) { ParameterType = typeof(void) });
            list.Add(new uFrame.MVVM.ViewModels.ViewModelCommandInfo("UnlockIllust", UnlockIllust) { ParameterType = typeof(UnlockIllustCommand) });
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IllustItemCollection, true, true, false, false));
        }
    }

    public class BaseIllustGalleryUIViewModel : BaseIllustGalleryUIViewModelBase
    {
        public BaseIllustGalleryUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
