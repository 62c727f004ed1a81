/*
 * uFrame view model command whose sole payload is the ShouldGDESave flag, kept in a private field
 * behind a plain property and false by default.
 */
using GameDataEditor;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Serialization;
using UniRx;
using uFrame.Attributes;
using uFrame.MVVM.ViewModels;


namespace Welravia
{
    public class SaveIllustCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
        private bool _ShouldGDESave;
        
        public bool ShouldGDESave
        {
            get
            {
                return _ShouldGDESave;
            }
            set
            {
                _ShouldGDESave = value;
            }
        }
    }
}
