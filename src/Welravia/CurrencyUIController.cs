/*
 * Currency UI controller whose initializer only calls the base class initialization and adds
 * nothing.
 */
using uFrame.MVVM.ViewModels;
using UniRx;
using UnityEngine;
using PixelCrushers.DialogueSystem;
using TMPro;

namespace Welravia
{
	public class CurrencyUIController : CurrencyUIControllerBase
	{
		public override void InitializeCurrencyUI(CurrencyUIViewModel viewModel)
		{ 
			base.InitializeCurrencyUI(viewModel);
        }
    }
}
