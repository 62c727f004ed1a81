/*
 * Controller subclass whose one override, InitializeCrownEventPopupUI, only calls the base
 * version, so all popup setup comes from CrownEventPopupUIControllerBase.
 */
using uFrame.MVVM.ViewModels;
using UnityEngine;
using uFrame.MVVM.Services;
using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.Serialization;
using uFrame.Attributes;
using PixelCrushers.DialogueSystem;

namespace Welravia
{
    public class CrownEventPopupUIController : CrownEventPopupUIControllerBase
    {
        public override void InitializeCrownEventPopupUI(CrownEventPopupUIViewModel viewModel)
        {
            base.InitializeCrownEventPopupUI(viewModel);

        }
    }
}
