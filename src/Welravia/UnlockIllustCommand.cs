/*
 * uFrame view model command carrying one illustration ID string; the gallery controller's
 * UnlockIllust override receives it as cmd together with the gallery view model.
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
    public class UnlockIllustCommand : uFrame.MVVM.ViewModels.ViewModelCommand
    {
        private string _IllustID;
        
        public string IllustID
        {
            get
            {
                return _IllustID;
            }
            set
            {
                _IllustID = value;
            }
        }
    }
}
