/*
 * Generated view model of BasePopupUI: a screen that also says whether it covers the game (PopupType).
 */

namespace Welravia
{
    public class BasePopupUIViewModelBase : BaseUIViewModel
    {
        private uFrame.MVVM.ViewModels.P<PopupType> _PopupTypeProperty;

        public BasePopupUIViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<PopupType> PopupTypeProperty
        {
            get { return _PopupTypeProperty; }
            set { _PopupTypeProperty = value; }
        }

        public virtual PopupType PopupType
        {
            get { return PopupTypeProperty.Value; }
            set { PopupTypeProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _PopupTypeProperty = new uFrame.MVVM.ViewModels.P<PopupType>(this, "PopupType");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            PopupType = (PopupType)stream.DeserializeInt("PopupType");
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeInt("PopupType", (int)PopupType);
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_PopupTypeProperty, false, false, true, false));
        }
    }

    public class BasePopupUIViewModel : BasePopupUIViewModelBase
    {
        public BasePopupUIViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
