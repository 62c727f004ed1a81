/*
 * Completes the level change manager by making IsOnLevelChange true exactly when
 * CurLevelChangeInfo is non-null.
 */
using uFrame.Kernel;
using uFrame.MVVM;
using UnityEngine;

namespace Welravia
{
    public class LevelChangeManagerViewModel : LevelChangeManagerViewModelBase
    {
        public LevelChangeManagerViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }

        public override bool ComputeIsOnLevelChange()
        {
            return CurLevelChangeInfo != null;
        }
    }
}
