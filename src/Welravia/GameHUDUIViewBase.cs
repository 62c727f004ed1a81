/*
 * Generated view base of the game HUD: sends ShowDirectly.
 */

namespace Welravia
{
    public class GameHUDUIViewBase : BaseUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(GameHUDUIViewModel); }
        }

        public GameHUDUIViewModel GameHUDUI
        {
            get { return (GameHUDUIViewModel)ViewModelObject; }
        }

        public virtual void ExecuteShowDirectly()
        {
            var command = new ShowDirectlyCommand();
            command.Sender = GameHUDUI;
            GameHUDUI.ShowDirectly.OnNext(command);
        }
    }
}
