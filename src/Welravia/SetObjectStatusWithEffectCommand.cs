// ReSharper disable All
namespace Welravia {
    
    
    /// <summary>
    /// Carries one ObjectStatus in Argument like SetObjectStatusCommand, but is a separate type so
    /// handlers can tell the two apart.
    /// </summary>
    public class SetObjectStatusWithEffectCommand : uFrame.MVVM.ViewModels.ViewModelCommand {
        
        private ObjectStatus _Argument;
        
        public ObjectStatus Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
}
