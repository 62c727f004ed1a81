/*
 * Quest popup controller whose initialize override just calls the base, leaving all setup of the
 * quest popup view model to BaseQuestPopupUIControllerBase.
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
    public class BaseQuestPopupUIController : BaseQuestPopupUIControllerBase
    {
        public override void InitializeBaseQuestPopupUI(BaseQuestPopupUIViewModel viewModel)
        {
            base.InitializeBaseQuestPopupUI(viewModel);
        }
    }
}
