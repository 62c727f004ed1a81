/*
 * Defines a view model with no properties, signals or persisted state of its own. Bind, Read,
 * Write, FillCommands and FillProperties each only defer to the ViewModel base class.
 * FieldCamControlViewModel derives from it.
 */
namespace Welravia
{
    using UnityEngine;
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;
    using uFrame.IOC;
    using System.Collections.Generic;
    using uFrame.Kernel;
    using uFrame.MVVM.Services;


    public class FieldCamControlViewModelBase : ViewModel   
    {
        public FieldCamControlViewModelBase(IEventAggregator aggregator) : base(aggregator)
        {
        }
        
        /// <summary>
        /// Binding all properties and signals
        /// </summary>
        public override void Bind()
        {
            // Any property or signal added later must be created here after base.Bind and listed
            // in FillProperties or FillCommands. If it is persisted, Read and Write must handle it
            // too.
            base.Bind();
        }

        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Read(stream);
        }
        
        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream)
        {
            base.Write(stream);
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
        }
    }
}
