/*
 * Generated view base of the tea-time HUD button, with its load hook.
 */

namespace Welravia
{
    public class TeatimeHUDViewBase : BaseUIView
    {
        protected override void OnLoadGameDataCompleted()
        {
            base.OnLoadGameDataCompleted();
            OnLoadGameDataCompletedEvent();
        }

        /// <summary>
        /// Called once the game data has loaded.
        /// </summary>
        protected virtual void OnLoadGameDataCompletedEvent()
        {
        }

        public override System.Type ViewModelType
        {
            get { return typeof(BaseUIViewModel); }
        }
    }
}
