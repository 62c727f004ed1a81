using UnityEngine;
using UnityEngine.SceneManagement;
using uFrame.Kernel;
using UniRx;
using System;
namespace Welravia
{
    /// <summary>
    /// This service allows for initialization code to be handled internally.
    ///             This allows for the presenters and logic within the view models to
    ///             initialize.
    /// </summary>
    public  partial class PatchServiceBase
        : Service
        
        ,IPatchService
    {
        public PatchServiceBase()
        {
        }
        
        /// <summary>
        /// This method is invoked when the service is being setup, which is after all the initial
        ///             signals have been instantiated.  This allows for any initialization logic to occur at
        ///             this point, as any handlers will be bound and ready to receive signals.
        /// </summary>
        public override void Setup()
        {
 	        base.Setup();
            this.OnEvent<LoadGameDataEvent>().Where(a=>a.State == LoadGameDataEventState.Completed).Subscribe(_=>OnLoadGameDataCompleted()).DisposeWith(this);
            
            OnSetup();
        }

        // PatchService subscribes the event and patches in its own OnLoadGameDataCompleted, so this one stays empty.
        protected virtual void OnLoadGameDataCompleted()
        {
        }
    }
    
    
    /// <summary />
    public interface IPatchService : IService
    {
    }
}
