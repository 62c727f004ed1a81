// ReSharper disable All
namespace Welravia {
    
    
    /// <summary>
    /// A command with no payload; only its type tells handlers what to do.
    /// </summary>
    public class RefreshCommand : uFrame.MVVM.ViewModels.ViewModelCommand {
    }
}
