/*
 * System loader pair whose Load adds nothing: the subclass calls the base, and the base method is
 * empty.
 */
namespace Welravia
{
    using UnityEngine;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.EventSignals;
    using uFrame.MVVM.ViewModels;

    public class SaveSystemLoaderBase : SystemLoader
    {
        public override void Load()
        {
            
        }
    }

    public class SaveSystemLoader : SaveSystemLoaderBase
    {
        public override void Load()
        {
            base.Load();
        }
    }
}
