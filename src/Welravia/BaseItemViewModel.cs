// ReSharper disable All
namespace Welravia {
    using uFrame.Kernel;
    using uFrame.Kernel.Serialization;
    using uFrame.MVVM.ViewModels;
    using UnityEngine;
    using uFrame.MVVM;
    
    
    /// <summary>
    /// This class provides the extendable class for the 'BaseItemViewModel' view model.  This class should NOT be modified, any additional methods should extend 'BaseItemViewModel'
    /// </summary>
    public class BaseItemViewModel : BaseItemViewModelBase {
        
        /// <summary>
        /// The constructor of the ViewModel.  This is the place where the ViewModel is initialized.
        /// </summary>
        public BaseItemViewModel(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator) {
        }
    }
}
