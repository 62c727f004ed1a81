/*
 * Adds an event tile's TriggerBox child: AssignTriggerVariable finds its component, then
 * SetupViewComponent initializes it, so assignment must run first.
 */
namespace Welravia
{
    using UnityEngine;

    public class BaseEventTileView : BaseEventTileViewBase
    {
        private BaseEventTileTriggerBoxVC _baseEventTileTriggerBoxVC;

        protected override void AssignTriggerVariable()
        {
            base.AssignTriggerVariable();

            _baseEventTileTriggerBoxVC = transform.Find("TriggerBox").GetComponent<BaseEventTileTriggerBoxVC>();
        }

        protected override void SetupViewComponent()
        {
            base.SetupViewComponent();

            _baseEventTileTriggerBoxVC.Initialize();
        }
    }
}
