/*
 * Concrete tutorial manager view model that adds nothing to its base apart from passing the event
 * aggregator through.
 */
using UnityEngine;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;
using uFrame.Kernel;
using UniRx;

namespace Welravia {
	public class TutorialManagerViewModel : TutorialManagerViewModelBase {
	
		public TutorialManagerViewModel(IEventAggregator aggregator) : base(aggregator) {
		}
	
	}
}
