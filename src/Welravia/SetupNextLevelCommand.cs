// ReSharper disable All
namespace Welravia {
    
    
    /// <summary>
    /// A command with no payload; its type alone is the message.
    /// </summary>
    public class SetupNextLevelCommand : uFrame.MVVM.ViewModels.ViewModelCommand {
    }
}
