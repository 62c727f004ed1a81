/*
 * Generated view base of GameMessageUI.
 */

namespace Welravia
{
    public class GameMessageUIViewBase : BaseGameMessageUIView
    {
        public override System.Type ViewModelType
        {
            get { return typeof(GameMessageUIViewModel); }
        }
    }
}
