/*
 * Modal popup controller that adds no behaviour: initialization passes straight to
 * BaseModalPopupUIControllerBase, which holds whatever setup the view model receives.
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
    public class BaseModalPopupUIController : BaseModalPopupUIControllerBase
    {
        public override void InitializeBaseModalPopupUI(BaseModalPopupUIViewModel viewModel)
        {
            base.InitializeBaseModalPopupUI(viewModel);
        }
    }
}
