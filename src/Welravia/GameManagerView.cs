using UnityEngine;
using Zenject;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.MVVM.Views;
using uFrame.MVVM.ViewModels;
using uFrame.Kernel;
using UniRx;

namespace Welravia
{
// This file is only generated When the file is missing, feel free to edit
public class GameManagerView : GameManagerViewBase
{
}
}
