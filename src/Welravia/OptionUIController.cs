/*
 * Concrete OptionUI controller whose initialization override adds nothing and just calls the base
 * initializer.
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
	public class OptionUIController : OptionUIControllerBase
	{
		//methods
		public override void InitializeOptionUI(OptionUIViewModel viewModel)
		{
			base.InitializeOptionUI(viewModel);
		}
		
	}
}
