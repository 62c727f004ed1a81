/*
 * Concrete game manager view model that only passes the event aggregator to
 * GameManagerViewModelBase.
 */
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UnityEngine;

namespace Welravia
{
    public class GameManagerViewModel : GameManagerViewModelBase
    {
        public GameManagerViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}
