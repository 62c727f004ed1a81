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
    public class BaseEventTileViewModelBase : BaseObjectViewModel {
        
        /// <summary>
        /// The constructor of the ViewModel.  This is the place where the ViewModel is initialized.
        /// </summary>
        public BaseEventTileViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        /// <summary>
        /// Bind the data in this view model.  Initialize commands.
        /// </summary>
        public override void Bind() {
            // Only the base setup runs, because this model declares no properties of its own.
            base.Bind();
        }
        
        /// <summary>
        /// Read ViewModel data from a stream.  Used during saving, and initialization
        /// </summary>
        public override void Read(uFrame.Kernel.Serialization.ISerializerStream stream) {
            // Reading is left entirely to BaseObjectViewModel, so a tile's saved state is exactly
            // the base object's state.
            base.Read(stream);
        }
        
        /// <summary>
        /// Write ViewModel data to a stream.  Used during saving
        /// </summary>
        public override void Write(uFrame.Kernel.Serialization.ISerializerStream stream) {
            // Mirrors Read: only the base data is written, under the keys the base chooses.
            base.Write(stream);
        }
        
        protected override void FillCommands(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelCommandInfo> list) {
            // No tile-specific commands exist, so the list holds only what BaseObjectViewModel
            // adds.
            base.FillCommands(list);
        }
        
        protected override void FillProperties(System.Collections.Generic.List<uFrame.MVVM.ViewModels.ViewModelPropertyInfo> list) {
            // No tile-specific properties exist either, so tiles expose the same bindable members
            // as any base object.
            base.FillProperties(list);
        }
    }
}
