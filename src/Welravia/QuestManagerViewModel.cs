/*
 * IsOnQuest is computed as true exactly when CurQuestInfo holds a quest info object.
 */
using UnityEngine;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using uFrame.Kernel;
using UniRx;

namespace Welravia {
	public class QuestManagerViewModel : QuestManagerViewModelBase {
	
		public QuestManagerViewModel(IEventAggregator aggregator) : base(aggregator) {
		}

		public override bool ComputeIsOnQuest()
		{
			return CurQuestInfo != null;
		}
	
	}
}
