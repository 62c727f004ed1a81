/*
 * Loader subclass whose Load only runs the base loader, which registers the object system's
 * managers and controllers.
 */
namespace Welravia {
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.Registrations;
    using uFrame.MVVM;
    using uFrame.MVVM.Commands;
    using uFrame.MVVM.Events;
    using uFrame.MVVM.Services;
    using uFrame.MVVM.ViewModels;
    using uFrame.IOC;

    public class ObjectSystemLoader : ObjectSystemLoaderBase
    {
        
        public ObjectSystemLoader()
        {
        }
        
        public override void Load()
        {
            base.Load();
        }
    }
}
