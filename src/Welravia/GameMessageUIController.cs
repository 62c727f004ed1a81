/*
 * Game message UI controller whose initializer only forwards to the base class and adds no
 * behavior.
 */
using uFrame.MVVM.ViewModels;
using UniRx;
using DG.Tweening;
using UnityEngine;

namespace Welravia
{
	public class GameMessageUIController : GameMessageUIControllerBase
	{
		public override void InitializeGameMessageUI(GameMessageUIViewModel viewModel)
		{ 
			base.InitializeGameMessageUI(viewModel);
        }
    }
}
