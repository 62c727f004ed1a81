/*
 * Subclass of UISystemLoaderBase whose Load only calls the base, so it registers exactly the same
 * eleven view model and controller pairs.
 */
using GameDataEditor;
using uFrame.MVVM;
using UniRx;
using UnityEngine.Events;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Serialization;

namespace Welravia
{
    public class UISystemLoader : UISystemLoaderBase
    {
        public override void Load()
        {
            base.Load();

        }
    }
}
