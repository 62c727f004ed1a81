/*
 * Generated view model of one illustration of the gallery: its GDE record, how it is acquired, its product key,
 * whether it is purchased and its price.
 */
using GameDataEditor;

namespace Welravia
{
    public class BaseIllustItemViewModelBase : uFrame.MVVM.ViewModels.ViewModel
    {
        private uFrame.MVVM.ViewModels.P<GDEGame_IllustDataData> _GDEIllustDataProperty;
        private uFrame.MVVM.ViewModels.P<AcquisitionType> _AcquisitionTypeProperty;
        private uFrame.MVVM.ViewModels.P<string> _IAPProductKeyProperty;
        private uFrame.MVVM.ViewModels.P<bool> _IsPurchasedProperty;
        private uFrame.MVVM.ViewModels.P<int> _PriceProperty;

        public BaseIllustItemViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }

        public virtual uFrame.MVVM.ViewModels.P<GDEGame_IllustDataData> GDEIllustDataProperty
        {
            get { return _GDEIllustDataProperty; }
            set { _GDEIllustDataProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<AcquisitionType> AcquisitionTypeProperty
        {
            get { return _AcquisitionTypeProperty; }
            set { _AcquisitionTypeProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<string> IAPProductKeyProperty
        {
            get { return _IAPProductKeyProperty; }
            set { _IAPProductKeyProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<bool> IsPurchasedProperty
        {
            get { return _IsPurchasedProperty; }
            set { _IsPurchasedProperty = value; }
        }

        public virtual uFrame.MVVM.ViewModels.P<int> PriceProperty
        {
            get { return _PriceProperty; }
            set { _PriceProperty = value; }
        }

        public virtual GDEGame_IllustDataData GDEIllustData
        {
            get { return GDEIllustDataProperty.Value; }
            set { GDEIllustDataProperty.Value = value; }
        }

        public virtual AcquisitionType AcquisitionType
        {
            get { return AcquisitionTypeProperty.Value; }
            set { AcquisitionTypeProperty.Value = value; }
        }

        public virtual string IAPProductKey
        {
            get { return IAPProductKeyProperty.Value; }
            set { IAPProductKeyProperty.Value = value; }
        }

        public virtual bool IsPurchased
        {
            get { return IsPurchasedProperty.Value; }
            set { IsPurchasedProperty.Value = value; }
        }

        public virtual int Price
        {
            get { return PriceProperty.Value; }
            set { PriceProperty.Value = value; }
        }

        public override void Bind()
        {
            base.Bind();
            _GDEIllustDataProperty = new uFrame.MVVM.ViewModels.P<GDEGame_IllustDataData>(this, "GDEIllustData");
            _AcquisitionTypeProperty = new uFrame.MVVM.ViewModels.P<AcquisitionType>(this, "AcquisitionType");
            _IAPProductKeyProperty = new uFrame.MVVM.ViewModels.P<string>(this, "IAPProductKey");
            _IsPurchasedProperty = new uFrame.MVVM.ViewModels.P<bool>(this, "IsPurchased");
            _PriceProperty = new uFrame.MVVM.ViewModels.P<int>(this, "Price");
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
            AcquisitionType = (AcquisitionType)stream.DeserializeInt("AcquisitionType");
            IAPProductKey = stream.DeserializeString("IAPProductKey");
            IsPurchased = stream.DeserializeBool("IsPurchased");
            Price = stream.DeserializeInt("Price");
        }

        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeInt("AcquisitionType", (int)AcquisitionType);
            stream.SerializeString("IAPProductKey", IAPProductKey);
            stream.SerializeBool("IsPurchased", IsPurchased);
            stream.SerializeInt("Price", Price);
        }

        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_GDEIllustDataProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_AcquisitionTypeProperty, false, false, true, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IAPProductKeyProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_IsPurchasedProperty, false, false, false, false));
            list.Add(new uFrame.MVVM.ViewModels.ViewModelPropertyInfo(_PriceProperty, false, false, false, false));
        }
    }

    public class BaseIllustItemViewModel : BaseIllustItemViewModelBase
    {
        public BaseIllustItemViewModel(uFrame.Kernel.IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
