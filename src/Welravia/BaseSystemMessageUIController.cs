/*
 * System message controller that overrides initialization only to call the base; it adds no state
 * and no behaviour of its own to BaseSystemMessageUIControllerBase.
 */
using GameDataEditor;
using uFrame.MVVM;
using DG.Tweening;
using UniRx;
using UnityEngine.Events;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Attributes;
using uFrame.Serialization;

namespace Welravia
{
    public class BaseSystemMessageUIController : BaseSystemMessageUIControllerBase
    {
        public override void InitializeBaseSystemMessageUI(BaseSystemMessageUIViewModel viewModel)
        {
            base.InitializeBaseSystemMessageUI(viewModel);
        }
    }
}
