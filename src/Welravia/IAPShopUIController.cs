/*
 * In-app shop UI controller whose initializer only forwards to the base class initialization, so
 * the shop's behavior comes from the base controller.
 */
using uFrame.MVVM.ViewModels;
using UniRx;
using MarkLight.ViewModel;
using UnityEngine;
using PixelCrushers.DialogueSystem;
using DarkTonic.MasterAudio;
using ModestTree;
using GameDataEditor;

namespace Welravia
{
    public class IAPShopUIController : IAPShopUIControllerBase
    {
        public override void InitializeIAPShopUI(IAPShopUIViewModel viewModel)
        { 
            base.InitializeIAPShopUI(viewModel);
        }
    }
}
