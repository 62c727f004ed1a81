// ReSharper disable All
namespace Welravia {
    using uFrame.Kernel;
    using uFrame.Kernel.Serialization;
    using uFrame.MVVM.ViewModels;
    using UnityEngine;
    using uFrame.MVVM;
    
    
    /// <summary>
    /// This class provides the extendable class for the 'BaseCharacterViewModel' view model.  This class should NOT be modified, any additional methods should extend 'BaseCharacterViewModel'
    /// </summary>
    public class BaseCharacterViewModel : BaseCharacterViewModelBase {
        
        /// <summary>
        /// The constructor of the ViewModel.  This is the place where the ViewModel is initialized.
        /// </summary>
        public BaseCharacterViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator) {
        }
    }
}
