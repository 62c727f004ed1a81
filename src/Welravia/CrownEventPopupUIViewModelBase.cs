/*
 * View model base for the crown event popup that adds nothing to BasePopupUIViewModel. Binding,
 * reading, writing and the command and property lists each forward straight to the base.
 */
namespace Welravia
{
    using UnityEngine;
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;
    using uFrame.MVVM.Bindings;
    using UniRx;
    using uFrame.Kernel;
    using uFrame.Attributes;
    using uFrame.IOC;
    using System.Collections.Generic;
    using uFrame.Kernel.Serialization;
    
    
    /// <summary>
    /// Links this view model to CrownEventPopupUIController.
    /// </summary>
    [ViewModelAttribute(typeof(CrownEventPopupUIController))]
    public class CrownEventPopupUIViewModelBase : BasePopupUIViewModel
    {
        public CrownEventPopupUIViewModelBase(IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
        
        public override void Bind()
        {
            base.Bind();
        }
        
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
        }
        
        /// <summary>
        /// A property added here needs matching code in both Read and Write so that saved streams
        /// stay aligned.
        /// </summary>
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
        }
        
        protected override void FillCommands(System.Collections.Generic.List<ViewModelCommandInfo> list)
        {
            base.FillCommands(list);
        }
        
        protected override void FillProperties(System.Collections.Generic.List<ViewModelPropertyInfo> list)
        {
            base.FillProperties(list);
        }
    }
}
