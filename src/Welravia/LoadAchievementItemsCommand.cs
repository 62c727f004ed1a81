/*
 * An empty view-model command type; it has no fields, so code can tell it apart only by its type.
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
using com.telrevex.mm;

namespace Welravia
{	
    public class LoadAchievementItemsCommand : ViewModelCommand
	{
	}
}
