 /*
  * Concrete IntroRoot view model that adds no members and only forwards the event aggregator to
  * its base constructor.
  */
 using System;
 using uFrame.Kernel;
 using uFrame.MVVM;
 using uFrame.MVVM.Services;
 using UnityEngine;
 using UnityEngine.Events;
using Random = UnityEngine.Random;
namespace Welravia {
    public class IntroRootViewModel : IntroRootViewModelBase {
        /// <summary>
        /// Creates a new <see cref="IntroRootViewModel"/> instance.
        /// </summary>
        public IntroRootViewModel(IEventAggregator aggregator) : 
                base(aggregator) {
        }
    }
}
