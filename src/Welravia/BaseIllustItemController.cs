/*
 * Item controller whose initialization does nothing beyond the generated base; the gallery
 * controller calls it on every item view model it creates.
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
    public class BaseIllustItemController : BaseIllustItemControllerBase
    {
        public override void InitializeBaseIllustItem(BaseIllustItemViewModel viewModel)
        {
            base.InitializeBaseIllustItem(viewModel);
        }
    }
}
