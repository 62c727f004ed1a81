/*
 * Extends ConvenienceDebugUIControllerBase; initializing a ConvenienceDebugUI view model only runs
 * the base step, which registers it with the injected manager.
 */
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
public class ConvenienceDebugUIController : ConvenienceDebugUIControllerBase 
{
    public override void InitializeConvenienceDebugUI(ConvenienceDebugUIViewModel viewModel)
    {
        base.InitializeConvenienceDebugUI(viewModel);
    }
}
}
