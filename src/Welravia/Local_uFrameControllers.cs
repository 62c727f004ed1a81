/*
 * Holds three controllers: for the experiment journal scene root, the level manager and the
 * loading scene root. Each initialize override only calls its base, so all behaviour comes from
 * the base classes. These are controller types the scene transition system loader registers.
 */
using Invert.Core.GraphDesigner;
using Invert.uFrame.MVVM.Screens;
using Invert.Core;
using UniRx;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using uFrame.Attributes;
using uFrame.Injection;
using uFrame.Kernel;
using uFrame.Serialization;
using UnityEngine;
using Invert.uFrame.MVVM.Events;
using Invert.uFrame.MVVM;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Models;
using uFrame.MVVM.Services;
using uFrame.MVVM.Testing;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Views;
using uFrame.IOC;

namespace Welravia
{
    public class ExperimentJournalSceneRootController : ExperimentJournalSceneRootControllerBase
    
    {
		/// <summary>
		/// Custom setup belongs after this call; removing it would skip the base initialization of
		/// the view model.
		/// </summary>
		public override void InitializeExperimentJournalSceneRoot(ExperimentJournalSceneRootViewModel viewModel)
		{
			base.InitializeExperimentJournalSceneRoot(viewModel);
		}
	}
    public class LevelManagerController : LevelManagerControllerBase
    
    {
		/// <summary>
		/// Same rule as above: level manager setup goes after the base call.
		/// </summary>
		public override void InitializeLevelManager(LevelManagerViewModel viewModel)
		{
			base.InitializeLevelManager(viewModel);
		}
	}
    public class LoadingSceneRootController : LoadingSceneRootControllerBase
    
    {
		public override void InitializeLoadingSceneRoot(LoadingSceneRootViewModel viewModel)
		{
			base.InitializeLoadingSceneRoot(viewModel);
		}
	}
}
