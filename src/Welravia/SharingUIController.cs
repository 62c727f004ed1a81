/*
 * Concrete SharingUI controller. Its initialization override only calls the base, which adds the
 * view model to the injected manager.
 */
using uFrame.MVVM.Services;
using uFrame.Kernel;
using uFrame.ECS;
using uFrame.MVVM;
using uFrame.Serialization;
using uFrame.Serialization.Surrogates;
using UnityEngine.Events;

namespace Welravia
{
    public class SharingUIController : SharingUIControllerBase
    {
        //methods
        public override void InitializeSharingUI(SharingUIViewModel viewModel)
        {
            base.InitializeSharingUI(viewModel);
        }

    }
}
