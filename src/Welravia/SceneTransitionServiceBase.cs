/*
 * Service base whose constructor and Setup add nothing beyond what SystemServiceMonoBehavior
 * already does.
 */
namespace Welravia
{
    using UnityEngine;
    using UniRx;
    using UniRx.Diagnostics;
    using uFrame.MVVM;
    using uFrame.MVVM.Services;
    using uFrame.Kernel;
    using uFrame.Serialization;

    public class SceneTransitionServiceBase : SystemServiceMonoBehavior
    {
        public SceneTransitionServiceBase()
        {
        }

        public override void Setup()
        {
            base.Setup();
        }
    }
}
