/*
 * Language screen controller; its initialize override only forwards to the generated base, so all
 * setup behaviour comes from BaseLanguageUIControllerBase.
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
    public class BaseLanguageUIController : BaseLanguageUIControllerBase
    {
        public override void InitializeBaseLanguageUI(BaseLanguageUIViewModel viewModel)
        {
            base.InitializeBaseLanguageUI(viewModel);
        }
    }
}
