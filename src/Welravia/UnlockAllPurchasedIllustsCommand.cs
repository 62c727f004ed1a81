/*
 * Declares a command type derived from ViewModelCommand whose only member is an empty constructor.
 */
using ModestTree;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;
using uFrame.Kernel;
#pragma warning disable 109
namespace Welravia
{
    /// <summary>
    /// UnlockAllPurchasedIllustsCommand
    /// </summary>
    public class UnlockAllPurchasedIllustsCommand : ViewModelCommand
    {
        /// <summary>
        /// Takes no arguments and adds no state beyond the base constructor's.
        /// </summary>
        public UnlockAllPurchasedIllustsCommand()
        {
        }
    }
}
