/*
 * Extends the base loader without adding anything; Load runs only the base registrations.
 */
namespace Welravia
{
    using UniRx;
    
    using UnityEngine;
    
    using uFrame.IOC;
    
    using uFrame.Kernel;
    using uFrame.Kernel.Serialization;
    using uFrame.MVVM;
    using uFrame.MVVM.ViewModels;
    
    
    
    
    public class GameSystemLoader : GameSystemLoaderBase
    {
    
        public GameSystemLoader()
        {
        }
        
        public override void Load()
        {
            base.Load();
        }
    }
}
