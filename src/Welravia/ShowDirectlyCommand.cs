/*
 * Shows the game HUD at once, without its animation.
 */
namespace Welravia
{
    public class ShowDirectlyCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
    }
}
