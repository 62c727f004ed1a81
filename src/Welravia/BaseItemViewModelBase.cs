// ReSharper disable All
namespace Welravia {
    using uFrame.Kernel;
    using uFrame.Kernel.Serialization;
    using uFrame.MVVM.ViewModels;
    using System.Collections.Generic;
    using UnityEngine;
    using System.Linq;
    using uFrame.MVVM;
    
    
    /// <summary>
    /// This class is used as a extendable point for the code-generation.
    /// </summary>
    public class BaseItemViewModelBase : BaseObjectViewModel {
        
        /// <summary>
        /// The constructor of the ViewModel.  This is the place where the ViewModel is initialized.
        /// </summary>
        public BaseItemViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        /// <summary>
        /// Bind the data in this view model.  Initialize commands.
        /// </summary>
        public override void Bind() {
            // Only the base setup runs, because item models add no properties of their own.
            base.Bind();
        }
        
        /// <summary>
        /// Read ViewModel data from a stream.  Used during saving, and initialization
        /// </summary>
        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream) {
            // Loading is left entirely to BaseObjectViewModel, so an item restores exactly the
            // base object's data.
            base.Read(stream);
        }
        
        /// <summary>
        /// Write ViewModel data to a stream.  Used during saving
        /// </summary>
        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream) {
            // Saving mirrors loading: only the base data is written, so the two stay in step.
            base.Write(stream);
        }
        
        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list) {
            // No item-specific commands are registered beyond those the base adds.
            base.FillCommands(list);
        }
        
        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list) {
            // The property list matches the base list exactly, so bindings to an item see only the
            // BaseObjectViewModel members.
            base.FillProperties(list);
        }
    }
}
