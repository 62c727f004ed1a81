/*
 * The view of one game message line; BaseGameMessageUIView calls Initialize on each line it gets, so
 * that the line finds its parts before it is shown.
 */
namespace Welravia
{
    public class BaseGameMessagePieceView : uFrame.MVVM.Views.ViewBase
    {
        public override System.Type ViewModelType
        {
            get { return typeof(BaseGameMessagePieceViewModel); }
        }

        public virtual void Initialize()
        {
        }
    }
}
