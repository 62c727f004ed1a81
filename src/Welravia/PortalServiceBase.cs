/*
 * Service base class for the portal system that adds no behavior of its own; Setup only runs the
 * inherited setup, leaving subclasses to extend it.
 */
namespace Welravia {
    using UniRx;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.Registrations;
    using uFrame.MVVM;
    using uFrame.MVVM.Commands;
    using uFrame.MVVM.Events;
    using uFrame.MVVM.Services;
    using uFrame.MVVM.ViewModels;
    using uFrame.IOC;

    public class PortalServiceBase : SystemServiceMonoBehavior
    {
        
        public PortalServiceBase()
        {
            
        }
        
        public override void Setup()
        {
            base.Setup();
            
        }
    }
}
