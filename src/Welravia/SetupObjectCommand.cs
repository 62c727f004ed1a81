// ReSharper disable All
namespace Welravia {
    using UnityEngine;
    
    
    /// <summary>
    /// Carries one GameObject in Argument. The reference is stored as given, with no null check.
    /// </summary>
    public class SetupObjectCommand : uFrame.MVVM.ViewModels.ViewModelCommand {
        
        private GameObject _Argument;
        
        public GameObject Argument {
            get {
                return this._Argument;
            }
            set {
                this._Argument = value;
            }
        }
    }
}
