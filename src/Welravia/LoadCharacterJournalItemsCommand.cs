/*
 * An empty view-model command type with no fields beyond those of ViewModelCommand.
 */
using UniRx;
using UnityEngine;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;
using uFrame.MVVM.Views;

namespace Welravia
{	
    public class LoadCharacterJournalItemsCommand : ViewModelCommand
	{
	}
}
