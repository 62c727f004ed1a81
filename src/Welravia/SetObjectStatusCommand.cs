// ReSharper disable All
namespace Welravia {
    
    
    /// <summary>
    /// Carries one ObjectStatus value in Argument. The accessors store and return it without any
    /// checks.
    /// </summary>
    public class SetObjectStatusCommand : uFrame.MVVM.ViewModels.ViewModelCommand {
        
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
