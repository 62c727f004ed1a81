// ReSharper disable All
namespace Welravia {
    
    
    /// <summary>
    /// A command whose payload is the FellowName to use as the player character type. The property
    /// only stores and returns it.
    /// </summary>
    public class SetPlayerCharacterTypeCommand : uFrame.MVVM.ViewModels.ViewModelCommand {
        
        private FellowName _CharacterType;
        
        public FellowName CharacterType {
            get {
                return this._CharacterType;
            }
            set {
                this._CharacterType = value;
            }
        }
    }
}
