/*
 * Manages the lifetime of ConvenienceDebugUI view models through an injected view model manager.
 * Create gives each new instance a fresh GUID identifier. CreateEmpty builds the instance with the
 * controller's EventAggregator. Initialize registers the instance with the manager, and
 * DisposingViewModel removes it again, so ConvenienceDebugUIViewModels lists only live instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using uFrame.Attributes;
using uFrame.Contexts;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.ViewModels;

namespace Welravia
{
public class ConvenienceDebugUIControllerBase : BaseConvenienceDebugUIController
{
    private IViewModelManager _ConvenienceDebugUIViewModelManager;

    public ConvenienceDebugUIControllerBase(){}



    /// <summary>
    /// Filled by the IOC container under the "ConvenienceDebugUI" key; every member that touches
    /// the manager needs this injection to have run first.
    /// </summary>
    [uFrame.IOC.Inject("ConvenienceDebugUI")]
	public IViewModelManager ConvenienceDebugUIViewModelManager {
		get { return _ConvenienceDebugUIViewModelManager; }
		set { _ConvenienceDebugUIViewModelManager = value; }
	}

	public IEnumerable<ConvenienceDebugUIViewModel> ConvenienceDebugUIViewModels
    {
        get { return ConvenienceDebugUIViewModelManager.OfType<ConvenienceDebugUIViewModel>();}
    }

	
    public override void Setup()
    {
        base.Setup();
    }
    
    public override void Initialize(ViewModel viewModel)
    {
        base.Initialize(viewModel);
        // The cast throws if the controller is handed a view model of another type.
        InitializeConvenienceDebugUI((ConvenienceDebugUIViewModel)viewModel);
    }

	
    public virtual ConvenienceDebugUIViewModel CreateConvenienceDebugUI()
    {
        // A new GUID per call means two created view models never share an identifier.
        var identifier = Guid.NewGuid().ToString();
        return (ConvenienceDebugUIViewModel)Create(identifier);
	}

	public override ViewModel CreateEmpty() {
        return new ConvenienceDebugUIViewModel(EventAggregator);
    }

    public virtual void InitializeConvenienceDebugUI(ConvenienceDebugUIViewModel viewModel)
    {
    	ConvenienceDebugUIViewModelManager.Add(viewModel);        
    }

    public override void DisposingViewModel(ViewModel viewModel)
    {
        base.DisposingViewModel(viewModel);
        ConvenienceDebugUIViewModelManager.Remove(viewModel);
    }
    
}
}
