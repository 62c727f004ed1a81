using UnityEngine;
using UnityEngine.SceneManagement;
using uFrame.Kernel;
using UniRx;
namespace Welravia
{
    /// <summary>
    /// This service allows for initialization code to be handled internally.
    ///             This allows for the presenters and logic within the view models to
    ///             initialize.
    /// </summary>
    public  partial class InitializationServiceBase
        : Service
    {
        /// <summary>
        /// This method is invoked when the service is being setup, which is after all the initial
        ///             signals have been instantiated.  This allows for any initialization logic to occur at
        ///             this point, as any handlers will be bound and ready to receive signals.
        /// </summary>
        public override void Setup()
        {
            OnSetup();
        }
    }
}
